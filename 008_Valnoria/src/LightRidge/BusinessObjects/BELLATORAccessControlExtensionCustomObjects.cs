/*
 * Maps rows of two database tables to business objects and back, and orders and indexes them in
 * memory. BELLATORCompPropHistPropMapping links a historian property to site component or group
 * properties and their values. CopyRecord fills it from a data record, and SetData fills named
 * command parameters from it. CompPropHistPropMappingComparer sorts mappings by site component
 * property value ID, then group property value ID, then effective plant time with later times
 * first. BELLATORAccessControlUIEntities holds BELLATORAccessControlUIEntity rows and indexes them
 * by role ID joined to UI entity ID from the base collection's ItemAdded event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge;
using Valnoria.Globals.Enums; 

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// The attributes bind this class to the CompPropHistPropMapping table. Most setters pass their
    /// column name to SetDirtyFlag; MappingId, ComponentID, UserID, TimeID, IsDynamic and
    /// IsOverride do not.
    /// </summary>
    [SymDataTable("CompPropHistPropMapping")]
    public class BELLATORCompPropHistPropMapping  : BaseObject  
    {
        //Declaring Variable
        private string _mappingId;
        private string _histPropID;
        private string _siteComponentPropID;
        private string _groupPropID;
        private string _uid;
        private string _tid;
        private DateTime _effectivePlantTime;
     
        /// <summary>
        /// Backing field for the HistTag property, despite its name.
        /// </summary>
        private string _histTagIDName;
        /// <summary>
        /// Backing field for ComponentPropertyName.
        /// </summary>
        private string _histSiteCompPropName;
        private string _componentID;
        private string _siteComponentPropValID;
        private string _groupPropertyValID;
        
        private bool _isDynamic;
        private bool _isOverride;
       
        /// <summary>
        /// These four start as the empty-string literal rather than null. SetData compares a
        /// parameter value by reference against that literal, so an unset lookup ID is sent as
        /// DBNull.
        /// </summary>
        private string _userID = "";
        private string _timeID="";
        private string _lookupQualifierID="";
        private string _lookupPropertiesID = "";


        /// <summary>
        /// Constructor
        /// </summary>
        public BELLATORCompPropHistPropMapping() 
        {
            // Each new mapping gets a fresh GUID string as its key. CopyRecord replaces it
            // whenever the loaded row carries a non-null MappingId.
            MappingId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Key field; its setter does not mark the object dirty.
        /// </summary>
        [SymKeyField("MappingId")]
        [SymDataField("MappingId", "MappingId", "MappingId", true, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.READONLY, 0.2)]
        public string MappingId
        {
            get { return _mappingId; }
            set { _mappingId = value; }
        }

        
        /// <summary>
        /// HistPropID
        /// </summary>
        [SymDataField("HistPropID","HistPropID", "HistPropID", false, 0, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        [SymForeignKeyField("HistPropID", typeof(BELLATORHistDatas), "HistTagUID", "HistTag")]
        public string HistPropID
        {
            get { return _histPropID; }
            set 
            { 
                // Marking HistPropID dirty here means loading through CopyRecord also flags the
                // column, because CopyRecord assigns through this setter.
                _histPropID = value; 
                SetDirtyFlag("HistPropID"); 
            }
        }

        /// <summary>
        /// Group Property ID
        /// </summary>
        [SymDataField("GroupPropertyID", "GroupPropertyID", "SID_GROUPPROPERTYID", true, 1, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        [SymForeignKeyField("GroupPropertyID", typeof(BELLATORSiteComponentGroupProperties), "GroupPropertyID", "AttributeName")]
        public string GroupPropertyID
        {
            get { return _groupPropID; }
            set
            {
                _groupPropID = value;
                SetDirtyFlag("GroupPropertyID");
            }
        }

        /// <summary>
        /// Second sort key in CompPropHistPropMappingComparer; it is used only when the site
        /// component property value IDs compare equal.
        /// </summary>
        [SymDataField("GroupPropertyValID", "GroupPropertyValID", "SID_GROUPPROPERTYVALUEID", true, 1, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        public string GroupPropertyValID
        {
            get { return _groupPropertyValID; }
            set
            {
                _groupPropertyValID = value;
                SetDirtyFlag("GroupPropertyValID");
            }
        }

        /// <summary>
        /// SiteComponentPropID
        /// </summary>
        [SymDataField("SiteComponentPropID", "SiteComponentPropID", "SID_SITECOMPONENTPROPID", true, 1, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        [SymForeignKeyField("SiteComponentPropID", typeof(BELLATORSiteComponentProperties), "ID", "Name")]
        public string SiteComponentPropID
        {
            get { return _siteComponentPropID; }
            set
            {
                _siteComponentPropID = value;
                SetDirtyFlag("SiteComponentPropID");
            }
        }

        /// <summary>
        /// First sort key in CompPropHistPropMappingComparer; null is compared as an empty string.
        /// </summary>
        [SymDataField("SiteComponentPropValID", "SiteComponentPropValID", "SID_SITECOMPONENTPROPVALUEID", true, 1, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        public string SiteComponentPropValID
        {
            get { return _siteComponentPropValID; }
            set
            {
                _siteComponentPropValID = value;
                SetDirtyFlag("SiteComponentPropValID");
            }
        }

        /// <summary>
        /// Hist TagID & Name
        /// </summary>
        [SymDataField("HistTag","HistTag", "SID_HISTTAG", true, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.START_ONLY, 0.2)]
        public string HistTag
        {
            get { return _histTagIDName; }
            set 
            { 
                _histTagIDName = value;
                SetDirtyFlag("HistTag");
            }
        }
        
        /// <summary>
        /// Hist Component Tag Name
        /// </summary>
        [SymDataField("ComponentPropertyName","ComponentPropertyName", "SID_PROPERTNAME", false, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.START_ONLY, 0.2)]
        public string ComponentPropertyName
        {
            get { return _histSiteCompPropName; }
            set 
            { 
                _histSiteCompPropName = value;
                SetDirtyFlag("ComponentPropertyName");
            }
        }

        /// <summary>
        /// Effective Plant Time
        /// </summary>
        [SymDataField("EffectivePlantTime","Effective Plant Time", "SID_EFFECTIVEPLANTTIME", true, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.START_ONLY, 0.2)]
        public DateTime EffectivePlantTime
        {
            // Holds DateTime.MinValue until it is set or loaded. It is the last sort key, and the
            // comparer places later times before earlier ones.
            get { return _effectivePlantTime; }
            set 
            { 
                _effectivePlantTime = value;
                SetDirtyFlag("EffectivePlantTime");
            }
        }

        /// <summary>
        /// Site Component UID
        /// </summary>
        [SymDataField("ComponentID", "ComponentID", "ComponentID", false, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.READONLY, 0.2)]
        public string ComponentID
        {
            get { return _componentID; }
            set 
            { 
                // This setter does not call SetDirtyFlag, unlike the neighbouring columns.
                _componentID = value;
            }
        }

        /// <summary>
        /// UserID
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID","UserID", "User ID", false, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.READONLY)]
        public string UserID
        {
            // Loaded from the UID column by CopyRecord. SetData has no UID case, so this value is
            // not written to parameters by this class.
            get { return _userID; }
            set { _userID = value; }
        }
        /// <summary>
        /// TimeStamp
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID","TimeID", "Time ID", false, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.READONLY)]
        public string TimeID
        {
            // Loaded from the TID column, but SetData ignores it and sends the current local time
            // for a TID parameter.
            get { return _timeID; }
            set { _timeID = value; }
        }

        [SymDataField("LookupQualifierID", "LookupQualifierID", "LookupQualifierID", false, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.START_ONLY, 0.2)]
        public string LookupQualifierID
        {
            get { return _lookupQualifierID; }
            set
            {
                _lookupQualifierID = value;
                SetDirtyFlag("LookupQualifierID");
            }
        }

        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.START_ONLY, 0.2)]
        public string LookUpPropertiesID
        {
            get { return _lookupPropertiesID; }
            set
            {
                _lookupPropertiesID = value;
                SetDirtyFlag("LookUpPropertiesID");
            }
        }

        /// <summary>
        /// IsDynamic and IsOverride carry no data attributes, and neither CopyRecord nor SetData
        /// touches them, so they exist only in memory.
        /// </summary>
        public bool IsDynamic
        {
            get { return _isDynamic; }
            set { _isDynamic = value; }
        }
        public bool IsOverride
        {
            get { return _isOverride; }
            set { _isOverride = value; }
        }

        /// <summary>
        /// Reads each column by name, so the record must expose every listed column. A column is
        /// assigned only when it is not DBNull, which leaves the constructor or field defaults in
        /// place. The string casts require those columns to hold strings.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            // A loaded MappingId replaces the GUID generated by the constructor, so the object
            // keeps the stored key.
            if (drec["MappingId"] != DBNull.Value)
                MappingId   = (string)drec["MappingId"];

            if (drec["HistPropID"] != DBNull.Value)
                HistPropID = (string)(drec["HistPropID"]);
            
            if (drec["SiteComponentPropID"] != DBNull.Value)
                SiteComponentPropID = (string)(drec["SiteComponentPropID"]);

            if (drec["SiteComponentPropValID"] != DBNull.Value)
                SiteComponentPropValID = (string)(drec["SiteComponentPropValID"]);

            //Group Prop ID
            if (drec["GroupPropertyID"] != DBNull.Value)
                GroupPropertyID = (string)drec["GroupPropertyID"];

            if (drec["GroupPropertyValID"] != DBNull.Value)
                GroupPropertyValID = (string)drec["GroupPropertyValID"];

            //TagIDName
            if (drec["HistTag"] != DBNull.Value)
                HistTag = (string)drec["HistTag"];

            if (drec["ComponentPropertyName"] != DBNull.Value)
                ComponentPropertyName = (string)drec["ComponentPropertyName"];

            if (drec["ComponentID"] != DBNull.Value)
                ComponentID = (string)drec["ComponentID"];
            
            if (drec["EffectivePlantTime"] != DBNull.Value)
            { 
                // Passes the column's runtime type, its value and DateTime as the target type to
                // SymConverter. The cast assumes the converter returns a DateTime for that input.
                this.EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], this.EffectivePlantTime.GetType());
            }

            if (drec["UID"] != DBNull.Value)
                this.UserID = (string)drec["UID"];

            if (drec["TID"] != DBNull.Value)
                this.TimeID = (string)drec["TID"];

            if (drec["LookupQualifierID"] != DBNull.Value)
                this.LookupQualifierID = (string)drec["LookupQualifierID"];

            if (drec["LookUpPropertiesID"] != DBNull.Value)
                this.LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
            
        }

        /// <summary>
        /// Sets each parameter whose name matches a known column and leaves other parameters'
        /// values as they were. Afterwards any null or empty-literal value becomes DBNull.
        /// </summary>
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (System.Data.IDataParameter param in IParams)
            {
                // Removing every '@' lets both "@HistTag" and "HistTag" select the same case.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "MappingId":
                        param.Value = MappingId;
                        break;
                    case "HistPropID":
                        param.Value = HistPropID;
                        break;
                    case "SiteComponentPropID":
                        param.Value = SiteComponentPropID;
                        break;

                    case "SiteComponentPropValID":
                        param.Value = SiteComponentPropValID;
                        break;

                    case "GroupPropertyID":
                        param.Value = GroupPropertyID;
                        break;

                    case "GroupPropertyValID":
                        param.Value = GroupPropertyValID;
                        break;

                    case "HistTag":
                        param.Value = HistTag;
                        break;
                    case "ComponentPropertyName":
                        param.Value = ComponentPropertyName;
                        break;
                    case "ComponentID":
                        param.Value = ComponentID;
                        break;
                    
                    case "LookupQualifierID":
                        param.Value = LookupQualifierID;
                        break;
                    case "EffectivePlantTime":
                        // The time is sent as a string produced by SymConverter, not as a
                        // DateTime.
                        param.Value = SymConverter.Convert(typeof(DateTime), this.EffectivePlantTime, typeof(string));
                        break;
                    case "TID":
                        // TID is stamped with the current local time at the moment parameters are
                        // filled, in month-day-year, 24-hour form, and never with the stored
                        // TimeID.
                        DateTime dt = DateTime.Now;

                        string startTimeFormat = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = startTimeFormat; 
                        break;

                    case "LookUpPropertiesID":
                        param.Value = LookUpPropertiesID;
                        break;
                }

                // Runs for every parameter, matched or not, after the switch. The string test is a
                // reference comparison against the literal.
                if (param.Value == null || param.Value == (object)"")
                        param.Value = DBNull.Value;

            }
        }
    }


    /// <summary>
    /// The non-generic IComparer can be handed to ArrayList.Sort or Array.Sort over mapping
    /// objects.
    /// </summary>
    public class CompPropHistPropMappingComparer : System.Collections.IComparer
    {
        public CompPropHistPropMappingComparer()
        {
        }

        public int Compare(object x, object y)
        {
            // Starts the comparison chain at the first key, flag 0.
            return Compare(x, y, 0);
        }

        //Increment by 1 for the next comparer
        private int Compare(object x, object y, int flag)
        {
            // Flag 0 compares site component property value IDs, flag 1 compares group property
            // value IDs, and flag 2 compares times. A tie at one level recurses with the next
            // flag.
            int result =0;

            // The as-casts give null for non-mapping arguments, so both arguments are expected to
            // be mappings; the property reads below would throw on null.
            BELLATORCompPropHistPropMapping p1 = x as BELLATORCompPropHistPropMapping;
            BELLATORCompPropHistPropMapping p2 = y as BELLATORCompPropHistPropMapping;

            //SiteComponent Prop Value ID - String Compare
            if (flag == 0)
            {
                // Null is treated as an empty string, so a mapping without a value ID sorts with
                // empty IDs and before any non-empty ID. string.CompareTo uses the current
                // culture.
                string value1 = (p1.SiteComponentPropValID == null ? "" : p1.SiteComponentPropValID);
                string value2 = (p2.SiteComponentPropValID == null ? "" : p2.SiteComponentPropValID);

                result = (value1.CompareTo(value2));
                if (result == 0)
                {
                    return this.Compare(x, y, 1);
                }
                else
                    return result;
            }
            else if (flag == 1)
            {
                //GroupPropValID - string compare 
                string value1 = (p1.GroupPropertyValID == null ? "" : p1.GroupPropertyValID);
                // Same null-to-empty rule as the first key.
                string value2 = (p2.GroupPropertyValID == null ? "" : p2.GroupPropertyValID);

                result = (value1.CompareTo(value2));
                if (result == 0)
                {
                    return this.Compare(x, y, 2);

                }
                else
                    return result;
            }
            else if (flag == 2)
            {
                //Time Compare
                TimeSpan ts = p1.EffectivePlantTime.Subtract(p2.EffectivePlantTime);
                // The result is inverted to sort descending: if p1 is at 10:00 and p2 at 09:00, ts
                // is plus one hour, result is -1, and p1 comes first. Equal times give 0.
                result = 0;
                if (ts.Ticks > 0)
                {
                    result = -1;
                }
                if (ts.Ticks < 0)
                {
                    result = 1;
                }
                return result;
            }
            
            // Reached only for flag values other than 0, 1 and 2, which the public Compare never
            // passes.
            return 0;
        }

       
    }

    /// <summary>
    /// Keyed collection of UI access-control rows, supporting lookup by role and UI entity.
    /// </summary>
    public class BELLATORAccessControlUIEntities : Valnoria.BusinessObjects.CustomCollection
    {
        /// <summary>
        /// Key is RoleID concatenated directly with UIEntitiesID, with no separator; for example,
        /// RoleID "R1" and UIEntitiesID "E7" give "R1E7".
        /// </summary>
        Dictionary<string, BELLATORAccessControlUIEntity> dictAccessControlUIEntities = new Dictionary<string, BELLATORAccessControlUIEntity>();
        public BELLATORAccessControlUIEntities()
        {
            // ItemType is set to BELLATORAccessControlUIEntity before subscribing, so that every
            // item added afterwards goes through the handler that fills the dictionary.
            ItemType = typeof(BELLATORAccessControlUIEntity);
            base.ItemAdded += new EventHandler(BELLATORAccessControlUIEntities_ItemAdded);
        }
        /// <summary>
        /// Treats the event sender as the added entity. Only the first item for a given key is
        /// indexed; later items with the same role and entity pair stay in the list but are not
        /// returned by the lookup.
        /// </summary>
        private void BELLATORAccessControlUIEntities_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                BELLATORAccessControlUIEntity uiAC = sender as BELLATORAccessControlUIEntity;
                //check whether the role and entity key already exists
                if (!dictAccessControlUIEntities.ContainsKey(uiAC.RoleID + uiAC.UIEntitiesID))
                {
                    // The key is built from the IDs at the moment of adding. Changing RoleID or
                    // UIEntitiesID afterwards does not move the entry.
                    dictAccessControlUIEntities.Add(uiAC.RoleID + uiAC.UIEntitiesID, uiAC);
                }
            }
            catch (Exception ex)
            {
                // The exception is caught and only its message is read. If the sender is not an
                // entity or the add fails, the item is left unindexed with no error raised.
                string st = ex.Message;
            }
        }

        public new BELLATORAccessControlUIEntity this[int index]
        {
            // Typed indexer over the base list. The dictionary here is updated only in the
            // ItemAdded handler.
            get { return (BELLATORAccessControlUIEntity)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Used to return the changes on live records
        /// </summary>
        /// <returns></returns>
        public new BELLATORAccessControlUIEntities GetChanges()
        {
            // The cast relies on the base GetChanges returning an instance of this collection
            // type.
            return (BELLATORAccessControlUIEntities)base.GetChanges();
        }

        /// <summary>
        /// Looks up by the same role-plus-entity concatenation used when items are added. It
        /// returns null when no indexed item has that key.
        /// </summary>
        public BELLATORAccessControlUIEntity GetUIAccessControlByRoleIDandEntityID(string roleID, string entityID)
        {
            if (dictAccessControlUIEntities.ContainsKey(roleID + entityID))
                return dictAccessControlUIEntities[roleID + entityID];
            else
                return null;
        }

    }

    /// <summary>
    /// Row of the AccessControlUIEntities table pairing a role with a UI entity and a permission
    /// string. Every setter marks its column dirty.
    /// </summary>
    [SymDataTable("AccessControlUIEntities")]
    public class BELLATORAccessControlUIEntity : Valnoria.BusinessObjects.BaseObject
    {
        private string _id;
        private string _roleID;
        private string _uiEntitiesID;
        private string _accessPermission;
        private string _tid;
        private string _uid;

        public BELLATORAccessControlUIEntity()
        {
        }

        /// <summary>
        /// Key field. Unlike the mapping class, no ID is generated, so ID stays null until it is
        /// set or loaded.
        /// </summary>
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.APPOBJECT, DisplayEditTypes.READONLY)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
                SetDirtyFlag("ID");
            }
        }


        [SymDataField("RoleID", "RoleID", "RoleID", false, 2, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        public string RoleID
        {
            get { return _roleID; }
            set
            {
                _roleID = value;
                SetDirtyFlag("RoleID");
            }
        }

        [SymDataField("UIEntitiesID", "UIEntitiesID", "UIEntitiesID", false, 2, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        public string UIEntitiesID
        {
            get { return _uiEntitiesID; }
            set
            {
                _uiEntitiesID = value;
                SetDirtyFlag("UIEntitiesID");
            }
        }

        [SymDataField("AccessPermissions", "AccessPermissions", "AccessPermissions", false, 2, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        public string AccessPermissions
        {
            get { return _accessPermission; }
            set
            {
                _accessPermission = value;
                SetDirtyFlag("AccessPermissions");
            }
        }


        [SymDataField("TID", "TID", "TID", false, 2, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        public string TID
        {
            get { return _tid; }
            set 
            { 
                _tid = value;
                SetDirtyFlag("TID");
            }
        }

        [SymDataField("UID", "UID", "UID", false, 2, DisplayTypes.INLIST, DisplayEditTypes.READONLY, 0.2)]
        public string UID
        {
            get { return _uid; }
            set 
            { 
                _uid = value;
                SetDirtyFlag("UID");
            }
        }

        #region "Load & Set"
        /// <summary>
        /// Same pattern as the mapping's CopyRecord: columns are read by name, DBNull columns are
        /// skipped, and the values are assigned through setters that mark them dirty.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value)
                ID = (string)(drec["ID"]);

            if (drec["RoleID"] != DBNull.Value)
                RoleID = (string)(drec["RoleID"]);

            if (drec["UIEntitiesID"] != DBNull.Value)
                UIEntitiesID = (string)(drec["UIEntitiesID"]);

            if (drec["AccessPermissions"] != DBNull.Value)
                AccessPermissions = (string)(drec["AccessPermissions"]);


            if (drec["UID"] != DBNull.Value)
                UID = (string)(drec["UID"]);

            if (drec["TID"] != DBNull.Value)
                TID = (string)(drec["TID"]);

        }

        /// <summary>
        /// Copies the stored properties into matching parameters, including TID as stored. This
        /// method applies no null-to-DBNull step, so unset fields are passed as null values.
        /// </summary>
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            string name;
            foreach (System.Data.IDataParameter param in IParams)
            {
                name = param.ParameterName.Replace("@", "");
                switch (name)
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "RoleID":
                        param.Value = RoleID;
                        break;
                    case "UIEntitiesID":
                        param.Value = UIEntitiesID;
                        break;
                    case "AccessPermissions":
                        param.Value = AccessPermissions;
                        break;
                    case "UID":
                        param.Value = UID;
                        break;
                    case "TID":
                        param.Value = TID;
                        break;
                }
            }
        }
        #endregion
    }

}
