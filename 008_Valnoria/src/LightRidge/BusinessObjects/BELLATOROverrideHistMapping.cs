/*
 * Maps one row of the OverrideHistMappings table to an object holding a mapping ID, a historian
 * property and tag, site component and group property IDs with their value IDs, lookup IDs, an
 * effective plant time and active and default flags. Attributes name each column, caption key and
 * lookup type. CopyRecord loads a data record through the property setters, and SetData copies the
 * properties into command parameters. Change tracking differs by property: some setters pass the
 * old value to MarkForUpdation and raise a dirty flag, some only raise the flag, and some do
 * neither. BELLATOROverrideHistMappings indexes these objects as they are added to it.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    using Valnoria;
    using Valnoria.BusinessObjects;
    using Valnoria.Globals;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using DisplayTypes = Valnoria.Globals.Enums.DisplayTypes;
    using DisplayEditTypes = Valnoria.Globals.Enums.DisplayEditTypes;

    [SymDataTable("OverrideHistMappings")]
    public class BELLATOROverrideHistMapping : BaseObject
    {
        private string _overrideMappingId;
        private string _mappingId;
        private string _histPropID;
        private string _siteComponentPropID;
        private string _groupPropID;
        private string _uid;
        private string _tid;
        /// <summary>
        /// Starts at DateTime.MinValue, so the setter's first call hands the text of that value to
        /// MarkForUpdation.
        /// </summary>
        private DateTime _effectivePlantTime;
        private string _userID = "";
        private string _timeID = "";
        private string _histTagIDName;
        private string _histSiteCompPropName;
        private string _componentID;
        private string _siteComponentPropValID;
        private string _groupPropertyValID;
        /// <summary>
        /// Both lookup IDs start as the "" literal, which the final check in SetData turns into
        /// DBNull.Value. They therefore go out as DBNull until they are assigned.
        /// </summary>
        private string _lookupQualifierID = "";
        private string _lookupPropertiesID = "";
        /// <summary>
        /// Set only through IsDynamic. It has no column attribute and is neither loaded nor saved.
        /// </summary>
        private bool _isDynamic;
        private bool _isActive;
        private bool _isDefault;

        public BELLATOROverrideHistMapping()
        {
            // New objects get a GUID key. This setter raises no dirty flag, unlike the one for
            // BELLATOROverride.ID, and CopyRecord overwrites the key when the row supplies one.
            this.OverrideMappingID = Guid.NewGuid().ToString();
        }

        [SymDataField("OverrideMappingID", "OverrideMappingID", "OverrideMappingID", false, 0, DisplayTypes.Under, DisplayEditTypes.Fixed, 0.2), SymKeyField("OverrideMappingID")]
        public string OverrideMappingID
        {
            get
            {
                return this._overrideMappingId;
            }
            set
            {
                this._overrideMappingId = value;
            }
        }

        [SymForeignKeyField("MappingId", typeof(BELLATORHistPropCompPropMappings), "MappingId", "MappingId"), SymDataField("MappingId", "MappingId", "MappingId", true, 0, DisplayTypes.Under, DisplayEditTypes.Fixed, 0.2)]
        public string MappingId
        {
            get
            {
                return this._mappingId;
            }
            set
            {
                // MappingId is tracked only through the dirty flag; its old value never reaches
                // MarkForUpdation.
                this._mappingId = value;
                this.SetDirtyFlag("MappingId");
            }
        }

        [SymForeignKeyField("HistPropID", typeof(BELLATORHistDatas), "HistTagUID", "HistTag"), SymDataField("HistPropID", "HistPropID", "HistPropID", false, 0, DisplayTypes.Rolled, DisplayEditTypes.Fixed, 0.2)]
        public string HistPropID
        {
            get
            {
                return this._histPropID;
            }
            set
            {
                // The old value goes to MarkForUpdation only when it is non-null and non-empty.
                // Loading a fresh object therefore records nothing for this column, but
                // reassigning a loaded one does. The group, site component, value ID, tag and
                // property-name setters below use the same guard.
                if ((this._histPropID != null) && (this._histPropID != ""))
                {
                    this.MarkForUpdation("HistPropID", "HistPropID", DateTime.Now.Ticks, this._histPropID);
                }
                this._histPropID = value;
                this.SetDirtyFlag("HistPropID");
            }
        }

        [SymDataField("GroupPropertyID", "GroupPropertyID", "SID_GROUPPROPERTYID", true, 1, DisplayTypes.Rolled, DisplayEditTypes.Fixed, 0.2), SymForeignKeyField("GroupPropertyID", typeof(BELLATORSiteComponentGroupProperties), "GroupPropertyID", "AttributeName")]
        public string GroupPropertyID
        {
            get
            {
                return this._groupPropID;
            }
            set
            {
                if ((this._groupPropID != null) && (this._groupPropID != ""))
                {
                    this.MarkForUpdation("GroupPropertyID", "GroupPropertyID", DateTime.Now.Ticks, this._groupPropID);
                }
                this._groupPropID = value;
                this.SetDirtyFlag("GroupPropertyID");
            }
        }

        [SymDataField("GroupPropertyValID", "GroupPropertyValID", "SID_GROUPPROPERTYVALUEID", true, 1, DisplayTypes.Rolled, DisplayEditTypes.Fixed, 0.2)]
        public string GroupPropertyValID
        {
            get
            {
                return this._groupPropertyValID;
            }
            set
            {
                if ((this._groupPropertyValID != null) && (this._groupPropertyValID != ""))
                {
                    this.MarkForUpdation("GroupPropertyValID", "GroupPropertyValID", DateTime.Now.Ticks, this._groupPropertyValID);
                }
                this._groupPropertyValID = value;
                this.SetDirtyFlag("GroupPropertyValID");
            }
        }

        [SymForeignKeyField("SiteComponentPropID", typeof(BELLATORSiteComponentProperties), "ID", "Name"), SymDataField("SiteComponentPropID", "SiteComponentPropID", "SID_SITECOMPONENTPROPID", true, 1, DisplayTypes.Rolled, DisplayEditTypes.Fixed, 0.2)]
        public string SiteComponentPropID
        {
            get
            {
                return this._siteComponentPropID;
            }
            set
            {
                if ((this._siteComponentPropID != null) && (this._siteComponentPropID != ""))
                {
                    this.MarkForUpdation("SiteComponentPropID", "SiteComponentPropID", DateTime.Now.Ticks, this._siteComponentPropID);
                }
                this._siteComponentPropID = value;
                this.SetDirtyFlag("SiteComponentPropID");
            }
        }

        [SymDataField("SiteComponentPropValID", "SiteComponentPropValID", "SID_SITECOMPONENTPROPVALUEID", true, 1, DisplayTypes.Rolled, DisplayEditTypes.Fixed, 0.2)]
        public string SiteComponentPropValID
        {
            get
            {
                return this._siteComponentPropValID;
            }
            set
            {
                if ((this._siteComponentPropValID != null) && (this._siteComponentPropValID != ""))
                {
                    this.MarkForUpdation("SiteComponentPropValID", "SiteComponentPropValID", DateTime.Now.Ticks, this._siteComponentPropValID);
                }
                this._siteComponentPropValID = value;
                this.SetDirtyFlag("SiteComponentPropValID");
            }
        }

        [SymDataField("HistTag", "HistTag", "SID_HISTTAG", true, 0, DisplayTypes.Under, DisplayEditTypes.Editable, 0.2)]
        public string HistTag
        {
            get
            {
                return this._histTagIDName;
            }
            set
            {
                if ((this._histTagIDName != null) && (this._histTagIDName != ""))
                {
                    this.MarkForUpdation("HistTag", "HistTag", DateTime.Now.Ticks, this._histTagIDName);
                }
                this._histTagIDName = value;
                this.SetDirtyFlag("HistTag");
            }
        }

        [SymDataField("ComponentPropertyName", "ComponentPropertyName", "SID_PROPERTNAME", false, 0, DisplayTypes.Under, DisplayEditTypes.Editable, 0.2)]
        public string ComponentPropertyName
        {
            get
            {
                return this._histSiteCompPropName;
            }
            set
            {
                if ((this._histSiteCompPropName != null) && (this._histSiteCompPropName != ""))
                {
                    this.MarkForUpdation("ComponentPropertyName", "ComponentPropertyName", DateTime.Now.Ticks, this._histSiteCompPropName);
                }
                this._histSiteCompPropName = value;
                this.SetDirtyFlag("ComponentPropertyName");
            }
        }

        [SymDataField("EffectivePlantTime", "Effective Plant Time", "SID_EFFECTIVEPLANTTIME", true, 0, DisplayTypes.Under, DisplayEditTypes.Editable, 0.2)]
        public DateTime EffectivePlantTime
        {
            get
            {
                return this._effectivePlantTime;
            }
            set
            {
                // No guard here: every assignment passes the old value's ToString() text, and the
                // first one on a new object passes the text of DateTime.MinValue. The second
                // argument is the spaced caption "Effective Plant Time", matching the attribute,
                // not the column name.
                this.MarkForUpdation("EffectivePlantTime", "Effective Plant Time", DateTime.Now.Ticks, this._effectivePlantTime.ToString());
                this._effectivePlantTime = value;
                this.SetDirtyFlag("EffectivePlantTime");
            }
        }

        [SymDataField("ComponentID", "ComponentID", "ComponentID", false, 0, DisplayTypes.Under, DisplayEditTypes.Fixed, 0.2)]
        public string ComponentID
        {
            get
            {
                return this._componentID;
            }
            set
            {
                // ComponentID, UserID and TimeID accept values without calling MarkForUpdation or
                // SetDirtyFlag.
                this._componentID = value;
            }
        }

        [SymUserField("UID"), SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Under, DisplayEditTypes.Fixed)]
        public string UserID
        {
            get
            {
                return this._userID;
            }
            set
            {
                this._userID = value;
            }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Under, DisplayEditTypes.Fixed), SymTimeField("TID")]
        public string TimeID
        {
            get
            {
                return this._timeID;
            }
            set
            {
                this._timeID = value;
            }
        }

        [SymDataField("LookupQualifierID", "LookupQualifierID", "LookupQualifierID", false, 0, DisplayTypes.Under, DisplayEditTypes.Editable, 0.2)]
        public string LookupQualifierID
        {
            get
            {
                return this._lookupQualifierID;
            }
            set
            {
                // The lookup IDs, IsActive and IsDefaultMapping only raise a dirty flag; no old
                // value is recorded for them.
                this._lookupQualifierID = value;
                this.SetDirtyFlag("LookupQualifierID");
            }
        }

        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 0, DisplayTypes.Under, DisplayEditTypes.Editable, 0.2)]
        public string LookUpPropertiesID
        {
            get
            {
                return this._lookupPropertiesID;
            }
            set
            {
                this._lookupPropertiesID = value;
                this.SetDirtyFlag("LookUpPropertiesID");
            }
        }

        [SymDataField("IsActive", "IsActive", "Active Mapping", true, 3, DisplayTypes.Over, DisplayEditTypes.Editable, 0.2)]
        public bool IsActive
        {
            get
            {
                return this._isActive;
            }
            set
            {
                // BELLATOROverrideHistMappings.SetActiveMapping writes this property on each
                // member of a mapping group, so each such call also raises this flag.
                this._isActive = value;
                this.SetDirtyFlag("IsActive");
            }
        }

        [SymDataField("IsDefaultMapping", "IsDefaultMapping", "IsDefaultMapping", false, 3, DisplayTypes.Over, DisplayEditTypes.Editable, 0.2)]
        public bool IsDefaultMapping
        {
            get
            {
                return this._isDefault;
            }
            set
            {
                this._isDefault = value;
                this.SetDirtyFlag("IsDefaultMapping");
            }
        }

        /// <summary>
        /// This boolean is true if and only if this historical data is a dynamic value
        /// </summary>
        public bool IsDynamic
        {
            get
            {
                return this._isDynamic;
            }
            set
            {
                // Assigning this property raises no dirty flag, and neither CopyRecord nor SetData
                // reads or writes it.
                this._isDynamic = value;
            }
        }

        /// <summary>
        /// Loads a record through the property setters, so each non-null column also runs that
        /// setter's change tracking. DBNull columns are skipped and keep their current value. A row
        /// with DBNull GroupPropertyID therefore leaves that property null, which is the condition
        /// the collection's ItemAdded handler checks before it indexes a mapping. Each listed
        /// column must exist, and the string and bool casts throw if a column holds another type.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["OverrideMappingID"] != System.DBNull.Value) this.OverrideMappingID = (string)drec["OverrideMappingID"];
            if (drec["MappingId"] != System.DBNull.Value) this.MappingId = (string)drec["MappingId"];
            if (drec["HistPropID"] != System.DBNull.Value) this.HistPropID = (string)drec["HistPropID"];
            if (drec["SiteComponentPropID"] != System.DBNull.Value) this.SiteComponentPropID = (string)drec["SiteComponentPropID"];
            if (drec["SiteComponentPropValID"] != System.DBNull.Value) this.SiteComponentPropValID = (string)drec["SiteComponentPropValID"];
            if (drec["GroupPropertyID"] != System.DBNull.Value) this.GroupPropertyID = (string)drec["GroupPropertyID"];
            if (drec["GroupPropertyValID"] != System.DBNull.Value) this.GroupPropertyValID = (string)drec["GroupPropertyValID"];
            if (drec["HistTag"] != System.DBNull.Value) this.HistTag = (string)drec["HistTag"];
            if (drec["ComponentPropertyName"] != System.DBNull.Value) this.ComponentPropertyName = (string)drec["ComponentPropertyName"];
            if (drec["ComponentID"] != System.DBNull.Value) this.ComponentID = (string)drec["ComponentID"];
            // EffectivePlantTime is passed through SymConverter, from the column's runtime type to
            // DateTime, before the cast; the other columns are cast directly.
            if (drec["EffectivePlantTime"] != System.DBNull.Value) this.EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], this.EffectivePlantTime.GetType());
            if (drec["UID"] != System.DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) this.TimeID = (string)drec["TID"];
            if (drec["LookupQualifierID"] != System.DBNull.Value) this.LookupQualifierID = (string)drec["LookupQualifierID"];
            if (drec["LookUpPropertiesID"] != System.DBNull.Value) this.LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
            if (drec["IsActive"] != System.DBNull.Value) this.IsActive = (bool)drec["IsActive"];
            if (drec["IsDefaultMapping"] != System.DBNull.Value) this.IsDefaultMapping = (bool)drec["IsDefaultMapping"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter iParam in IParams)
            {
                switch (iParam.ParameterName.Replace("@", ""))
                {
                    case "OverrideMappingID":
                        iParam.Value = this.OverrideMappingID;
                        break;
                        
                    case "MappingId":
                        iParam.Value = this.MappingId;
                        break;
                    
                    case "HistPropID":
                        iParam.Value = this.HistPropID;
                        break;
                        
                    case "SiteComponentPropID":
                        iParam.Value = this.SiteComponentPropID;
                        break;
                        
                    case "SiteComponentPropValID":
                        iParam.Value = this.SiteComponentPropValID;
                        break;
                        
                    case "GroupPropertyID":
                        iParam.Value = this.GroupPropertyID;
                        break;

                    case "GroupPropertyValID":
                        iParam.Value = this.GroupPropertyValID;
                        break;

                    case "HistTag":
                        iParam.Value = this.HistTag;
                        break;
                        
                    case "ComponentPropertyName":
                        iParam.Value = this.ComponentPropertyName;
                        break;
                        
                    case "ComponentID":
                        iParam.Value = this.ComponentID;
                        break;

                    case "LookupQualifierID":
                        iParam.Value = this.LookupQualifierID;
                        break;

                    case "EffectivePlantTime":
                        // The plant time is sent as the string SymConverter produces from the
                        // DateTime, not as a DateTime value.
                        iParam.Value = SymConverter.Convert(typeof(DateTime), this.EffectivePlantTime, typeof(string));
                        break;

                    case "TID":
                       // TID ignores the TimeID property and is always the local time at the
                       // moment of the call, formatted as month-day-year with a 24-hour clock.
                       DateTime mTime = DateTime.Now;
                       System.String mTimeID = mTime.ToString("MM-dd-yyyy HH:mm:ss");
                       iParam.Value = mTimeID;
                        break;

                    case "LookUpPropertiesID":
                        iParam.Value = this.LookUpPropertiesID;
                        break;

                    case "IsActive":
                        iParam.Value = this.IsActive;
                        break;

                    case "IsDefaultMapping":
                        iParam.Value = this.IsDefaultMapping;
                        break;

                }
                // Null becomes DBNull.Value. Because Value is typed object, the second test
                // compares references with the "" literal. It therefore catches the untouched
                // initial lookup IDs and sends them as DBNull.
                if (iParam.Value == null || iParam.Value == "") iParam.Value = DBNull.Value;
            }

        }

        

    }

}
