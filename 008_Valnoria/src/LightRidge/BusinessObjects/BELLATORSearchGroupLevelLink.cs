/*
 * Represents one link row between a parent and a child entry with a display level, plus user and
 * time stamps, mapped by attributes to a link table. Each new instance gets a fresh GUID as its ID
 * in the constructor. CopyRecord loads values through the setters, which mark fields dirty, and
 * SetData copies them into command parameters by name. BELLATORSearchGroupLevelLinks indexes these
 * objects by ParentID and ChildID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchGroupLevelLink")]
    public class BELLATORSearchGroupLevelLink : BaseObject
    {
        private string  _id;
        private string  _parentId;
        private string  _childId;
        private string  _displayLevel;


        /// <summary>
        /// Both start as empty strings, and neither setter calls SetDirtyFlag.
        /// </summary>
        string _userID = "";
        string _timeID = "";
        
        #region Constructor
        public BELLATORSearchGroupLevelLink()
        {
            ID = Guid.NewGuid().ToString();
        }
        #endregion
        
        #region Properties

        [SymKeyField("ID")]
        [SymDataField("ID", "LinkID", "LinkID")]
        public string ID
        {
            get { return _id; }
            set { _id = value;
            SetDirtyFlag("ID");
            }
        }

        [SymDataField("ParentID", "ParentID", "ParentID")]
        public string ParentID
        {
            get { return _parentId; }
            set
            {
                // The collection's lookup key is built from ParentID and ChildID when its
                // item-added handler runs, so changing either value afterwards is not reflected by
                // GetLevelLink.
                _parentId = value;
                SetDirtyFlag("ParentID");
            }
        }

        [SymDataField("ChildID", "ChildId", " ChildId", DisplayTypes.Strings, DisplayEditTypes.Edited)]
        public string ChildID
        {
            get { return _childId; }
            set
            {
                _childId = value;
                SetDirtyFlag("ChildID");
            }
        }

        [SymDataField("DisplayLevel","DisplayLevel","DisplayLevel")]
        public string DisplayLevel
        {
            get { return _displayLevel; }
            set 
            {
                _displayLevel = value;
                SetDirtyFlag("DisplayLevel");
            }
        }

        /// <summary>
        /// Shown as a dropdown of user names resolved through BELLATORLogins by UserID.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User", DisplayTypes.Dropdown, DisplayEditTypes.Edited)]
        [SymForeignKeyField("UID", typeof(BELLATORLogins), "UserName", "UserID")]
        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                // Because _userID starts as "", the first assignment records nothing, including
                // one made by CopyRecord on a new object; later assignments record the previous
                // user ID with the current tick count before it is replaced.
                if (_userID != null && _userID != "")
                    MarkForUpdation("UID", "UserID", DateTime.Now.Ticks, _userID);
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
        #endregion

        #region Overrided_Methods
        public override void CopyRecord(IDataRecord drec)
        {
            // Only columns that are not DBNull are copied; casting a column of another type throws
            // InvalidCastException.
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["ParentID"] != System.DBNull.Value) ParentID = (string)drec["ParentID"];
            if (drec["ChildID"] != System.DBNull.Value) ChildID = (string)drec["ChildID"];
            if (drec["DisplayLevel"] != System.DBNull.Value) DisplayLevel = (string)drec["DisplayLevel"];
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            String key;

            foreach (IDataParameter p in IParams)
            {
                // After '@' is removed, names without a case here, including UID, keep the value
                // the parameter already had.
                key = p.ParameterName.Replace("@", "");
                switch (key)
                {
                    case "ID":
                        p.Value = ID;
                        break;
                    case "ParentID":
                        p.Value = ParentID;
                        break;
                    case "ChildID":
                        p.Value = ChildID;
                        break;
                    case "DisplayLevel":
                        p.Value = DisplayLevel;
                        break;

                    case "TID":
                        // TID always receives the current local time formatted as text,
                        // independent of the TimeID property.
                        string strDate = DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss");
                        p.Value = strDate;
                        break;

                }
                // Nulls, such as a link with no DisplayLevel, are sent as DBNull.
                if (p.Value == null) p.Value = System.DBNull.Value;
            }
        }
        #endregion
    }
}
