/*
 * Models one row of the HistPropCompPropMapping table and a collection of such rows. Each row ties
 * a HistPropID (declared as a foreign key into BELLATORHistDatas) to either a site component
 * property value or a group property value, effective from a plant time. The row class loads
 * itself from an IDataRecord in CopyRecord and writes itself into command parameters in SetData.
 * Most of its setters pass the previous value and a dirty flag to the base object's change
 * tracking. The collection fills dictionaries and two lists as items are added and prunes them as
 * items are deleted; these back its lookup methods and GetMappingsWithPET.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Represents a single record of the HistPropCompPropMapping table.
    /// </summary>
    [SymDataTable("HistPropCompPropMapping")]
    public class BELLATORHistPropCompPropMapping : BaseObject
    {
        #region Members.
        /// <summary>
        /// Backing fields for the mapped columns; the string fields without an initializer start as
        /// null, while the user, time and lookup fields start as empty strings.
        /// </summary>
        private string _mappingId;
        private string _histPropID;
        private string _siteComponentPropID;
        private string _groupPropID;
        private string _uid;
        private string _tid;
        /// <summary>
        /// Starts as default(DateTime) until CopyRecord or a caller sets it, so a fresh mapping
        /// compares as effective from the earliest possible time in GetMappingsWithPET.
        /// </summary>
        private DateTime _effectivePlantTime;
        private string _histTagIDName;
        private string _histSiteCompPropName;
        private string _componentID;
        private string _siteComponentPropValID;
        private string _groupPropertyValID;
        private bool _isDynamic;
        private bool _isOverride;
        private string _userID = "";
        private string _timeID = "";
        private string _lookupQualifierID = "";
        private string _lookupPropertiesID = "";   //DC 51 to support lookup property based historian tag map 
       
        #endregion Members.

        #region Constructor.
        /// <summary>
        /// Every new mapping gets a fresh GUID string as its key; CopyRecord overwrites it when the
        /// record's MappingId column is not DBNull.
        /// </summary>
        public BELLATORHistPropCompPropMapping()
        {
            MappingId = Guid.NewGuid().ToString();
        }
        #endregion Constructor.

        #region Properties.
        /// <summary>
        /// Key column of the table; the setter does no change tracking, so reassigning the key is
        /// not recorded through MarkForUpdation or SetDirtyFlag.
        /// </summary>
        [SymDataField("MappingId", "MappingId", "MappingId", true, 0, DisplayTypes.DtNone, DisplayEditTypes.EtValue, 0.2), SymKeyField("MappingId")]
        public string MappingId
        {
            get
            {
                return _mappingId;
            }
            set
            {
                _mappingId = value;
            }
        }

        [SymDataField("HistPropID", "HistPropID", "HistPropID", false, 0, DisplayTypes.DtString, DisplayEditTypes.EtValue, 0.2)]
        [SymForeignKeyField("HistPropID", typeof(BELLATORHistDatas), "HistTagUID", "HistTag")]
        public string HistPropID
        {
            get
            {
                return _histPropID;
            }
            // Change-tracked setter used by most columns: the old value goes to MarkForUpdation
            // with the current tick count only when it was non-null and non-empty, so the first
            // assignment (for example from CopyRecord on a new object) is not recorded as an
            // update, but SetDirtyFlag always runs.
            set
            {
                if (_histPropID != null && _histPropID != "")
                {
                    this.MarkForUpdation("HistPropID", "HistPropID", DateTime.Now.Ticks, _histPropID);
                }
                _histPropID = value;
                this.SetDirtyFlag("HistPropID");
            }
        }
        /// <summary>
        /// Uses the same tracking setter as HistPropID; a non-empty GroupPropertyID also decides
        /// whether an added mapping joins the collection's grouped list.
        /// </summary>
        [SymForeignKeyField("GroupPropertyID", typeof(BELLATORSiteComponentGroupProperties), "GroupPropertyID", "AttributeName"), SymDataField("GroupPropertyID", "GroupPropertyID", "SID_GROUPPROPERTYID", true, 1, DisplayTypes.DtString, DisplayEditTypes.EtValue, 0.2)]
        public string GroupPropertyID
        {
            get
            {
                return _groupPropID;
            }
            set
            {
                if (_groupPropID != null && _groupPropID != "")
                {
                    this.MarkForUpdation("GroupPropertyID", "GroupPropertyID", DateTime.Now.Ticks, _groupPropID);
                }
                _groupPropID = value;
                this.SetDirtyFlag("GroupPropertyID");
            }
        }

        /// <summary>
        /// Key for the collection's group-value dictionary and the grouping column in
        /// GetMappingsWithPET and GetLatestMappings.
        /// </summary>
        [SymDataField("GroupPropertyValID", "GroupPropertyValID", "SID_GROUPPROPERTYVALUEID", true, 1, DisplayTypes.DtString, DisplayEditTypes.EtValue, 0.2)]
        public string GroupPropertyValID
        {
            get
            {
                return _groupPropertyValID;
            }
            set
            {
                if (_groupPropertyValID != null && _groupPropertyValID != "")
                {
                    this.MarkForUpdation("GroupPropertyValID", "GroupPropertyValID", DateTime.Now.Ticks, _groupPropertyValID);
                }
                _groupPropertyValID = value;
                this.SetDirtyFlag("GroupPropertyValID");
            }
        }

        /// <summary>
        /// When non-null this becomes the key of two collection dictionaries, and when non-empty it
        /// places the mapping in the simple list used by GetMappingsWithPET.
        /// </summary>
        [SymDataField("SiteComponentPropID", "SiteComponentPropID", "SID_SITECOMPONENTPROPID", true, 1, DisplayTypes.DtString, DisplayEditTypes.EtValue, 0.2)]
        [SymForeignKeyField("SiteComponentPropID", typeof(BELLATORSiteComponentProperties), "ID", "Name")]
        public string SiteComponentPropID
        {
            get
            {
                return _siteComponentPropID;
            }
            set
            {
                if (_siteComponentPropID != null && _siteComponentPropID != "")
                {
                    this.MarkForUpdation("SiteComponentPropID", "SiteComponentPropID", DateTime.Now.Ticks, _siteComponentPropID);
                }
                _siteComponentPropID = value;
                this.SetDirtyFlag("SiteComponentPropID");
            }
        }

        /// <summary>
        /// GetLatestMappings treats a mapping as simple only when this value is non-blank after
        /// trimming; otherwise it groups it by GroupPropertyValID.
        /// </summary>
        [SymDataField("SiteComponentPropValID", "SiteComponentPropValID", "SID_SITECOMPONENTPROPVALUEID", true, 1, DisplayTypes.DtString, DisplayEditTypes.EtValue, 0.2)]
        public string SiteComponentPropValID
        {
            get
            {
                return _siteComponentPropValID;
            }
            set
            {
                if (_siteComponentPropValID != null && _siteComponentPropValID != "")
                {
                    this.MarkForUpdation("SiteComponentPropValID", "SiteComponentPropValID", DateTime.Now.Ticks, _siteComponentPropValID);
                }
                _siteComponentPropValID = value;
                this.SetDirtyFlag("SiteComponentPropValID");
            }
        }

        /// <summary>
        /// Same tracking setter as the other string columns, keyed to the HistTag column.
        /// </summary>
        [SymDataField("HistTag", "HistTag", "SID_HISTTAG", true, 0, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
        public string HistTag
        {
            get
            {
                return _histTagIDName;
            }
            set
            {
                if (_histTagIDName != null && _histTagIDName != "")
                {
                    this.MarkForUpdation("HistTag", "HistTag", DateTime.Now.Ticks, _histTagIDName);
                }
                _histTagIDName = value;
                this.SetDirtyFlag("HistTag");
            }
        }
        /// <summary>
        /// Same tracking setter as the other string columns, keyed to the ComponentPropertyName
        /// column.
        /// </summary>
        [SymDataField("ComponentPropertyName", "ComponentPropertyName", "SID_PROPERTNAME", false, 0, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
        public string ComponentPropertyName
        {
            get
            {
                return _histSiteCompPropName;
            }
            set
            {
                if (_histSiteCompPropName != null && _histSiteCompPropName != "")
                {
                    this.MarkForUpdation("ComponentPropertyName", "ComponentPropertyName", DateTime.Now.Ticks, _histSiteCompPropName);
                }
                _histSiteCompPropName = value;
                this.SetDirtyFlag("ComponentPropertyName");
            }
        }
        /// <summary>
        /// The date that GetMappingsWithPET measures against the requested plant time.
        /// </summary>
        [SymDataField("EffectivePlantTime", "Effective Plant Time", "SID_EFFECTIVEPLANTTIME", true, 0, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
        public DateTime EffectivePlantTime
        {
            get
            {
                return _effectivePlantTime;
            }
            set
            {
                // Unlike the string setters there is no emptiness check, so every assignment,
                // including the first, records the previous value's ToString() output (the default
                // DateTime on a new object).
                this.MarkForUpdation("EffectivePlantTime", "Effective Plant Time", DateTime.Now.Ticks, _effectivePlantTime.ToString());
                _effectivePlantTime = value;
                this.SetDirtyFlag("EffectivePlantTime");
            }
        }
        /// <summary>
        /// No change tracking here; FilterBySiteComponentID compares this value with plain string
        /// equality, so null matches only null.
        /// </summary>
        [SymDataField("ComponentID", "ComponentID", "ComponentID", false, 0, DisplayTypes.DtNone, DisplayEditTypes.EtValue, 0.2)]
        public string ComponentID
        {
            get
            {
                return _componentID;
            }
            set
            {
                _componentID = value;
            }
        }

        /// <summary>
        /// Bound through SymUserField; plain assignment with no dirty flag.
        /// </summary>
        [SymUserField("UID"), SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.DtNone, DisplayEditTypes.EtValue)]
        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                _userID = value;
            }
        }

        /// <summary>
        /// Bound through SymTimeField; note that SetData writes the current time for the TID
        /// parameter instead of this value.
        /// </summary>
        [SymTimeField("TID"), SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.DtNone, DisplayEditTypes.EtValue)]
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

        /// <summary>
        /// Marks the column dirty but never calls MarkForUpdation, so no previous value is
        /// recorded.
        /// </summary>
        [SymDataField("LookupQualifierID", "LookupQualifierID", "LookupQualifierID", false, 0, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
        public string LookupQualifierID
        {
            get
            {
                return _lookupQualifierID;
            }
            set
            {
                _lookupQualifierID = value;
                this.SetDirtyFlag("LookupQualifierID");
            }
        }

        /// <summary>
        /// Same as LookupQualifierID: dirty flag only, no previous value recorded.
        /// </summary>
        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 0, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
        public string LookUpPropertiesID
        {
            get
            {
                return _lookupPropertiesID;
            }
            set
            {
                _lookupPropertiesID = value;
                this.SetDirtyFlag("LookUpPropertiesID");
            }
        }
        
        /// <summary>
        /// IsDynamic and IsOverride carry no data-field attribute, and neither CopyRecord nor
        /// SetData touches them, so they live only in memory.
        /// </summary>
        public bool IsDynamic
        {
            get
            {
                return _isDynamic;
            }
            set
            {
                _isDynamic = value;
            }
        }

        public bool IsOverride
        {
            get
            {
                return _isOverride;
            }
            set
            {
                _isOverride = value;
            }
        }

        #endregion Properties.

        #region Functions.
        /// <summary>
        /// Each named column must be present in the record; DBNull columns are skipped and keep
        /// whatever the object already holds, such as the GUID from the constructor. String columns
        /// are cast directly, so a non-string value throws InvalidCastException. Assigning through
        /// the properties means their tracking setters run during the load.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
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

            if (drec["ComponentID"] != System.DBNull.Value)
                this.ComponentID = (string)drec["ComponentID"];

            if (drec["EffectivePlantTime"] != System.DBNull.Value)
            {
                // The value is converted from its runtime type to DateTime by SymConverter, so a
                // provider may return the column as a string or as a DateTime.
                this.EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], this.EffectivePlantTime.GetType());
            }

            if (drec["UID"] != System.DBNull.Value)
                this.UserID = (string)drec["UID"];

            if (drec["TID"] != System.DBNull.Value)
                this.TimeID = (string)drec["TID"];

            if (drec["LookupQualifierID"] != System.DBNull.Value)
                this.LookupQualifierID = (string)drec["LookupQualifierID"];
            if (drec["LookUpPropertiesID"] != System.DBNull.Value)
                this.LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
        }

        /// <summary>
        /// Fills each command parameter from the property whose name matches the parameter name
        /// with every "@" removed; a parameter with an unknown name keeps its existing value.
        /// Afterwards null values, and values equal to "" as an object reference, become
        /// DBNull.Value so the database receives NULL.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter it in IParams)
            {
                switch (it.ParameterName.Replace("@", ""))
                {
                    case "MappingId": it.Value = this.MappingId; break;
                    case "HistPropID": it.Value = this.HistPropID; break;
                    case "SiteComponentPropID": it.Value = this.SiteComponentPropID; break;
                    case "SiteComponentPropValID": it.Value = this.SiteComponentPropValID; break;
                    case "GroupPropertyID": it.Value = this.GroupPropertyID; break;
                    case "GroupPropertyValID": it.Value = this.GroupPropertyValID; break;
                    case "HistTag": it.Value = this.HistTag; break;
                    case "ComponentPropertyName": it.Value = this.ComponentPropertyName; break;
                    case "ComponentID": it.Value = this.ComponentID; break;
                    case "LookupQualifierID": it.Value = this.LookupQualifierID; break;
                    // The date is sent as a string produced by SymConverter, not as a DateTime
                    // parameter.
                    case "EffectivePlantTime": it.Value = SymConverter.Convert(typeof(DateTime), this.EffectivePlantTime, typeof (string)); break;
                    // TID always receives the local time at the moment SetData runs, formatted
                    // month-day-year and 24-hour time; the TimeID property is ignored.
                    case "TID":
                        DateTime dtCurrentTime = DateTime.Now;
                        string strFormattedDate = dtCurrentTime.ToString("MM-dd-yyyy HH:mm:ss");
                        it.Value = strFormattedDate; 
                        break;
                    case "LookUpPropertiesID": it.Value = this.LookUpPropertiesID; break;
                }
                // Set the null data.
                if (it.Value == null || it.Value == "")
                    it.Value = System.DBNull.Value;
            }
        }
        #endregion Functions.
    }

    /// <summary>
    /// Collection of mappings that keeps lookup indexes in step with its contents through its
    /// ItemAdded and ItemDeleted handlers.
    /// </summary>
    public class BELLATORHistPropCompPropMappings : CustomCollection
    {
        #region Members.
        /// <summary>
        /// Maps SiteComponentPropID to HistPropID; the first mapping added for a given ID wins and
        /// later ones for that ID are not indexed.
        /// </summary>
        private Dictionary<string, string> _histPropCompMapHash = new Dictionary<string, string>();
        /// <summary>
        /// Maps SiteComponentPropID (not the property value ID) to the first mapping added with
        /// that ID; read by GetHistMapObjFromValID.
        /// </summary>
        private Dictionary<string, BELLATORHistPropCompPropMapping> _histPropCompMapforPropVals = new Dictionary<string, BELLATORHistPropCompPropMapping>();
        /// <summary>
        /// Maps GroupPropertyValID to the first mapping added with that value ID; read by
        /// GetHistMapObjFromGrpValID.
        /// </summary>
        private Dictionary<string, BELLATORHistPropCompPropMapping> _histPropCompMapforGrpPropVals = new Dictionary<string, BELLATORHistPropCompPropMapping>();
        /// <summary>
        /// Mappings with a non-empty SiteComponentPropID and, in _groupedMapping, those with a
        /// non-empty GroupPropertyID; one mapping can sit in both lists. GetMappingsWithPET works
        /// from these two lists.
        /// </summary>
        private ArrayList _simpleMapping = new ArrayList();
        private ArrayList _groupedMapping = new ArrayList();
        #endregion Members.

        #region Constructor.
        /// <summary>
        /// ItemType tells the base collection which element type it holds; the two handlers keep
        /// the private indexes current.
        /// </summary>
        public BELLATORHistPropCompPropMappings()
        {
            this.ItemType = typeof(BELLATORHistPropCompPropMapping);
            this.ItemAdded += new EventHandler(BELLATORHistPropCompPropMappings_ItemAdded);
            this.ItemDeleted += new EventHandler(BELLATORHistPropCompPropMappings_ItemDeleted);
        }
        #endregion Constructor.

        #region Properties.
        /// <summary>
        /// Typed view over the base indexer; the getter cast throws InvalidCastException if the
        /// slot holds some other type.
        /// </summary>
        public BELLATORHistPropCompPropMapping this[int index]
        {
            get
            {
                return (BELLATORHistPropCompPropMapping)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        #endregion Properties.

        #region Functions.
        /// <summary>
        /// Narrows the base change set to this collection type.
        /// </summary>
        public BELLATORHistPropCompPropMappings GetChanges()
        {
            return (BELLATORHistPropCompPropMappings)base.GetChanges();
        }

        /// <summary>
        /// Returns the HistPropID recorded for the first mapping added with this
        /// SiteComponentPropID, or null for a null or unknown ID.
        /// </summary>
        public string GetHistTagUIDFromSiteComponentPropertyID(string siteCompPropID)
        {
            if (siteCompPropID != null && _histPropCompMapHash.ContainsKey(siteCompPropID) == true)
            {
                return _histPropCompMapHash[siteCompPropID];
            }
            return null;
        }

        /// <summary>
        /// The dictionary read here is keyed by SiteComponentPropID as filled in the ItemAdded
        /// handler, so the argument is matched against that ID; null or unknown keys return null.
        /// </summary>
        public BELLATORHistPropCompPropMapping GetHistMapObjFromValID(string siteCompPropValID)
        {
            if (siteCompPropValID != null && _histPropCompMapforPropVals.ContainsKey(siteCompPropValID) == true)
            {
                return _histPropCompMapforPropVals[siteCompPropValID];
            }
            return null;
        }

        /// <summary>
        /// Null or unknown GroupPropertyValID returns null; otherwise the first mapping added with
        /// that value ID.
        /// </summary>
        public BELLATORHistPropCompPropMapping GetHistMapObjFromGrpValID(string siteCompGroupPropValID)
        {
            if (siteCompGroupPropValID != null && _histPropCompMapforGrpPropVals.ContainsKey(siteCompGroupPropValID) == true)
            {
                return _histPropCompMapforGrpPropVals[siteCompGroupPropValID];
            }
            return null;
        }

        /// <summary>
        /// Linear scan that adds each mapping with an equal ComponentID to a fresh collection,
        /// whose constructor hooks up its own index handlers; this collection is left unchanged.
        /// </summary>
        public BELLATORHistPropCompPropMappings FilterBySiteComponentID(string sSiteComponentID)
        {
            BELLATORHistPropCompPropMappings collHistPropCompPropMapFitered = new BELLATORHistPropCompPropMappings();
            foreach (BELLATORHistPropCompPropMapping objBELLATORHistPropCompPropMap in this)
            {
                if (objBELLATORHistPropCompPropMap.ComponentID == sSiteComponentID)
                    collHistPropCompPropMapFitered.Add(objBELLATORHistPropCompPropMap);
            }
            return collHistPropCompPropMapFitered;
        }

        /// <summary>
        /// Same pattern as FilterBySiteComponentID, matching on SiteComponentPropID.
        /// </summary>
        public BELLATORHistPropCompPropMappings FilterBySiteCompPropID(string sSiteCompPropID)
        {
            BELLATORHistPropCompPropMappings collHistPropCompPropMapFitered = new BELLATORHistPropCompPropMappings();
            foreach (BELLATORHistPropCompPropMapping objBELLATORHistPropCompPropMap in this)
            {
                if (objBELLATORHistPropCompPropMap.SiteComponentPropID == sSiteCompPropID)
                    collHistPropCompPropMapFitered.Add(objBELLATORHistPropCompPropMap);
            }
            return collHistPropCompPropMapFitered;
        }


        public BELLATORHistPropCompPropMappings FilterByGroupPropID(string groupPropertyID, string groupPropertyValID)
        {
            BELLATORHistPropCompPropMappings collHistPropCompPropMapFitered = new BELLATORHistPropCompPropMappings();
            foreach (BELLATORHistPropCompPropMapping objBELLATORHistPropCompPropMap in this)
            {
                // Both the group property ID and the value ID must match; comparisons are ordinal
                // string equality, so two nulls match each other.
                if (objBELLATORHistPropCompPropMap.GroupPropertyID == groupPropertyID
                    && objBELLATORHistPropCompPropMap.GroupPropertyValID == groupPropertyValID)
                collHistPropCompPropMapFitered.Add(objBELLATORHistPropCompPropMap);
            }
            return collHistPropCompPropMapFitered;
        }

        /// <summary>
        /// Linear scan returning the first mapping whose MappingId equals the argument, or null
        /// when none does.
        /// </summary>
        public BELLATORHistPropCompPropMapping GetMapObjectByMappingID(string mappingID)
        {
            foreach (BELLATORHistPropCompPropMapping obj in this)
            {
                if (obj.MappingId == mappingID)
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the first mapping of each run of consecutive equal SiteComponentPropValID, or
        /// GroupPropertyValID for mappings with no property value ID, after sorting. Which mapping
        /// counts as latest therefore depends entirely on HistPropCompPropMappingComparer.
        /// </summary>
        public BELLATORHistPropCompPropMappings GetLatestMappings()
        {
            HistPropCompPropMappingComparer comparer = new HistPropCompPropMappingComparer();
            // Sorts this collection's own inner list in place, so callers see this collection
            // reordered after the call.
            this.InnerList.Sort(comparer);
            string lastSiteCompPropValID = null;
            string lastGrpCompPropValID = null;
            BELLATORHistPropCompPropMappings collLatestMappings = new BELLATORHistPropCompPropMappings();
            foreach (BELLATORHistPropCompPropMapping mapping in this)
            {
                // Non-blank property value IDs are deduplicated against the previous simple
                // mapping only, so equal IDs separated by other values after sorting would each be
                // kept.
                if (mapping.SiteComponentPropValID != null && mapping.SiteComponentPropValID.Trim() != "")
                {
                    if (mapping.SiteComponentPropValID != lastSiteCompPropValID)
                    {
                        collLatestMappings.Add(mapping);
                        lastSiteCompPropValID = mapping.SiteComponentPropValID;
                    }
                }
                else
                {
                    // Blank or null property value IDs fall through here; a null
                    // GroupPropertyValID equals the initial null tracker, so the first such
                    // mapping is skipped unless a non-null value came before it.
                    if (mapping.GroupPropertyValID != lastGrpCompPropValID)
                    {
                        collLatestMappings.Add(mapping);
                        lastGrpCompPropValID = mapping.GroupPropertyValID;
                    }
                }
            }
            return collLatestMappings;
        }

        /// <summary>
        /// For each SiteComponentPropID in the simple list, and each GroupPropertyValID in the
        /// grouped list, returns the mapping whose EffectivePlantTime is closest to dtPET without
        /// being after it. Example: dtPET 10:00 with mappings at 08:00, 11:00 and 09:30 in that
        /// order gives 08:00 (diff 2h, kept), skips 11:00 (negative diff), then replaces 08:00 with
        /// 09:30 (30m &lt; 2h). Keys whose mappings are all after dtPET contribute nothing.
        /// </summary>
        public BELLATORHistPropCompPropMappings GetMappingsWithPET(DateTime dtPET)
        {
            // Set up for evaluating the Simple properties.
            BELLATORHistPropCompPropMappings collHistPropCompPropMapSimpleSorted = new BELLATORHistPropCompPropMappings();
            // Copies the two lists into temporary collections so that sorting them does not
            // disturb this collection.
            BELLATORHistPropCompPropMappings collHistPropCompPropMapGroupedSorted = new BELLATORHistPropCompPropMappings();
            BELLATORHistPropCompPropMapping objBELLATORHistPropCompPropMap;
            foreach (BELLATORHistPropCompPropMapping it in _simpleMapping)
            {
                objBELLATORHistPropCompPropMap = it;
                collHistPropCompPropMapSimpleSorted.Add(objBELLATORHistPropCompPropMap);
            }
            foreach (BELLATORHistPropCompPropMapping it in _groupedMapping)
            {
                objBELLATORHistPropCompPropMap = it;
                collHistPropCompPropMapGroupedSorted.Add(objBELLATORHistPropCompPropMap);
            }

            // Sort on the column SiteCompPropID so that by SiteCompPropID all mappings stack together
            collHistPropCompPropMapSimpleSorted.SortColumn = "SiteComponentPropID";
            collHistPropCompPropMapSimpleSorted.Sort();

            // Sort on the column GroupPropertyValID so that by group value ID all mappings stack together
            collHistPropCompPropMapGroupedSorted.SortColumn = "GroupPropertyValID";
            collHistPropCompPropMapGroupedSorted.Sort();


            // Trackers for the key of the previous mapping; they only work because the sorts place
            // equal keys next to each other.
            string lastSiteCompPropID = null;
            string lastGrpCompPropID = null;

            bool wasSaved = false;


            BELLATORHistPropCompPropMappings histDataMappingsWithDate = new BELLATORHistPropCompPropMappings();
            BELLATORHistPropCompPropMapping lastMappingWithDate = null;
            // Smallest non-negative tick difference kept so far for the current key, or -1 when
            // nothing has been kept for that key yet.
            long minDiff = 0;
            // Pass over simple mappings, grouped by SiteComponentPropID.
            foreach (BELLATORHistPropCompPropMapping mapping in collHistPropCompPropMapSimpleSorted)
            {
                wasSaved = false;
                // Positive or zero ticks mean the mapping took effect at or before dtPET; negative
                // means it lies in the future relative to dtPET.
                TimeSpan ts = dtPET.Subtract(mapping.EffectivePlantTime);
                // First mapping of a new key: keep it if it is not after dtPET, otherwise mark the
                // key as having nothing kept yet.
                if (mapping.SiteComponentPropID != lastSiteCompPropID)
                {
                    if (ts.Ticks >= 0)
                    {
                        wasSaved = true;
                        minDiff = ts.Ticks;
                        histDataMappingsWithDate.Add(mapping);
                        lastMappingWithDate = mapping;
                    }
                    else
                        minDiff = -1;
                    lastSiteCompPropID = mapping.SiteComponentPropID;
                }
                else
                {
                    // wasSaved is reset at the top of each iteration, so this branch is entered
                    // for every later mapping of the same key.
                    if (wasSaved == false)
                    {
                        if (ts.Ticks >= 0)
                        {
                            // A candidate with a strictly smaller difference replaces the one kept
                            // for this key; an equal difference keeps the earlier one.
                            if (minDiff != -1)
                            {
                                if (ts.Ticks < minDiff)
                                {
                                    wasSaved = true;
                                    histDataMappingsWithDate.Remove(lastMappingWithDate);
                                    histDataMappingsWithDate.Add(mapping);
                                    lastMappingWithDate = mapping;
                                    minDiff = ts.Ticks;
                                }
                            }
                            else
                            {
                                // Nothing was kept yet for this key, so the first mapping not
                                // after dtPET is added without removing anything.
                                wasSaved = true;
                                histDataMappingsWithDate.Add(mapping);
                                lastMappingWithDate = mapping;
                                minDiff = ts.Ticks;
                            }
                        }
                    }
                }
            }
            
            // Resets the difference so values from the simple pass do not leak into the first
            // group; lastMappingWithDate still carries over but is only removed when minDiff is
            // not -1.
            minDiff = -1;
            // Same selection rule as the simple pass, keyed by GroupPropertyValID, with the
            // add-or-replace cases merged into one condition.
            foreach (BELLATORHistPropCompPropMapping mapping in collHistPropCompPropMapGroupedSorted)
            {
                // See whether this comes before the PET or not.
                TimeSpan ts = dtPET.Subtract(mapping.EffectivePlantTime);
                wasSaved = false;
                // Check whether this Group Comp Prop Value ID differs from the previous one.
                if (mapping.GroupPropertyValID != lastGrpCompPropID)
                {
                    // First mapping of a new group value: keep it only if it is not after dtPET.
                    if (ts.Ticks >= 0)
                    {
                        wasSaved = true;
                        minDiff = ts.Ticks;
                        histDataMappingsWithDate.Add(mapping);
                        lastMappingWithDate = mapping;
                    }
                    else
                        minDiff = -1;
                    lastGrpCompPropID = mapping.GroupPropertyValID;
                }
                else
                {
                    // Same Group Comp Prop Value ID as the previous mapping.
                    if (wasSaved == false)
                    {
                        // Check if the mapping record is not later than the plant time
                        if (ts.Ticks >= 0 && (minDiff == -1 || ts.Ticks < minDiff))
                        {
                            // A previous candidate for this group exists only when minDiff is not
                            // -1, so only then is it removed before adding the closer one.
                            if (minDiff != -1)
                                histDataMappingsWithDate.Remove(lastMappingWithDate);
                            wasSaved = true;
                            histDataMappingsWithDate.Add(mapping);
                            lastMappingWithDate = mapping;
                            minDiff = ts.Ticks;
                        }
                    }
                }
            }
            // Simple results come first, followed by grouped results, each in their sorted order.
            return histDataMappingsWithDate;
        }

        /// <summary>
        /// Clears the base cache and then every private index, leaving the lookup methods and
        /// GetMappingsWithPET with nothing to find until items are added again.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (_histPropCompMapHash != null)
                _histPropCompMapHash.Clear();
            if (_histPropCompMapforPropVals != null)
                _histPropCompMapforPropVals.Clear();
            if (_histPropCompMapforGrpPropVals != null)
                _histPropCompMapforGrpPropVals.Clear();
            if (_simpleMapping != null)
                _simpleMapping.Clear();
            if (_groupedMapping != null)
                _groupedMapping.Clear();
        }
        #endregion Functions.

        #region Event Handlers.

        /// <summary>
        /// The sender is the mapping just added; the indexes record its key values at that moment,
        /// so changing a key afterwards does not re-index it.
        /// </summary>
        private void BELLATORHistPropCompPropMappings_ItemAdded(object sender, EventArgs e)
        {
            // A sender that is not a mapping makes this null, and the next line then throws
            // NullReferenceException.
            BELLATORHistPropCompPropMapping objBELLATORHistPropCompPropMap = sender as BELLATORHistPropCompPropMapping;
            // Only the first mapping per SiteComponentPropID enters both dictionaries; an
            // empty-string ID is indexed here even though it is kept out of the simple list.
            if (objBELLATORHistPropCompPropMap.SiteComponentPropID != null && _histPropCompMapHash.ContainsKey(objBELLATORHistPropCompPropMap.SiteComponentPropID) == false)
            {
                _histPropCompMapHash.Add(objBELLATORHistPropCompPropMap.SiteComponentPropID, objBELLATORHistPropCompPropMap.HistPropID);
                _histPropCompMapforPropVals.Add(objBELLATORHistPropCompPropMap.SiteComponentPropID, objBELLATORHistPropCompPropMap);
            }
            // First mapping per GroupPropertyValID wins, matching the first-wins rule above.
            if (objBELLATORHistPropCompPropMap.GroupPropertyValID != null && _histPropCompMapforGrpPropVals.ContainsKey(objBELLATORHistPropCompPropMap.GroupPropertyValID) == false)
            {
                _histPropCompMapforGrpPropVals.Add(objBELLATORHistPropCompPropMap.GroupPropertyValID, objBELLATORHistPropCompPropMap);              
            }
            // Contains uses Equals, so the same mapping added twice is listed once; only non-empty
            // SiteComponentPropIDs qualify.
            if (!_simpleMapping.Contains(objBELLATORHistPropCompPropMap))
            {
                if (objBELLATORHistPropCompPropMap.SiteComponentPropID != null && objBELLATORHistPropCompPropMap.SiteComponentPropID != "")
                {
                    _simpleMapping.Add(objBELLATORHistPropCompPropMap);
                }
            }
            // Only non-empty GroupPropertyIDs qualify, so a mapping with both IDs set appears in
            // both lists.
            if (!_groupedMapping.Contains(objBELLATORHistPropCompPropMap))
            {
                if (objBELLATORHistPropCompPropMap.GroupPropertyID != null && objBELLATORHistPropCompPropMap.GroupPropertyID != "")
                {
                    _groupedMapping.Add(objBELLATORHistPropCompPropMap);
                }
            }
        }

        /// <summary>
        /// Here the sender is the collection itself, and its DeletedItems supplies the removed
        /// mappings.
        /// </summary>
        private void BELLATORHistPropCompPropMappings_ItemDeleted(object sender, EventArgs e)
        {
            // A sender that is not this collection type makes this null and the loop throws
            // NullReferenceException.
            BELLATORHistPropCompPropMappings objBELLATORHistPropCompPropMaps = sender as BELLATORHistPropCompPropMappings;

            // Go through the items that were deleted and remove the mapping from the hash.
            foreach (BELLATORHistPropCompPropMapping objBELLATORHistPropCompPropMap in objBELLATORHistPropCompPropMaps.DeletedItems)
            {
                // Deleted items are also removed from the simple and grouped lists.
                _simpleMapping.Remove(objBELLATORHistPropCompPropMap);
                _groupedMapping.Remove(objBELLATORHistPropCompPropMap);
                // The entry is removed only when it points at this exact mapping object, so
                // deleting a later duplicate that was never indexed leaves the first one's entry
                // intact; no other mapping with the same key is promoted into the freed slot.
                if (objBELLATORHistPropCompPropMap.SiteComponentPropID != null && _histPropCompMapforPropVals.ContainsKey(objBELLATORHistPropCompPropMap.SiteComponentPropID) == true
                    && object.ReferenceEquals(_histPropCompMapforPropVals[objBELLATORHistPropCompPropMap.SiteComponentPropID], objBELLATORHistPropCompPropMap))
                {
                    _histPropCompMapHash.Remove(objBELLATORHistPropCompPropMap.SiteComponentPropID);
                    _histPropCompMapforPropVals.Remove(objBELLATORHistPropCompPropMap.SiteComponentPropID);
                }
                // Same reference check for the group-value dictionary.
                if (objBELLATORHistPropCompPropMap.GroupPropertyValID != null && _histPropCompMapforGrpPropVals.ContainsKey(objBELLATORHistPropCompPropMap.GroupPropertyValID) == true
                    && object.ReferenceEquals(_histPropCompMapforGrpPropVals[objBELLATORHistPropCompPropMap.GroupPropertyValID], objBELLATORHistPropCompPropMap))
                {
                    _histPropCompMapforGrpPropVals.Remove(objBELLATORHistPropCompPropMap.GroupPropertyValID);
                }
            }
        }
        #endregion Event Handlers.
    }
}
