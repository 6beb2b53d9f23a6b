/*
 * Represents one row of ConnectorGroupItems: a link from a source site component to a destination
 * site component within a connector group. Each link also carries a connector type, a mode, a
 * master component type, an effective time and an active flag. CopyRecord fills the object through
 * its property setters, so every loaded column raises its dirty flag, and most audited fields pass
 * an earlier value to MarkForUpdation with the current tick count. SetData writes the same
 * properties into the save parameters, converting EffectivePlantTime through SymConverter and
 * stamping TID with the local clock. The foreign-key attributes pair each reference field with a
 * lookup collection, a display column and a match column.
 */
using System;
using System.Data;
using System.Text;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("ConnectorGroupItems")]
    public class BELLATORConnectorGroupItem : BaseObject
    {
        #region Private Variable

        private string _id;
        private string _connectorGroupID;
        private string _masterComponentTypeID;
        private string _sourceEquipmentID;
        private string _connectorType;
        private string _destinationItemID;
        private string _modeID;
        /// <summary>
        /// Starts as DateTime.MinValue, the DateTime default, until a loaded row or a caller sets
        /// it.
        /// </summary>
        private DateTime _effectivePlantTime;
        private string _description;
        private string _name;
        /// <summary>
        /// Defaults to true, so a new item stays active until a caller clears it or a loaded row
        /// carries Active false.
        /// </summary>
        private bool _active = true;
        private string _userID = "";
        private string _timeID = "";

        #endregion Variable   

        #region Contructor

        public BELLATORConnectorGroupItem()
        {
            // Set through the property so that the new GUID key is flagged dirty as well.
            ID = Guid.NewGuid().ToString();
        }

        #endregion Contructor

        #region public propertues

        /// <summary>
        /// get and set  ID of the Config
        /// </summary>
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false)]
        public string ID
        {
            get { return _id; }
            set
            {
                // The key carries no history; the setter only raises the dirty flag.
                _id = value;
                this.SetDirtyFlag("ID");
            }
        }
        /// <summary>
        /// get and set  ConnectorID of Config
        /// </summary>
        [SymForeignKeyField("ConnectorGroupID", typeof(BELLATORConnectors), "Name", "ConnectorGroupID")]
        [SymDataField("ConnectorGroupID", "ConnectorGroupID", "Connector Name", false)]
        public string ConnectorGroupID
        {
            get { return _connectorGroupID; }
            set
            {
                // The group link is replaced without a history entry, unlike the source,
                // destination, type and mode references below. It matches BELLATORConnectors on
                // ConnectorGroupID and displays Name.
                _connectorGroupID = value;
                this.SetDirtyFlag("ConnectorGroupID");
            }
        }
        /// <summary>
        /// get and set  Name of  Config
        /// </summary>
        [SymDataField("Name", "Name", "SID_NAME", true, 1, DisplayTypes.STRING, DisplayEditTypes.DISABLED, 0.20)]
        public string Name
        {
            get { return _name; }
            set
            {
                // Name is marked DISABLED for editing in its data-field attribute but is still
                // tracked. Loading a row with Name "Line A" into a new object records nothing,
                // while a later change to "Line B" records "Line A".
                if (_name != null && _name != "")
                {
                    this.MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
                this.SetDirtyFlag("Name");
            }
        }
        /// <summary>
        /// get and set  Description of  Config
        /// </summary>
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 2, DisplayTypes.STRING, DisplayEditTypes.REQUIRED, 0.20)]
        public string Description
        {
            get { return _description; }
            set
            {
                // Same rule as Name: only a non-empty previous description is logged, so the value
                // set during the first load adds no entry.
                if (_description != null && _description != "")
                {
                    this.MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value;
                this.SetDirtyFlag("Description");
            }
        }
        /// <summary>
        /// get and set  Master Plant Item 
        /// </summary>
        [SymForeignKeyField("MasterComponentTypeID", typeof(BELLATORMasterComponents), "ComponentName", "ID")]
        [SymDataField("MasterComponentTypeID", "MasterComponentTypeID", "Master Plant Item", false, 3, DisplayTypes.NUMERIC, DisplayEditTypes.DISABLED, 0.20)]
        public string MasterComponentTypeID
        {
            get { return _masterComponentTypeID; }
            set
            {
                // Replaced without history, even though it refers to BELLATORMasterComponents by
                // ID and displays ComponentName.
                _masterComponentTypeID = value;
                this.SetDirtyFlag("MasterComponentTypeID");
            }
        }
        /// <summary>
        /// get and set  SourceItem ID 
        /// </summary>
        [SymDataField("SourceItemID", "SourceItemID", "SID_CONNECTEDFROM", true, 4, DisplayTypes.ComboBox, DisplayEditTypes.DISABLED, 0.20)]
        [SymForeignKeyField("SourceItemID", typeof(BELLATORSiteComponents), "Name", "SiteComponentID")]
        public string SourceItemID
        {
            get { return _sourceEquipmentID; }
            set
            {
                // Both the source and destination point into BELLATORSiteComponents, matched on
                // SiteComponentID. Only a non-empty old value is kept as history.
                if (_sourceEquipmentID != null && _sourceEquipmentID != "")
                {
                    this.MarkForUpdation("SourceItemID", "SourceItemID", DateTime.Now.Ticks, _sourceEquipmentID);
                }
                _sourceEquipmentID = value;
                this.SetDirtyFlag("SourceItemID");
            }
        }
        /// <summary>
        /// get and set  Connector Type ID 
        /// </summary>
        [SymDataField("ConnectorType", "ConnectorType", "SID_CONNECTORTYPE", true, 5, DisplayTypes.ComboBox, DisplayEditTypes.REQUIRED, 0.20)]
        [SymForeignKeyField("ConnectorType", typeof(BELLATORConnectorTypes), "Name", "ID")]
        public string ConnectorType
        {
            get { return _connectorType; }
            set
            {
                // The type is stored as an ID string that matches BELLATORConnectorTypes.ID, not as the
                // type's name.
                if (_connectorType != null && _connectorType != "")
                {
                    this.MarkForUpdation("ConnectorType", "ConnectorType", DateTime.Now.Ticks, _connectorType);
                }
                _connectorType = value;
                this.SetDirtyFlag("ConnectorType");
            }
        }
        /// <summary>
        /// get and set  Destination ID 
        /// </summary>
        [SymDataField("DestinationItemID", "DestinationItemID", "SID_CONNECTEDTO", true, 6, DisplayTypes.ComboBox, DisplayEditTypes.DISABLED, 0.20)]
        [SymForeignKeyField("DestinationItemID", typeof(BELLATORSiteComponents), "Name", "SiteComponentID")]
        public string DestinationItemID
        {
            get { return _destinationItemID; }
            set
            {
                // Follows the same rule as SourceItemID: a non-empty old destination is recorded
                // before the new one is stored, so the first load is not logged.
                if (_destinationItemID != null && _destinationItemID != "")
                {
                    this.MarkForUpdation("DestinationItemID", "DestinationItemID", DateTime.Now.Ticks, _destinationItemID);
                }
                _destinationItemID = value;
                this.SetDirtyFlag("DestinationItemID");
            }
        }
        /// <summary>
        /// get and set  Mode ID 
        /// </summary>
        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 7, DisplayTypes.ComboBox, DisplayEditTypes.DISABLED)]
        [SymForeignKeyField("ModeID", typeof(BELLATORModes), "ModeName", "ModeId")]
        public string ModeID
        {
            // Matched to BELLATORModes on ModeId. Any non-empty earlier mode is recorded before it is
            // replaced.
            get { return _modeID; }
            set
            {
                if (_modeID != null && _modeID != "")
                {
                    this.MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                }
                // Stores the new mode only after any earlier non-empty mode has been handed to
                // MarkForUpdation.
                _modeID = value;
                this.SetDirtyFlag("ModeID");
            }
        }
       
        /// <summary>
        /// get and set  EffectivePlantTime 
        /// </summary>
        [SymDataField("EffectivePlantTime", "EffectivePlantTime", "SID_EFFECTIVEPLANTTIME", true, 8, DisplayTypes.DATETIME, DisplayEditTypes.REQUIRED, 0.20)]
        public DateTime EffectivePlantTime
        {
            get { return _effectivePlantTime; }
            set
            {
                // Unlike the string setters, this one records the old value on every assignment.
                // That includes DateTime.MinValue on the first load, turned into text by
                // DateTime.ToString with the current culture.
                this.MarkForUpdation("EffectivePlantTime", "EffectivePlantTime", DateTime.Now.Ticks, _effectivePlantTime.ToString());
                _effectivePlantTime = value;
                this.SetDirtyFlag("EffectivePlantTime");
            }
        }        

        /// <summary>
        /// get and set  Active status of Configuration
        /// </summary>
        [SymDataField("Active", "Active", "SID_ACTIVE", true, 9, DisplayTypes.BOOLEAN, DisplayEditTypes.REQUIRED, 0.20)]
        public bool Active
        {
            get { return _active; }
            set
            {
                // Every change is recorded here too, and the old bool itself is passed rather than
                // a string. Loading a new item from a row therefore logs true as the previous
                // value, because of the field default.
                this.MarkForUpdation("Active", "Active", DateTime.Now.Ticks, _active);
                _active = value;
                this.SetDirtyFlag("Active");
            }
        }
        /// <summary>
        /// Get/Set UserID
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false)]
        [SymUserField("UID")]
        public string UserID
        {
            // UserID and TimeID raise no dirty flag and record no history.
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
        #endregion public properties


        #region Base Object Methods
        /// <summary>
        /// assigns the data to object's property based on the dataset row sent by
        /// dataaccess componenet's obtaining dataset
        /// </summary>
        /// <param name="drec">IDataRecord</param>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {

            // A DBNull column leaves its property unchanged. The string and bool casts throw if a
            // column comes back as a different type.
            if (!(drec["ID"] == DBNull.Value)) this.ID = (string)drec["ID"];
            if (!(drec["ConnectorGroupID"] == DBNull.Value)) this.ConnectorGroupID = (string)drec["ConnectorGroupID"];
            if (!(drec["Name"] == DBNull.Value)) this.Name = (string)drec["Name"];
            if (!(drec["Description"] == DBNull.Value)) this.Description = (string)drec["Description"];
            if (!(drec["MasterComponentTypeID"] == DBNull.Value)) this.MasterComponentTypeID = (string)drec["MasterComponentTypeID"];
            if (!(drec["SourceItemID"] == DBNull.Value)) this.SourceItemID = (string)drec["SourceItemID"];
            if (!(drec["ConnectorType"] == DBNull.Value)) this.ConnectorType = (string)drec["ConnectorType"];
            if (!(drec["DestinationItemID"] == DBNull.Value)) this.DestinationItemID = (string)drec["DestinationItemID"];
            if (!(drec["ModeID"] == DBNull.Value)) this.ModeID = (string)drec["ModeID"];
            // SymConverter receives the column's runtime type and the DateTime target, so the
            // record does not have to return a DateTime itself.
            if (!(drec["EffectivePlantTime"] == DBNull.Value)) this.EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], EffectivePlantTime.GetType());
            // Cast straight to bool, so the Active column has to come back as a boolean.
            if (!(drec["Active"] == DBNull.Value)) this.Active = (bool)drec["Active"];
             if (!(drec["UID"] == DBNull.Value)) this.UserID = (string)drec["UID"];
            if (!(drec["TID"] == DBNull.Value)) this.TimeID = (string)drec["TID"];
            
        }

        /// <summary>
        /// Converts the database data types to system data types when inserting / updating
        /// a record
        /// </summary>
        /// <param name="IParams">Database parameter object</param>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // The @ prefix is removed so that names match the cases. A parameter with no case
                // keeps its current value, which becomes DBNull only if it is null.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        param.Value = this.ID;
                        break;
                        
                    case "ConnectorGroupID":
                        param.Value = this.ConnectorGroupID;
                        break;
                    case "Name":
                        param.Value = this.Name;
                        break;
                    case "Description":
                        param.Value = this.Description;
                        break;
                    case "MasterComponentTypeID":
                        param.Value = this.MasterComponentTypeID;
                        break;
                    case "SourceItemID":
                        param.Value = this.SourceItemID;
                        break;
                    case "DestinationItemID":
                        param.Value = this.DestinationItemID;
                        break;
                    case "ConnectorType":
                        param.Value = this.ConnectorType;
                        break;
                    case "ModeID":
                        param.Value = this.ModeID;
                        break;
                    case "EffectivePlantTime":
                        // The time goes out as a string produced by SymConverter, the reverse of
                        // the conversion in CopyRecord.
                        param.Value = SymConverter.Convert(EffectivePlantTime.GetType(), this.EffectivePlantTime, typeof(string));
                        break;
                    case "Active":
                        param.Value = this.Active;
                        break;
                    case "TID":
                        // TID takes the local clock at save time, formatted month-day-year with a
                        // 24-hour clock; the TimeID property is not used.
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
