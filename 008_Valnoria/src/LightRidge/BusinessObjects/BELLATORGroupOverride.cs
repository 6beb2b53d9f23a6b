/*
 * Maps one row of the GroupOverrides table to an object and back, and keeps a collection of these
 * objects indexed by qualifier value ID. Rows come in through CopyRecord, which pushes each
 * non-null column through the property setters. Rows go out through SetData, which fills named
 * command parameters from the properties. Most setters pass the previous value to MarkForUpdation
 * before replacing it and then call SetDirtyFlag with the column name, so the order of assignments
 * decides which old values are passed on. The collection builds its lookup from its ItemAdded
 * event and empties it in ClearCache.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Summary description for BELLATORGroupOverride.
    /// </summary>
    [SymDataTable("GroupOverrides")]
    public class BELLATORGroupOverride : BaseObject
    {
        private string _currentValue;

        /// <summary>
        /// A new instance starts with a fresh GUID string as its key. Because the GUID is assigned
        /// through the ID setter, SetDirtyFlag("ID") already runs during construction. CopyRecord
        /// replaces the GUID only when the ID column is not DBNull.
        /// </summary>
        public BELLATORGroupOverride()
        {
            ID = System.Guid.NewGuid().ToString();
        }

        private string _ID;

        /// <summary>
        /// Gets or Sets the ID
        /// </summary>
        [
        SymKeyField("ID")]
        [
        SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Display, DisplayEditTypes.Display, .2)]
        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                SetDirtyFlag("ID");
            }
        }

        /// <summary>
        /// Starting at null means the first assignment to ModeID never reaches MarkForUpdation.
        /// </summary>
        private string _modeID = null;

        /// <summary>
        /// Get or Sets mode calc 
        /// </summary>
        [
        SymForeignKeyField("ModeID", typeof(BELLATORModes), "ModeName", "ModeId", "ModeName", true)]
        [
            SymDataField("ModeID", "ModeID", "SID_MODENAME", true, 0, DisplayTypes.List, DisplayEditTypes.Display, .2)]
        public string ModeID
        {
            get { return _modeID; }
            set
            {
                // The old value goes to MarkForUpdation only when it is neither null nor empty,
                // together with the current tick count. For example, setting ModeID to "A" and
                // then to "B" makes one call, carrying "A". The first assignment, or any
                // assignment that follows setting "", makes none.
                if (_modeID != null && _modeID != "")
                {
                    MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                }

                _modeID = value;
                SetDirtyFlag("ModeID");
            }
        }

        private string _siteComponentID;

        /// <summary>
        /// Gets or Sets the SiteComponentID.
        /// </summary>
        [SymForeignKeyField("SiteComponentID", typeof(BELLATORSiteComponents), "Name", "SiteComponentID", "Name", true)]
        [SymDataField("SiteComponentID", "SiteComponentID", "SID_SITECOMPONENT", true, 1, DisplayTypes.List, DisplayEditTypes.Display, .2)]
        public string SiteComponentID
        {
            get { return _siteComponentID; }
            set
            {
                if (_siteComponentID != null && _siteComponentID != "")
                {
                    MarkForUpdation("SiteComponentID", "SiteComponentID", DateTime.Now.Ticks, _siteComponentID);
                }

                _siteComponentID = value;
                SetDirtyFlag("SiteComponentID");
            }
        }

        private string _siteComponentPropertyID;

        /// <summary>
        /// Gets or Sets the SiteComponentPropertyID
        /// </summary>
        [
        SymDataField("SiteComponentPropertyID", "SiteComponentPropertyID", "SID_ATTRIBUTE", true, 2, DisplayTypes.List, DisplayEditTypes.Display, .2)]
        [
        SymForeignKeyField("ID", typeof(BELLATORSiteComponentProperties), "Name", "ID", "Name", true)]
        public string SiteComponentPropertyID
        {
            get { return _siteComponentPropertyID; }
            set
            {
                // Unlike the setters around it, this one never calls MarkForUpdation; only the
                // dirty flag is set, so an earlier value is not passed anywhere.
                _siteComponentPropertyID = value;
                SetDirtyFlag("SiteComponentPropertyID");
            }
        }

        private string _groupPropertyID;


        /// <summary>
        /// Gets or Sets the GroupPropertyID
        /// </summary>
        [
        SymForeignKeyField("GroupPropertyID", typeof(BELLATORSiteComponentGroupProperties), "AttributeName", "GroupPropertyID", "AttributeName", true)]
        [SymDataField("GroupPropertyID", "GroupPropertyID", "SID_GROUPPROPERTY", true, 3, DisplayTypes.List, DisplayEditTypes.Display, .2)]
        public string GroupPropertyID
        {
            get { return _groupPropertyID; }
            set
            {
                if (_groupPropertyID != null && _groupPropertyID != "")
                {
                    MarkForUpdation("GroupPropertyID", "GroupPropertyID", DateTime.Now.Ticks, _groupPropertyID);
                }

                _groupPropertyID = value;
                SetDirtyFlag("GroupPropertyID");
            }
        }

        private string _qualifierID;

        /// <summary>
        /// Gets or Sets the QualifierID
        /// </summary>
        [SymForeignKeyField("QualifierID", typeof(BELLATORQualifiers), "Name", "QualifierID", "Name", true)]
        [SymDataField("QualifierID", "QualifierID", "SID_QUALIFIER", true, 4, DisplayTypes.List, DisplayEditTypes.Display, .2)]
        public string QualifierID
        {
            get { return _qualifierID; }
            set
            {
                if (_qualifierID != null && _qualifierID != "")
                {
                    MarkForUpdation("QualifierID", "QualifierID", DateTime.Now.Ticks, _qualifierID);
                }

                _qualifierID = value;
                SetDirtyFlag("QualifierID");
            }
        }

        /// <summary>
        /// This value is the key the collection's qualifierIDHash is built on. It is read only when
        /// the item is added, so changing it later leaves the index under the old key.
        /// </summary>
        private string _groupPropertyQualifierValueID;

        /// <summary>
        /// Gets or Sets the GroupPropertyQualifierValue
        /// </summary>
        [SymDataField("SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID", "GroupProperty Qualifier Value", false, 2, DisplayTypes.List, DisplayEditTypes.Display, .2)]
        public string SiteGroupPropertyQualifierValueID
        {
            get { return _groupPropertyQualifierValueID; }
            set
            {
                // Like SiteComponentPropertyID, this setter records only the dirty flag and skips
                // MarkForUpdation.
                _groupPropertyQualifierValueID = value;
                SetDirtyFlag("SiteGroupPropertyQualifierValueID");
            }
        }

        private string _uom;
        /// <summary>
        /// Gets or Sets the UOM
        /// </summary>
        [SymDataField("UOM", "UOM", "SID_UOMNAME", true, 5, DisplayTypes.List, DisplayEditTypes.Display, .4)]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        public string UOM
        {
            get { return _uom; }
            set
            {
                if (_uom != null && _uom != "")
                {
                    MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
                }

                _uom = value;
                SetDirtyFlag("UOM");
            }
        }

        private string _preOverrideValue;

        /// <summary>
        /// Gets or Sets the PreOverrideValue
        /// </summary>
        [SymDataField("PreOverrideValue", "PreOverrideValue", "SID_PREOVERRIDEVALUE", true, 4, DisplayTypes.Display, DisplayEditTypes.Display, .2)]
        public string PreOverrideValue
        {
            get { return _preOverrideValue; }
            set
            {
                // An empty string counts the same as null here: replacing "" passes nothing to
                // MarkForUpdation, but replacing "10" passes "10".
                if (_preOverrideValue != null && _preOverrideValue != "")
                {
                    MarkForUpdation("PreOverrideValue", "PreOverrideValue", DateTime.Now.Ticks, _preOverrideValue);
                }

                _preOverrideValue = value;
                SetDirtyFlag("PreOverrideValue");
            }
        }

        private string _postOverrideValue;

        /// <summary>
        /// Gets or Sets the PostOverrideValue
        /// </summary>
        [SymDataField("PostOverrideValue", "PostOverrideValue", "SID_POSTOVERRIDEVALUE", true, 5, DisplayTypes.Display, DisplayEditTypes.List, .2)]
        public string PostOverrideValue
        {
            get { return _postOverrideValue; }
            set
            {
                if (_postOverrideValue != null && _postOverrideValue != "")
                {
                    MarkForUpdation("PostOverrideValue", "PostOverrideValue", DateTime.Now.Ticks, _postOverrideValue);
                }

                _postOverrideValue = value;
                SetDirtyFlag("PostOverrideValue");
            }
        }

        private string _dataConfidenceLevelID;

        /// <summary>
        /// Gets or Sets the ConfidenceLevel
        /// </summary>
        [SymForeignKeyField("ConfidenceLevel", typeof(BELLATORDataConfidenceLevels), "ConfidenceLevel", "ID", "ConfidenceLevel", true)]
        [SymDataField("DataConfidenceLevelID", "DataConfidenceLevelID", "SID_DATACONFIDENCELEVEL", true, 7, DisplayTypes.List, DisplayEditTypes.List, .2)]
        public string DataConfidenceLevelID
        {
            get { return _dataConfidenceLevelID; }
            set
            {
                if (_dataConfidenceLevelID != null && _dataConfidenceLevelID != "")
                {
                    MarkForUpdation("DataConfidenceLevelID", "DataConfidenceLevelID", DateTime.Now.Ticks, _dataConfidenceLevelID);
                }

                _dataConfidenceLevelID = value;
                SetDirtyFlag("DataConfidenceLevelID");
            }
        }

        /// <summary>
        /// The user ID starts as an empty string rather than null, and its setter sets no dirty
        /// flag. SetData has no case for the UID parameter, so this value is only filled from
        /// CopyRecord or by direct assignment.
        /// </summary>
        private string _userID = "";

        /// <summary>
        /// Gets or Sets the UserID
        /// </summary>
        [
        SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Display, DisplayEditTypes.Display)]
        [
        SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        /// <summary>
        /// CopyRecord fills this from the TID column, but SetData never reads it and writes the
        /// current clock time to the TID parameter instead.
        /// </summary>
        private string _timeID = "";

        /// <summary>
        /// Gets or Sets the TimeID
        /// </summary>
        [
        SymTimeField("TID")]
        [
        SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Display, DisplayEditTypes.Display)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        /// <summary>
        /// Each column is copied only when it is not DBNull, so a null column keeps the current
        /// value; for ID, that is the GUID from the constructor. The (string) cast throws
        /// InvalidCastException for a column of another type. Because the values go through the
        /// setters, loading into an object that already holds values passes those old values to
        /// MarkForUpdation.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (!(drec["ID"] == System.DBNull.Value)) ID = (string)drec["ID"];
            if (drec["ModeID"] != System.DBNull.Value) ModeID = (string)drec["ModeID"];
            if (!(drec["SiteComponentID"] == System.DBNull.Value)) SiteComponentID = (string)drec["SiteComponentID"];
            if (drec["SiteComponentPropertyID"] != System.DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
            if (drec["GroupPropertyID"] != System.DBNull.Value) GroupPropertyID = (string)drec["GroupPropertyID"];
            if (drec["QualifierID"] != System.DBNull.Value) QualifierID = (string)drec["QualifierID"];
            if (drec["SiteGroupPropertyQualifierValueID"] != System.DBNull.Value) SiteGroupPropertyQualifierValueID = (string)drec["SiteGroupPropertyQualifierValueID"];
            if (drec["DataConfidenceLevelID"] != System.DBNull.Value) DataConfidenceLevelID = (string)drec["DataConfidenceLevelID"];
            if (drec["PreOverrideValue"] != System.DBNull.Value) PreOverrideValue = (string)drec["PreOverrideValue"];
            if (drec["PostOverrideValue"] != System.DBNull.Value) PostOverrideValue = (string)drec["PostOverrideValue"];
            // UID and TID have plain setters, so loading them sets no dirty flag.
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];
            if (drec["UOM"] != System.DBNull.Value) UOM = (string)drec["UOM"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            string strName;

            foreach (IDataParameter param in IParams)
            {
                // Replace removes every "@" in the name, for example "@QualifierID" becomes
                // "QualifierID". Matching against the cases is exact and case-sensitive.
                strName = param.ParameterName.Replace("@", "");
                switch (strName)
                {
                    case "ID": param.Value = this.ID; break;
                    case "ModeID": param.Value = this.ModeID; break;
                    case "SiteComponentID": param.Value = this.SiteComponentID; break;
                    case "SiteComponentPropertyID": param.Value = this.SiteComponentPropertyID; break;
                    case "GroupPropertyID": param.Value = this.GroupPropertyID; break;
                    case "QualifierID": param.Value = this.QualifierID; break;
                    case "SiteGroupPropertyQualifierValueID": param.Value = this.SiteGroupPropertyQualifierValueID; break;
                    case "PreOverrideValue": param.Value = this.PreOverrideValue; break;
                    case "PostOverrideValue": param.Value = this.PostOverrideValue; break;
                    case "DataConfidenceLevelID": param.Value = this.DataConfidenceLevelID; break;
                    case "UOM": param.Value = this.UOM; break;
                    // The stored value is the current local time as text, month-day-year with a
                    // 24-hour clock, not the TimeID property.
                    case "TID":
                        DateTime d = System.DateTime.Now;
                        string s = d.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = s;
                        break;
                    // Parameters with no case, such as UID, keep whatever Value they already had.
                    default:
                        break;
                }

                // A null property is sent as DBNull.Value. This check runs for every parameter, so
                // an unmatched parameter whose value was null is converted as well.
                if (param.Value == null) param.Value = System.DBNull.Value;
            }


        }
    }

    public class BELLATORGroupOverrides : Valnoria.BusinessObjects.CustomCollection
    {
        /// <summary>
        /// Maps SiteGroupPropertyQualifierValueID to the first item added with that key. It is
        /// filled only by the ItemAdded handler and emptied by ClearCache.
        /// </summary>
        private Dictionary<string, BELLATORGroupOverride> qualifierIDHash = new Dictionary<string, BELLATORGroupOverride>();

        public BELLATORGroupOverrides()
        {
            ItemType = typeof(BELLATORGroupOverride);
            // Without this subscription the lookup would stay empty and GetOverrideObjectByValueID
            // would always return null.
            ItemAdded += new EventHandler(BELLATORGroupOverrides_ItemAdded);
        }

        public BELLATORGroupOverride this[int index]
        {
            // The cast throws InvalidCastException if the stored item is not a
            // BELLATORGroupOverride.
            get { return (BELLATORGroupOverride)base[index]; }
            set { base[index] = value; }
        }

        public BELLATORGroupOverrides GetChanges()
        {
            // The cast requires the base result to be a BELLATORGroupOverrides; any other type
            // makes it throw.
            return (BELLATORGroupOverrides)base.GetChanges();
        }

        public BELLATORGroupOverride GetOverrideObjectByValueID(string qualifierValueID)
        {
            BELLATORGroupOverride obj = null;
            try
            {
                // A null key is caught here before it reaches the dictionary. An unknown key,
                // including one that is blank or whitespace (these are never indexed), leaves obj
                // as null.
                if ((qualifierValueID != null) && (qualifierIDHash.ContainsKey(qualifierValueID)))
                {
                    obj = qualifierIDHash[qualifierValueID];
                }
            }
            catch (Exception)
            {
            }
            // Any exception in the lookup is swallowed, so the caller sees null for every failure
            // as well as for a miss.
            return obj;
        }

        public override void ClearCache()
        {
            base.ClearCache();
            // The base cache is cleared first, then the key index, so lookups return null until
            // items are indexed again.
            if (qualifierIDHash != null) qualifierIDHash.Clear();
        }

        /// <summary>
        /// Items added with a null or whitespace-only qualifier value ID are not indexed. The
        /// sender is assumed to be an BELLATORGroupOverride, since a null result from the cast would
        /// fail on the first check.
        /// </summary>
        private void BELLATORGroupOverrides_ItemAdded(object sender, EventArgs e)
        {
            BELLATORGroupOverride groupProperty = sender as BELLATORGroupOverride;
            // When two items share a key, the first one added stays indexed and the later ones are
            // ignored. Keys are compared exactly, so "abc" and "ABC" are separate keys. The trim
            // applies only to the blank check, so a key with surrounding spaces is stored
            // untrimmed.
            if (groupProperty.SiteGroupPropertyQualifierValueID != null && groupProperty.SiteGroupPropertyQualifierValueID.Trim() != "" && !qualifierIDHash.ContainsKey(groupProperty.SiteGroupPropertyQualifierValueID))
            {
                qualifierIDHash.Add(groupProperty.SiteGroupPropertyQualifierValueID, groupProperty);
            }
        }
    }
}
