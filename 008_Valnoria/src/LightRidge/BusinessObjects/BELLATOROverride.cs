/*
 * Maps one row of the ValueOverrides table to an object and back. Attributes on each property tie
 * it to a column and a caption key, and the ID-style properties also to a lookup type. CopyRecord
 * fills the properties from a data record, and SetData copies them into command parameters. Most
 * setters hand the previous value to MarkForUpdation and then call SetDirtyFlag, so BaseObject's
 * change tracking also sees the assignments made while a record is loaded.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    using Valnoria.BusinessObjects;
    using Valnoria.Globals;
    using System;
    using System.Data;
    using DisplayTypes = Valnoria.Globals.Enums.DisplayTypes;
    using DisplayEditTypes = Valnoria.Globals.Enums.DisplayEditTypes;

    [SymDataTable("ValueOverrides")]
    public class BELLATOROverride : BaseObject
    {
        /// <summary>
        /// Backs IsTemplateOverride and starts false, so an object that never loads a record
        /// persists false for that column.
        /// </summary>
        private bool _isTemplateOverride = false;
        private string _ID;
        private string _modeID;
        private string _siteComponentID;
        private string _siteComponentPropertyID;
        private string _preOverrideValue;
        private string _postOverrideValue;
        private string _dataConfidenceLevelID;
        private string _uom;
        /// <summary>
        /// UserID and TimeID start as empty strings rather than null, and their setters do no
        /// change tracking at all.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";

        public BELLATOROverride()
        {
            // Each new object gets a fresh GUID key through the ID setter, which also raises the
            // ID dirty flag. CopyRecord replaces the key whenever the record's ID column is not
            // DBNull.
            ID = System.Guid.NewGuid().ToString();
        }
        
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Under, DisplayEditTypes.Fixed, .2)]
        [SymKeyField("ID")]
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                SetDirtyFlag("ID");
            }
        }
        
        [SymDataField("ModeID", "ModeID", "SID_MODENAME", true, 0, DisplayTypes.Rolled, DisplayEditTypes.Fixed, .2)]
        [SymForeignKeyField("ModeID", typeof(BELLATORModes), "ModeName", "ModeId", "ModeName", true)]
        public string ModeID
        {
            get
            {
                return _modeID;
            }
            set
            {
                // The old value reaches MarkForUpdation only when there is one. The first
                // assignment after construction, from null, records nothing. A later change from
                // "M1" to "M2" passes "M1" with the current tick count. Every string setter below
                // uses the same guard, except UserID and TimeID.
                if ((_modeID != null) && (_modeID != ""))
                {
                    MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                }
                _modeID = value;
                // The dirty flag is raised even when the new value equals the old one or is null.
                SetDirtyFlag("ModeID");
            }
        }
        
        [SymDataField("SiteComponentID", "SiteComponentID", "SID_SITECOMPONENT", true, 1, DisplayTypes.Rolled, DisplayEditTypes.Fixed, .2)]
        [SymForeignKeyField("SiteComponentID", typeof(BELLATORSiteComponents), "Name", "SiteComponentID", "Name", true)]
        public string SiteComponentID
        {
            get
            {
                return _siteComponentID;
            }
            set
            {
                if ((_siteComponentID != null) && (_siteComponentID != ""))
                {
                    MarkForUpdation("SiteComponentID", "SiteComponentID", DateTime.Now.Ticks, _siteComponentID);
                }
                _siteComponentID = value;
                SetDirtyFlag("SiteComponentID");
            }
        }
        
        [SymDataField("SiteComponentPropertyID", "SiteComponentPropertyID", "SID_ATTRIBUTE", true, 2, DisplayTypes.Rolled, DisplayEditTypes.Fixed, .2)]
        [SymForeignKeyField("ID", typeof(BELLATORSiteComponentProperties), "Name", "ID", "Name", true)]
        public string SiteComponentPropertyID
        {
            get
            {
                return _siteComponentPropertyID;
            }
            set
            {
                if ((_siteComponentPropertyID != null) && (_siteComponentPropertyID != ""))
                {
                    MarkForUpdation("SiteComponentPropertyID", "SiteComponentPropertyID", DateTime.Now.Ticks, _siteComponentPropertyID);
                }
                _siteComponentPropertyID = value;
                SetDirtyFlag("SiteComponentPropertyID");
            }
        }
        
        [SymDataField("PreOverrideValue", "PreOverrideValue", "SID_PREOVERRIDEVALUE", true, 4, DisplayTypes.Under, DisplayEditTypes.Fixed, .2)]
        public string PreOverrideValue
        {
            get
            {
                return _preOverrideValue;
            }
            set
            {
                if ((_preOverrideValue != null) && (_preOverrideValue != ""))
                {
                    MarkForUpdation("PreOverrideValue", "PreOverrideValue", DateTime.Now.Ticks, _preOverrideValue);
                }
                _preOverrideValue = value;
                SetDirtyFlag("PreOverrideValue");
            }
        }
        [SymDataField("PostOverrideValue", "PostOverrideValue", "SID_POSTOVERRIDEVALUE", true, 5, DisplayTypes.Under, DisplayEditTypes.Editable, .2)]
        public string PostOverrideValue
        {
            get
            {
                return _postOverrideValue;
            }
            set
            {
                if ((_postOverrideValue != null) && (_postOverrideValue != ""))
                {
                    MarkForUpdation("PostOverrideValue", "PostOverrideValue", DateTime.Now.Ticks, _postOverrideValue);
                }
                _postOverrideValue = value;
                SetDirtyFlag("PostOverrideValue");
            }
        }
        [SymDataField("DataConfidenceLevelID", "DataConfidenceLevelID", "SID_DATACONFIDENCELEVEL", true, 6, DisplayTypes.Rolled, DisplayEditTypes.Editable, .2)]
        [SymForeignKeyField("ConfidenceLevel", typeof(BELLATORDataConfidenceLevels), "ConfidenceLevel", "ID", "ConfidenceLevel", true)]
        public string DataConfidenceLevelID
        {
            get
            {
                return _dataConfidenceLevelID;
            }
            set
            {
                if ((_dataConfidenceLevelID != null) && (_dataConfidenceLevelID != ""))
                {
                    MarkForUpdation("DataConfidenceLevelID", "DataConfidenceLevelID", DateTime.Now.Ticks, _dataConfidenceLevelID);
                }
                _dataConfidenceLevelID = value;
                SetDirtyFlag("DataConfidenceLevelID");
            }
        }
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Under, DisplayEditTypes.Fixed), SymUserField("UID")]
        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                // Assigning a user ID neither calls MarkForUpdation nor raises a dirty flag, and
                // the same holds for TimeID below.
                _userID = value;
            }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Under, DisplayEditTypes.Fixed), SymTimeField("TID")]
        public string TimeID
        {
            get
            {
                return _timeID;
            }
            set
            {
                _timeID = value;
            }
        }
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        [SymDataField("UOM", "UOM", "SID_UOMNAME", true, 3, DisplayTypes.Rolled, DisplayEditTypes.Fixed,.4)]
        public string UOM
        {
            get
            {
                return _uom;
            }
            set
            {
                if ((_uom != null) && (_uom != ""))
                {
                    MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
                }
                _uom = value;
                SetDirtyFlag("UOM");
            }
        }
        [SymDataField("IsTemplateOverride", "IsTemplateOverride", "SID_IsTemplateOverride", true, 15, DisplayTypes.Over, DisplayEditTypes.Fixed, .2)]
        public bool IsTemplateOverride
        {
            get
            {
                return _isTemplateOverride;
            }
            set
            {
                // Unlike the string setters, this one has no guard. Every assignment passes the
                // old bool to MarkForUpdation, including the first one from CopyRecord and one
                // that leaves the value unchanged.
                MarkForUpdation("IsTemplateOverride", "IsTemplateOverride", DateTime.Now.Ticks, _isTemplateOverride);
                _isTemplateOverride = value;
                SetDirtyFlag("IsTemplateOverride");
            }
        }
        /// <summary>
        /// Loads a record through the property setters, so each non-null column also triggers that
        /// setter's change tracking. DBNull columns are skipped and keep their current value, which
        /// for ID is the constructor's GUID. Each listed column must exist in the record and hold a
        /// string, or a bool for IsTemplateOverride, or the indexer or the cast throws.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["ModeID"] != System.DBNull.Value) ModeID = (string)drec["ModeID"];
            if (drec["SiteComponentID"] != System.DBNull.Value) SiteComponentID = (string)drec["SiteComponentID"];
            if (drec["SiteComponentPropertyID"] != System.DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
            if (drec["PreOverrideValue"] != System.DBNull.Value) PreOverrideValue = (string)drec["PreOverrideValue"];
            if (drec["PostOverrideValue"] != System.DBNull.Value) PostOverrideValue = (string)drec["PostOverrideValue"];
            if (drec["DataConfidenceLevelID"] != System.DBNull.Value) DataConfidenceLevelID = (string)drec["DataConfidenceLevelID"];
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];
            if (drec["UOM"] != System.DBNull.Value) UOM = (string)drec["UOM"];
            if (drec["IsTemplateOverride"] != System.DBNull.Value) IsTemplateOverride = (bool)drec["IsTemplateOverride"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter dparam in IParams)
            {
                switch (dparam.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        dparam.Value = ID;
                        break;
                    case "ModeID":
                        dparam.Value = ModeID;
                        break;
                    case "SiteComponentID":
                        dparam.Value = SiteComponentID;
                        break;
                    case "SiteComponentPropertyID":
                        dparam.Value = SiteComponentPropertyID;
                        break;
                    case "PreOverrideValue":
                        dparam.Value = PreOverrideValue;
                        break;
                    case "PostOverrideValue":
                        dparam.Value = PostOverrideValue;
                        break;
                    case "DataConfidenceLevelID":
                        dparam.Value = DataConfidenceLevelID;
                        break;
                    case "UOM":
                        dparam.Value = UOM;
                        break;
                    case "TID":
                        // TID is not taken from the TimeID property. It is always the local time
                        // at the moment of the call, formatted as month-day-year with a 24-hour
                        // clock, each part two digits except the four-digit year.
                        DateTime pTime = DateTime.Now;
                        System.String values = pTime.ToString("MM-dd-yyyy HH:mm:ss");
                        dparam.Value = values;
                        break;
                    case "IsTemplateOverride":
                        dparam.Value = IsTemplateOverride;
                        break;
                }
                // A null property value is sent as DBNull.Value, while an empty string is sent as
                // it is.
                if (dparam.Value == null) dparam.Value = System.DBNull.Value;
            }
            

        }
    }
}
