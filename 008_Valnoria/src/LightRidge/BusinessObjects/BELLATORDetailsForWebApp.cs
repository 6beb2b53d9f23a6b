/*
 * Holds one row of the DetailsForWebApp table: a per-user record of the current run's start and
 * end times plus a size and its units, all kept as strings. CopyRecord loads the properties from a
 * data record by column name, and SetData writes them back to parameters matched by name without
 * their '@'. The time, size and units setters log each replaced non-empty value through
 * MarkForUpdation and mark the field dirty, while the UserID setter does neither.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("DetailsForWebApp")]
    public class BELLATORDetailsForWebApp : BaseObject
    {
        string _userID;
        string _ID;
        string _currentRunStartTime;
        string _currentRunEndTime;
        string _uid;
        string _dwSize;
        string _dwUnits;

        #region ' Con(De)structors '
        public BELLATORDetailsForWebApp()
        {
            // A new object gets a GUID key at once; CopyRecord replaces it when the row has an ID.
            ID = Guid.NewGuid().ToString();
        }
        #endregion

        [SymDataField("CurrentRunStartTime", "CurrentRunStartTime", "", true, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit, 0.2)]
        public string CurrentRunStartTime
        {
            get { return _currentRunStartTime; }
            set
            {
                // Logging runs only when a previous non-empty value exists, so the first load of
                // this field logs nothing, while a second assignment logs the first value with the
                // current tick count.
                if (_currentRunStartTime != "" && _currentRunStartTime != null)
                { MarkForUpdation("CurrentRunStartTime", "CurrentRunStartTime", DateTime.Now.Ticks, _currentRunStartTime); }

                _currentRunStartTime = value; SetDirtyFlag("CurrentRunStartTime");

            }
        }

        [SymDataField("CurrentRunEndTime", "CurrentRunEndTime", "", true, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit, 0.2)]
        public string CurrentRunEndTime
        {
            get { return _currentRunEndTime; }
            set
            {
                // Same rule as CurrentRunStartTime: an earlier non-empty end time is logged before
                // it is replaced.
                if (_currentRunEndTime != "" && _currentRunEndTime != null)
                { MarkForUpdation("CurrentRunEndTime", "CurrentRunEndTime", DateTime.Now.Ticks, _currentRunEndTime); }

                _currentRunEndTime = value; SetDirtyFlag("CurrentRunEndTime");

            }
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "", true, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit, 0.2)]
        public string ID
        {
            get { return _ID; }
            set { _ID = value; SetDirtyFlag("ID"); }
        }

        /// <summary>
        /// Maps the UID column to this property; the setter marks nothing dirty, so assigning a
        /// user alone does not flag the record as changed.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", true, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit, 0.2)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }

        }

        [SymDataField("DWSize", "DWSize", "", true, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit, 0.2)]
        public string DWSize
        {
            get { return _dwSize; }
            set
            {
                // As for the time fields, only a previously stored non-empty size is logged before
                // being replaced.
                if (_dwSize != "" && _dwSize != null)
                { MarkForUpdation("DWSize", "DWSize", DateTime.Now.Ticks, _dwSize); }

                _dwSize = value;SetDirtyFlag("DWSize");
            }
        }

        [SymDataField("DWUnits", "DWUnits", "", true, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit, 0.2)]
        public string DWUnits
        {
            get { return _dwUnits; }
            set
            {
                if (_dwUnits != "" && _dwUnits != null)
                { MarkForUpdation("DWUnits", "DWUnits", DateTime.Now.Ticks, _dwUnits); }

                _dwUnits = value;SetDirtyFlag("DWUnits");
            }
        }
        #region ' IBaseObject Members '

        public override void CopyRecord(IDataRecord drec)
        {
            // Columns holding DBNull are skipped, so those properties keep their current values
            // and ID keeps the GUID from the constructor.
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["CurrentRunStartTime"] != DBNull.Value) CurrentRunStartTime = (string)drec["CurrentRunStartTime"];
            if (drec["CurrentRunEndTime"] != DBNull.Value) CurrentRunEndTime = (string)drec["CurrentRunEndTime"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["DWSize"] != DBNull.Value) DWSize = (string)drec["DWSize"];
            if (drec["DWUnits"] != DBNull.Value) DWUnits = (string)drec["DWUnits"];
        }
        /// <summary>
        /// The user is matched by the parameter name "UserID", not "UID" as CopyRecord reads it.
        /// Here a null time, size or units property becomes DBNull.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Stripping '@' lets both '@DWSize' and 'DWSize' match the cases below; a name
                // matching no case leaves its parameter value untouched.
                string paramname = param.ParameterName.Replace("@", "");
                switch (paramname)
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "CurrentRunStartTime":
                        param.Value = (object)CurrentRunStartTime ?? DBNull.Value;
                        break;
                    case "CurrentRunEndTime":
                        param.Value = (object)CurrentRunEndTime ?? DBNull.Value;
                        break;
                    case "UserID":
                        param.Value = UserID;
                        break;
                    case "DWSize":
                        param.Value = (object)DWSize ?? DBNull.Value;
                        break;
                    case "DWUnits":
                        param.Value = (object)DWUnits ?? DBNull.Value;
                        break;
                }
            }
        }
        #endregion
    }
}
