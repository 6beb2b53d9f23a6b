/*
 * Maps one FormulaPriority row, a priority string for a user and time, to an object and back.
 * CopyRecord fills all four properties from a data record. SetData fills the ID, Priority and TID
 * parameters matched by name, with TID set to the current time instead of the stored TimeID.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("FormulaPriority")]
    public class BELLATORFormulaPriority : BaseObject
    {
        string _id;
        string _priority;
        /// <summary>
        /// UserID and TimeID start as empty strings, not null, so until a row sets them they read
        /// as empty.
        /// </summary>
        string _userID = "";
        string _timeID = "";

        #region ' Con(De)structors '
        public BELLATORFormulaPriority()
        {
            // A new GUID key is assigned on construction and replaced by CopyRecord when the row
            // has an ID.
            ID = Guid.NewGuid().ToString();
        }
        #endregion

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "Priority ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString, 0.2)]
        public string ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID"); }
        }


        [SymDataField("Priority", "Priority", "SID_PRIORITY", true, (Int16)1, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString, 0.2)]
        public string Priority
        {
            get { return _priority; }
            set { _priority = value; SetDirtyFlag("Priority"); }
        }

        /// <summary>
        /// Neither the UserID nor the TimeID setter marks the record dirty.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["Priority"] != DBNull.Value) Priority = (string)drec["Priority"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
        }

        #region ' IBaseObject Members '

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string paramname = param.ParameterName.Replace("@", "");
                switch (paramname)
                {
                    case "ID":
                        param.Value = ID; break;

                    case "Priority":
                        param.Value = Priority; break;

                    // The stamp is the current local time as month-day-year with a 24-hour clock,
                    // so 2:05:09 PM ends in 14:05:09; a UID parameter matches no case and keeps
                    // its value, or becomes DBNull if that value is null.
                    case "TID":
                        DateTime time = DateTime.Now;
                        string timeStr = time.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = timeStr; break;

                }
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
        #endregion
    }
}
