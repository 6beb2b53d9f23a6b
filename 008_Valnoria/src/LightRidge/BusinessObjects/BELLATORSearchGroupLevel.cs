/*
 * Represents one row of a search-group-level table as an object mapped by attributes: a key, name,
 * description, type, publish flag, user and time stamps, plus a collection of level links. The
 * constructor gives each new instance a fresh GUID key and an empty link collection. CopyRecord
 * fills the object from a data record through its property setters, and SetData pushes values back
 * into command parameters matched by name. The Name and Description setters record the previous
 * non-empty value through MarkForUpdation before overwriting it.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using System.Windows.Forms;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchGroupLevels")]
    public class BELLATORSearchGroupLevel : BaseObject
    {
        private string  _id;
        private string  _name;
        private string  _description;
        private string  _type;
        private bool  _isPublished;


        /// <summary>
        /// Created in the constructor, so LevelLinks is not null on a new instance; the LevelLinks
        /// setter can still replace it with any value, including null.
        /// </summary>
        private BELLATORSearchGroupLevelLinks _levelLink = null;
      
        /// <summary>
        /// Both start as empty strings, not null, and their setters neither mark the object dirty
        /// nor record the old value.
        /// </summary>
        string _userID = "";
        string _timeID = "";
      
       
        public BELLATORSearchGroupLevel ()
        {
            // Going through the property runs SetDirtyFlag("ID") already at construction;
            // CopyRecord later overwrites this GUID when a stored row with a non-null ID is
            // loaded.
            LevelID =Guid.NewGuid ().ToString ();
            _levelLink = new BELLATORSearchGroupLevelLinks ();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "LevelID", "LevelID")]
        public string LevelID
        {
            get { return _id; }
            set { _id = value;
            SetDirtyFlag("ID");
            }
        }

        [SymDataField("Name", "Name", "SID_LEVELNAME", DisplayTypes.Strings, DisplayEditTypes.Edited)]
        public string Name
        {
            get {
                return _name; }
            set {
                // Only a previous non-null, non-empty name is recorded, with the current tick
                // count, so the first assignment on a new object logs nothing; this must run
                // before the field changes because it passes the old value.
                if (_name != null && _name != "")
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                _name = value;
                SetDirtyFlag("Name");
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", DisplayTypes.Strings, DisplayEditTypes.Edited, 3)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != null && _description!="")
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                _description = value;
                SetDirtyFlag("Description");
            }
        }

        [SymChildData("LevelID", typeof(BELLATORSearchGroupLevelLinks), "ChildID", "ChildID")]
        public BELLATORSearchGroupLevelLinks LevelLinks
        {
            get { return _levelLink; }
            set { _levelLink = value; }

        }

        [SymDataField("Type", "Type", "Type")]
        public string Type
        {
            get { return _type; }
            // Unlike the other data fields, assigning Type calls no SetDirtyFlag.
            set { _type = value; } 
        }

        [SymDataField("IsPublished", "IsPublished", "IsPublished", DisplayTypes.BoolValue)]
        public bool IsPublished
        {
            get { return _isPublished; }
            set 
            { 
                _isPublished = value;
                SetDirtyFlag("IsPublished");
            }
        }


        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID")]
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


        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID")]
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
        public override void CopyRecord (IDataRecord drec)
        {
            // Each column is copied only when it is not DBNull, so a null column leaves the field
            // as it was; for example, the constructor's GUID stays if ID is null. Assigning
            // through the setters also sets dirty flags and, for Name and Description on an object
            // that already holds values, records the old ones. The casts throw
            // InvalidCastException if a column holds another type.
            if (drec["ID"] != System.DBNull.Value) LevelID =(string) drec["ID"];
            if (drec["Name"] != System.DBNull.Value) Name = (string)drec["Name"];
            if (drec["Description"] != System.DBNull.Value)Description = (string) drec["Description"];
            if (drec["Type"] != System.DBNull.Value)Type =(string)drec["Type"];
            if (drec["IsPublished"] != System.DBNull.Value) IsPublished = (bool)drec["IsPublished"];    
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData (IDataParameterCollection IParams)
        {
            String key;
            
            foreach (IDataParameter p  in IParams)
            {
                // Every '@' is removed, so "@IsPublished" becomes "IsPublished" and receives the
                // bool; parameters with no matching case, including UID, keep whatever value they
                // already had.
                key = p.ParameterName.Replace ("@", "");
                switch (key)
                {
                    case "ID":
                        p.Value = LevelID;
                        break;
                    case "Name":
                        p.Value = Name;
                        break;
                    case "Description":
                        p.Value = Description;
                        break;
                    case "Type":
                        p.Value = Type;
                        break;
                    case "IsPublished":
                        p.Value = IsPublished;
                        break;

                    case "TID":
                        // TID is filled with the current local time as month-day-year and 24-hour
                        // time text, not with the TimeID property.
                        string strDate = DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss");
                        p.Value = strDate;
                        break;
                        
                }
                // A null property value, such as an unset Description, is sent as DBNull.
                if (p.Value == null) p.Value = System.DBNull.Value;
            }
        }
    }
}
