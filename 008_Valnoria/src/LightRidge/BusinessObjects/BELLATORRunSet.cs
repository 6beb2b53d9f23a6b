/*
 * Represents one row of the RunSets table. The attributes tie each property to a column, and the
 * constructor gives the row a new GUID key. CopyRecord loads the properties from a data record,
 * and SetData pushes them into command parameters matched by name. Replacing a non-empty RunName
 * reports the old value through MarkForUpdation before it changes.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("RunSets")]
    public class BELLATORRunSet : BaseObject
    {
        private string _runID;
        private string _runName;
        private string _runDesc;
        private string _startTime;
        private string _endTime;
        private string _userID = "";
        private string _timeID = "";

        public BELLATORRunSet()
        {
            // Every new instance gets a fresh GUID string as its key. CopyRecord replaces it only
            // when the record's RunID column is not DBNull.
            RunID = Guid.NewGuid().ToString();
        }

        [SymKeyField("RunID")]
        [SymDataField("RunID", "RunID", "RunID", false, 0, Valnoria.Globals.Enums.DisplayTypes.Default, Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        public string RunID
        {
            get { return _runID; }
            set { _runID = value; }
        }

        [SymDataField("RunName", "RunName", "SID_RUNNAME", true, 0, Valnoria.Globals.Enums.DisplayTypes.Default, Valnoria.Globals.Enums.DisplayEditTypes.Editable)]
        public string RunName
        {
            get { return _runName; }
            set
            {
                // Only a replaced non-empty name is reported, with the current tick count and the
                // old value. The first assignment records nothing, for example CopyRecord filling
                // a new object.
                if (_runName != null && _runName != "")
                {
                    MarkForUpdation("RunName", "RunName", System.DateTime.Now.Ticks, _runName);
                }
                _runName = value;
            }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.Default, Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.Default, Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // A column holding DBNull is skipped, so its property keeps its prior value: the
            // constructor's GUID for RunID, or an empty string for UserID and TimeID. The string
            // casts throw if a column holds another type.
            if (drec["RunID"] != System.DBNull.Value) RunID = (string)drec["RunID"];
            if (drec["RunName"] != System.DBNull.Value) RunName = (string)drec["RunName"];
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            string colName;
            foreach (IDataParameter dp in IParams)
            {
                // Every "@" is stripped before matching, so "@RunID" lands in the RunID case. A
                // parameter matching no case keeps whatever Value it already had.
                colName = dp.ParameterName.Replace("@", "");
                switch (colName)
                {
                    case "RunID":
                        dp.Value = RunID;
                        break;
                    case "RunName":
                        dp.Value = RunName;
                        break;
                    case "UID":
                        dp.Value = UserID;
                        break;
                    case "TID":
                        dp.Value = TimeID;
                        break;
                }
                // A parameter still null here is sent as DBNull.Value, whether its property was
                // never set or its name matched no case.
                if (dp.Value == null)
                    dp.Value = DBNull.Value;
            }
        }
    }
}
