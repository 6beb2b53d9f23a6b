/*
 * Maps one row of the DynamicHistPropCompPropMapping table onto a BaseObject. It links a
 * HistPropID, which refers to BELLATORHistDatas, with a SiteComponentPropID and a GroupPropertyID,
 * each with its own value ID. It also holds an effective plant time, a component ID, a case ID and
 * lookup IDs. The attributes name the columns, the key and the foreign keys. CopyRecord loads a
 * data record into the properties, and SetData writes them into command parameters matched by
 * name. Most setters pass a non-empty previous value to MarkForUpdation before storing and
 * flagging the change, while MappingId and ComponentID are stored with no tracking at all.
 */
using System;
using System.Text;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("DynamicHistPropCompPropMapping")]
    public class BELLATORDynamicHistPropCompPropMapping : BaseObject
    {
        /// <summary>
        /// Row key: the constructor sets it to a new GUID, and CopyRecord replaces it when a stored
        /// row is loaded.
        /// </summary>
        string _mappingId;
        string _histPropID;
        string _siteComponentPropID;
        string _groupPropID;
        string _uid;
        string _tid;
        /// <summary>
        /// DateTime is a value type, so before any assignment this holds DateTime.MinValue, never
        /// null.
        /// </summary>
        DateTime _effectivePlantTime;
        /// <summary>
        /// Backing field of the HistTag property, not of HistPropID.
        /// </summary>
        string _histTagIDName;
        /// <summary>
        /// Backing field of ComponentPropertyName.
        /// </summary>
        string _histSiteCompPropName;
        // holds the component ID.
        string _componentID;
        // holds SiteComponent Property Values ID.
        string _siteComponentPropValID;
        // holds GroupPropertyValue ID
        string _groupPropertyValID;
        // holds DynamicCaseID
        string _dynamicCaseID;
        /// <summary>
        /// These four start as empty strings, so unlike the other string fields they are not null
        /// on a new object.
        /// </summary>
        string _userID = "";
        string _timeID = "";
        string _lookupQualifierID = "";
        string _lookupPropertiesID = "";


        public BELLATORDynamicHistPropCompPropMapping()
            : base()
        {
            // Every new mapping gets a fresh GUID key at once, so an object built in code already
            // has a key before it is saved; the MappingId setter calls no SetDirtyFlag.
            MappingId = System.Guid.NewGuid().ToString();
        }


        #region Mapped Properties
        /// <summary>
        /// Maps the MappingID column of the DynamicHistPropCompPropMapping table
        /// </summary>
        [SymKeyField("MappingId")]
        [SymDataField("MappingId", "MappingId", "MappingId", true, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly, 0.2f)]
        public string MappingId
        {
            get { return _mappingId; }
            // Neither MarkForUpdation nor SetDirtyFlag is called, so a change of key is not
            // reported through either.
            set
            {
                _mappingId = value;
            }
        }

        /// <summary>
        /// Maps the HistPropID column of the DynamicHistPropCompPropMapping table
        /// </summary>
        [SymDataField("HistPropID", "HistPropID", "HistPropID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly, 0.2f)]
        [SymForeignKeyField("HistPropID", typeof(BELLATORHistDatas), "HistTagUID", "HistTag")]
        public string HistPropID
        {
            get { return _histPropID; }
            set
            {
                // The first assignment, from null or empty, passes nothing to MarkForUpdation; a
                // later change passes the previous HistPropID with the current tick count.
                if ((_histPropID != null) && (_histPropID != ""))
                    MarkForUpdation("HistPropID", "HistPropID", System.DateTime.Now.Ticks, this._histPropID);

                this._histPropID = value;
                SetDirtyFlag("HistPropID");
            }
        }
        /// <summary>
        /// Maps the GroupPropertyID column of the DynamicHistPropCompPropMapping table
        /// </summary>
        [SymDataField("GroupPropertyID", "GroupPropertyID", "SID_GROUPPROPERTYID", true, 1, DisplayTypes.Text, DisplayEditTypes.ReadOnly, 0.2f)]
        [SymForeignKeyField("GroupPropertyID", typeof(BELLATORDynamicSiteComponentGroupProperties), "GroupPropertyID", "AttributeName")]
        public string GroupPropertyID
        {
            get { return _groupPropID; }
            set
            {
                // Same rule as HistPropID: only a non-empty earlier value is handed to
                // MarkForUpdation before the new one replaces it.
                if ((_groupPropID != null) && (_groupPropID != ""))
                    MarkForUpdation("GroupPropertyID", "GroupPropertyID", System.DateTime.Now.Ticks, this._groupPropID);

                _groupPropID = value;
                SetDirtyFlag("GroupPropertyID");
            }
        }
        /// <summary>
        /// Maps the GroupPropertyValID column of the DynamicHistPropCompPropMapping table
        /// </summary>
        [SymDataField("GroupPropertyValID", "GroupPropertyValID", "SID_GROUPPROPERTYVALUEID", true, 1, DisplayTypes.Text, DisplayEditTypes.ReadOnly, 0.2f)]
        public string GroupPropertyValID
        {
            get { return _groupPropertyValID; }
            set
            {
                if ((_groupPropertyValID != null) && (_groupPropertyValID != ""))
                    MarkForUpdation("GroupPropertyValID", "GroupPropertyValID", System.DateTime.Now.Ticks, this._groupPropertyValID);

                _groupPropertyValID = value;
                SetDirtyFlag("GroupPropertyValID");
            }
        }
        /// <summary>
        /// Maps the SiteComponentPropId column of the DynamicHistPropCompPropMapping table
        /// </summary>
        [SymDataField("SiteComponentPropID", "SiteComponentPropID", "SID_SITECOMPONENTPROPID", true, 1, DisplayTypes.Text, DisplayEditTypes.ReadOnly, 0.2f)]
        [SymForeignKeyField("SiteComponentPropID", typeof(BELLATORDynamicSiteComponentProperties), "ID", "Name")]
        public string SiteComponentPropID
        {
            get { return _siteComponentPropID; }
            set
            {
                if ((_siteComponentPropID != null) && (_siteComponentPropID != ""))
                    MarkForUpdation("SiteComponentPropID", "SiteComponentPropID", System.DateTime.Now.Ticks, this._siteComponentPropID);

                _siteComponentPropID = value;
                SetDirtyFlag("SiteComponentPropID");
            }
        }
        /// <summary>
        /// Maps the SiteComponentPropValID column of the DynamicHistPropCompPropMapping table
        /// </summary>
        [SymDataField("SiteComponentPropValID", "SiteComponentPropValID", "SID_SITECOMPONENTPROPVALUEID", true, 1, DisplayTypes.Text, DisplayEditTypes.ReadOnly, 0.2f)]
        public string SiteComponentPropValID
        {
            get { return _siteComponentPropValID; }
            set
            {
                if ((_siteComponentPropValID != null) && (_siteComponentPropValID != ""))
                    MarkForUpdation("SiteComponentPropValID", "SiteComponentPropValID", System.DateTime.Now.Ticks, this._siteComponentPropValID);

                _siteComponentPropValID = value;
                SetDirtyFlag("SiteComponentPropValID");
            }
        }
        [SymDataField("HistTag", "HistTag", "SID_HISTTAG", true, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly, 0.2f)]
        public string HistTag
        {
            get { return _histTagIDName; }
            set
            {
                // HistTag is stored and tracked as a column of its own, apart from HistPropID.
                if ((_histTagIDName != null) && (_histTagIDName != ""))
                    MarkForUpdation("HistTag", "HistTag", System.DateTime.Now.Ticks, this._histTagIDName);

                _histTagIDName = value;
                SetDirtyFlag("HistTag");
            }
        }
        [SymDataField("ComponentPropertyName", "ComponentPropertyName", "SID_PROPERTNAME", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly, 0.2f)]
        public string ComponentPropertyName
        {
            get { return _histSiteCompPropName; }
            set
            {
                if ((_histSiteCompPropName != null) && (_histSiteCompPropName != ""))
                    MarkForUpdation("ComponentPropertyName", "ComponentPropertyName", System.DateTime.Now.Ticks, this._histSiteCompPropName);

                _histSiteCompPropName = value;
                SetDirtyFlag("ComponentPropertyName");
            }
        }
        [SymDataField("EffectivePlantTime", "Effective Plant Time", "SID_EFFECTIVEPLANTTIME", true, 0, DisplayTypes.DateTime, DisplayEditTypes.Text, 0.2f)]
        public DateTime EffectivePlantTime
        {
            get { return _effectivePlantTime; }
            set
            {
                // Unlike the string setters, this always calls MarkForUpdation, even on the first
                // load, and passes the old value as text; on a fresh object that text is
                // DateTime.MinValue formatted by ToString.
                MarkForUpdation("EffectivePlantTime", "Effective Plant Time", System.DateTime.Now.Ticks, this._effectivePlantTime.ToString());

                _effectivePlantTime = value;
                SetDirtyFlag("EffectivePlantTime");
            }
        }
        [SymDataField("ComponentID", "ComponentID", "ComponentID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly, 0.2f)]
        public string ComponentID
        {
            get { return _componentID; }
            set
            {
                // Neither SetDirtyFlag nor MarkForUpdation is called, so setting ComponentID alone
                // is not reported as a change.
                _componentID = value;
            }
        }
        [SymDataField("DynamicCaseID", "DynamicCaseID", "Dynamic Case ID", false, 6, DisplayTypes.None, DisplayEditTypes.Text, 0.2f)]
        public string DynamicCaseID
        {
            get { return _dynamicCaseID; }
            set
            {
                // This setter sets the dirty flag but passes no old value to MarkForUpdation, as
                // do the two lookup setters below.
                _dynamicCaseID = value;
                SetDirtyFlag("DynamicCaseID");
            }
        }
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly)]
        public string UserID
        {
            get { return _userID; }
            set { this._userID = value; }
        }
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly)]
        public string TimeID
        {
            get { return _timeID; }
            set { this._timeID = value; }
        }
        /// <summary>
        /// The column names differ in case, LookupQualifierID versus LookUpPropertiesID. The switch
        /// in SetData compares case-sensitively, so a spelling changed on one side only stops that
        /// parameter from being filled.
        /// </summary>
        [SymDataField("LookupQualifierID", "LookupQualifierID", "LookupQualifierID", false, 0, DisplayTypes.None, DisplayEditTypes.Text, 0.2f)]
        public string LookupQualifierID
        {
            get { return _lookupQualifierID; }
            set
            {
                _lookupQualifierID = value;
                SetDirtyFlag("LookupQualifierID");
            }
        }
        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 0, DisplayTypes.None, DisplayEditTypes.Text, 0.2f)]
        public string LookUpPropertiesID
        {
            get { return _lookupPropertiesID; }
            set
            {
                _lookupPropertiesID = value;
                SetDirtyFlag("LookUpPropertiesID");
            }
        }
        #endregion //MappedProperties

        #region Public Methods
        /// <summary>
        /// Fills each method with data contained in the DataRow
        /// </summary>
        /// <param name="drec">DataRoew containing data for this object</param>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            // Each column is read only when it is not DBNull, so a null column leaves the property
            // as it was, for example the constructor's GUID for MappingId.
            if (drec["MappingId"] != System.DBNull.Value)
                this.MappingId = (string)drec["MappingId"];
            if (drec["HistPropID"] != System.DBNull.Value)
                this.HistPropID = (string)drec["HistPropID"];
            if (drec["SiteComponentPropID"] != System.DBNull.Value)
                this.SiteComponentPropID = (string)drec["SiteComponentPropID"];
            if (drec["SiteComponentPropValID"] != System.DBNull.Value)
                this.SiteComponentPropValID = (string)drec["SiteComponentPropValID"];
            if (drec["GroupPropertyID"] != System.DBNull.Value)
                this.GroupPropertyID = (string)drec["GroupPropertyID"];
            if (drec["GroupPropertyValID"] != System.DBNull.Value)
                this.GroupPropertyValID = (string)drec["GroupPropertyValID"];
            if (drec["HistTag"] != System.DBNull.Value)
                this.HistTag = (string)drec["HistTag"];
            if (drec["ComponentPropertyName"] != System.DBNull.Value)
                this.ComponentPropertyName = (string)drec["ComponentPropertyName"];
            // ComponentID, UID, TID and the lookup IDs are loaded through setters without
            // MarkForUpdation. The tracked string setters also record nothing here on a first
            // load, because their fields start null.
            if (drec["ComponentID"] != System.DBNull.Value)
                ComponentID = (string)drec["ComponentID"];
            // The column's runtime type and value are given to SymConverter, with DateTime taken
            // from the current field as the target type, and the result is cast to DateTime.
            if (drec["EffectivePlantTime"] != System.DBNull.Value)
                this.EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], this.EffectivePlantTime.GetType());
            if (drec["DynamicCaseID"] != System.DBNull.Value)
                this.DynamicCaseID = (string)drec["DynamicCaseID"];
            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
            if (drec["LookupQualifierID"] != System.DBNull.Value)
                LookupQualifierID = (string)drec["LookupQualifierID"];
            if (drec["LookUpPropertiesID"] != System.DBNull.Value)
                LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
           
        }

        /// <summary>
        /// Fills each command parameter from the property named by its column. A parameter with no
        /// matching property is left alone, apart from the null and empty handling at the end.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // The parameter name with every '@' removed picks the case; a name with no case,
                // such as UID, keeps its existing value.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "MappingId":
                        // Either branch leaves null when the property is null; the check after the
                        // switch turns that into DBNull.
                        if (MappingId != null)
                            param.Value = MappingId;
                        else
                            param.Value = null;
                        break;
                    case "HistPropID":
                        
                        // HistPropID, HistTag and ComponentPropertyName are assigned with no null
                        // check; a null still ends up as DBNull below.
                        param.Value = HistPropID;
                        break;
                    case "SiteComponentPropID":
                        if (SiteComponentPropID != null)
                            param.Value = SiteComponentPropID;
                        else
                            param.Value = null;
                        break;
                    case "SiteComponentPropValID":
                        if (SiteComponentPropValID != null)
                            param.Value = SiteComponentPropValID;
                        else
                            param.Value = null;
                        break;
                    case "GroupPropertyID":
                        if (GroupPropertyID != null)
                            param.Value = GroupPropertyID;
                        else
                            param.Value = null;
                        break;
                    case "GroupPropertyValID":
                        if (GroupPropertyValID != null)
                            param.Value = GroupPropertyValID;
                        else
                            param.Value = null;
                        break;
                    case "HistTag":
                        param.Value = HistTag;
                        break;
                    case "ComponentPropertyName":
                        param.Value = ComponentPropertyName;
                        break;
                    case "ComponentID":
                        if (ComponentID != null)
                            param.Value = ComponentID;
                        else
                            param.Value = null;
                        break;
                    case "LookupQualifierID":
                        if (LookupQualifierID != null)
                            param.Value = LookupQualifierID;
                        else
                            param.Value = null;
                        break;
                    case "EffectivePlantTime":
                        // The plant time is sent as the text that SymConverter produces from the
                        // DateTime, not as a DateTime value, so its format comes from that
                        // converter.
                        param.Value = SymConverter.Convert(typeof(DateTime), EffectivePlantTime, typeof(string));
                        break;
                    case "DynamicCaseID":
                        if (DynamicCaseID != null)
                            param.Value = DynamicCaseID;
                        else
                            param.Value = null;
                        break;
                    // TID ignores the TimeID property and gets the current local time as
                    // month-day-year text with a 24-hour clock; 2:05:09 PM becomes 14:05:09 in the
                    // time part.
                    case "TID":
                        DateTime dt = System.DateTime.Now;
                        string SZdateTime = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = SZdateTime;
                        break;
                    case "LookUpPropertiesID":
                        if (LookUpPropertiesID != null)
                            param.Value = LookUpPropertiesID;
                        else
                            param.Value = null;
                        break;
                }
                // The comparison with (object)"" is by reference and matches the interned
                // empty-string instance. A value that matches is sent as DBNull, and so is a null
                // one.
                if (param.Value == null || param.Value == (object)"")
                    param.Value = System.DBNull.Value;
            }
        }
        #endregion
    }
}
