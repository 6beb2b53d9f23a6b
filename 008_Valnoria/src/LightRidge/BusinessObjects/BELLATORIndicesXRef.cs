/*
 * Maps one row of the IndicesXRef table onto an object that links an index ID to a site component
 * ID, with a name, description, master component type and usage value. A new instance gets a GUID
 * string as its ID. CopyRecord then fills the properties from a data record, and SetData writes
 * them back into named command parameters. The attributes on each property tie it to a column
 * name, and UserID and TimeID carry the UID and TID columns.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("IndicesXRef")]
    public class BELLATORIndicesXRef : BaseObject
    {
        private string _id;
        private string _indexID;
        private string _sitecomponentID;
        private string _description;
        private string _name;
        private string _masterComponentType;
        private string _usageValue;

        /// <summary>
        /// UserID and TimeID start as empty strings rather than null, so they read as "" until a
        /// record or a caller sets them.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";

        /// <summary>
        /// generates the uniquuee ID using the system guid functionality.
        /// </summary>
        public BELLATORIndicesXRef()
        {
            // The GUID is only a default: CopyRecord replaces it when the record's ID column is
            // not null.
            ID = System.Guid.NewGuid().ToString();
        }


        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false,0,Valnoria.Globals.Enums.DisplayTypes.ptString,Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string ID
        {
            get {
                return _id;
            }
            set {
                _id=value;
            }
        }
 
        [SymDataField("Name", "Name", "SID_PLANTITEM", true,0,Valnoria.Globals.Enums.DisplayTypes.ptString,Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string Name
        {
            get {
                return _name;
            }
            set {
                _name=value;
            }
        }

        [SymDataField("IndexID", "IndexID", "IndexID", false, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string IndexID
        {
            get
            {
                return _indexID;
            }
            set
            {
                _indexID = value;
            }
        }

        [SymDataField("SiteComponentID", "SiteComponentID", "SiteComponentID", false, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string SiteComponentID
        {
            get
            {
                return _sitecomponentID;
            }
            set
            {
                _sitecomponentID = value;
            }
        }
        [SymDataField("MasterComponentType", "MasterComponentType", "MasterComponentType", true, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string MasterComponentType
        {
            get
            {
                return _masterComponentType;
            }
            set
            {
                _masterComponentType = value;
            }
        }
        /// <summary>
        /// Holds the value of Description
        /// </summary>
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true,1,Valnoria.Globals.Enums.DisplayTypes.ptString,Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string Description
        {
            get {
                return _description;
            }
            set {
                _description=value;
                // Of this class's setters, only this one calls SetDirtyFlag. Assigning
                // Description, including through CopyRecord, is therefore the one change here that
                // is reported by field name.
                SetDirtyFlag("Description");
            }
        }

        [SymDataField("UsageValue", "UsageValue", "UsageValue", true, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string UsageValue
        {
            get
            {
                return _usageValue;
            }
            set
            {
                _usageValue = value;
            }
        }

        /// <summary>
        /// Contains User ID
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false,0,Valnoria.Globals.Enums.DisplayTypes.ptString,Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        [SymUserField("UID")]
        public string UserID
        {
            get {
                return _userID;
            }
            set {
                _userID=value;
            }
        }

        /// <summary>
        /// Contains Time ID
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false,0,Valnoria.Globals.Enums.DisplayTypes.ptString,Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get {
                return _timeID;
            }
            set {
                _timeID=value;
            }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // Each column is read by name and copied only when it is not DBNull, so a null column
            // leaves the property at its prior value, such as the constructor's GUID for ID. The
            // direct (string) casts require each of these nine columns to hold text when not null.
            if(drec["ID"]!=System.DBNull.Value)
                ID = (string)drec["ID"];
            if(drec["Name"]!=System.DBNull.Value)
                Name = (string)drec["Name"];
            if (drec["IndexID"] != System.DBNull.Value)
                IndexID = (string)drec["IndexID"];
            if (drec["SiteComponentID"] != System.DBNull.Value)
                SiteComponentID = (string)drec["SiteComponentID"];
            if (drec["MasterComponentType"] != System.DBNull.Value)
                MasterComponentType = (string)drec["MasterComponentType"];
            if(drec["Description"]!=System.DBNull.Value)
                Description = (string)drec["Description"];
             if (drec["UsageValue"] != System.DBNull.Value)
                UsageValue = (string)drec["UsageValue"];
            if(drec["UID"]!=System.DBNull.Value)
                UserID = (string)drec["UID"];
            if(drec["TID"]!=System.DBNull.Value)
                TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
 
            foreach(IDataParameter p in IParams)
            {
                // Every '@' is stripped before matching, so parameters named "@IndexID" and
                // "IndexID" both map to IndexID. Matching is case-sensitive, and names with no
                // case, UID among them, keep whatever value they already had.
                switch(p.ParameterName.Replace("@",""))
                {
                    case "ID": p.Value = ID; break;

                    case "Name": p.Value = Name; break;
                    case "IndexID": p.Value = IndexID; break;
                    case "SiteComponentID": p.Value = SiteComponentID; break;
                    case "MasterComponentType": p.Value = MasterComponentType; break;
                    case "Description": p.Value = Description; break;
                    case "UsageValue": p.Value = UsageValue; break;
                    // TID is stamped with the current local time rather than taken from TimeID. It
                    // is formatted as month-day-year then 24-hour time, so a stamp taken at
                    // 2:05:09 PM ends in "14:05:09".
                    case "TID":
                        DateTime tmm = System.DateTime.Now;
                       string strd = tmm.ToString("MM-dd-yyyy HH:mm:ss");

                        p.Value = strd; 
                        break;
                     }
                // This runs for every parameter after the switch: a null property value, such as
                // an unset SiteComponentID, becomes DBNull.Value so the parameter carries a
                // database NULL.
                if(p.Value==null) p.Value=DBNull.Value;
            }
        }
    }
}
