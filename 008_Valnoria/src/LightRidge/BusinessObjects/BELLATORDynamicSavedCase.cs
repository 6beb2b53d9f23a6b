/*
 * Represents one saved case as a row of the DynamicSavedCases table, mapped through the Sym
 * attributes on the class and its properties. A new instance gets a fresh GUID key. The Name and
 * Description setters pass any earlier non-empty value to MarkForUpdation with the current tick
 * count, then mark the field dirty. CopyRecord loads a data record through those setters, and
 * SetData writes the values back into named command parameters.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;


namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTableAttribute("DynamicSavedCases")]
    public class BELLATORDynamicSavedCase : BaseObject
    {
        private string _ID;
        private string _name;
        private string _desc;
        private string _userID = "";
        private string _timeID = "";
        public BELLATORDynamicSavedCase():base()
        {
            // The key is a GUID in its default hyphenated 36-character form; CopyRecord replaces
            // it when a stored row supplies a non-null ID.
            ID = System.Guid.NewGuid().ToString();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false)]
        public string ID
        {
            get { return _ID; }
            set { _ID = value; SetDirtyFlag("ID"); }
        }
        [SymDataField("Name", "Name", "SID_NAME")]
        public string Name
        {
            get { return _name; }
            set 
            {
                // The old value is passed to MarkForUpdation only when it is non-null and
                // non-empty, so the first assignment records nothing, while a change from "A" to
                // "B" records "A". Unlike the component setters, this runs even when the new value
                // equals the old one.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value; SetDirtyFlag("Name"); 
            }
        }
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, Valnoria.Globals.Enums.DisplayTypes.Textbox, Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        public string Description
        {
            get { return _desc; }
            set 
            {
                if (_desc != null && _desc != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _desc);
                }
                _desc = value;
                SetDirtyFlag("Description"); 
            }
        }
        /// <summary>
        /// UserID and TimeID assign their backing fields directly, with no SetDirtyFlag or
        /// MarkForUpdation call, unlike Name and Description.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false)]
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
        [SymDataField("TID", "TimeID", "Time ID", false)]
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
        /// Reads each column only when it is not DBNull, so a null column keeps the current value,
        /// such as the constructor's GUID or the empty UserID. Values go through the property
        /// setters, so loading into an object that already has a Name or Description records the
        /// old value. The (string) casts throw if a column holds another type.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if(drec["ID"]!=System.DBNull.Value)
                ID = (string)drec["ID"];
            if(drec["Name"]!=System.DBNull.Value)
                Name=(string)drec["Name"];
            if (drec["Description"] != System.DBNull.Value)
                Description = (string)drec["Description"];
            if(drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (System.Data.IDataParameter param in IParams)
            {
                // Removes every "@", so a parameter named "@Name" matches the "Name" case below.
                string fieldName = param.ParameterName.Replace("@", "");
                switch (fieldName)
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "Name":
                        param.Value = Name;
                        break;
                    case "Description":
                        param.Value = Description;
                        break;
                
                }
                // Any parameter left null, whether matched above or not, is sent as DBNull.Value.
                // Unmatched parameters such as UID and TID keep any non-null value they already
                // had.
                if (param.Value == null)
                    param.Value = System.DBNull.Value;
            }
        }



    }
}
