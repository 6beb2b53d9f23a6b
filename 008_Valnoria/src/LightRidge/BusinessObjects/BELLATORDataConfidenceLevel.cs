/*
 * Maps one row of the DataConfidenceLevel table onto a BaseObject with an ID, a confidence level,
 * a description and user and time stamps. CopyRecord reads the columns into the properties and
 * skips any DBNull, and SetData fills command parameters by name. The constructor assigns no ID,
 * so ID stays null until it is set or read from a record. UserID and TimeID are plain stored
 * values with no dirty tracking.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using System.Data;


namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("DataConfidenceLevel")]
    public class BELLATORDataConfidenceLevel : BaseObject
    {
        private String _id;
        private String _confidenceLevel;
        private String _description;
        /// <summary>
        /// UserID and TimeID start as empty strings rather than null, so a fresh object reads back
        /// empty text for them.
        /// </summary>
        private String _userID = "";
        private String _timeID = "";

        public BELLATORDataConfidenceLevel()
            : base()
        {

        }

        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly, 0.2f)]
        [SymKeyField("ID")]
        public String ID
        {
            get { return _id; }
            set
            {
                this._id = value;
                SetDirtyFlag("ID");
            }
        }

        [SymDataField("ConfidenceLevel", "ConfidenceLevel", "Confidence Level", false, 0, DisplayTypes.None, DisplayEditTypes.Text, 0.2f)]
        public String ConfidenceLevel
        {
            get { return _confidenceLevel; }
            // Only the dirty flag is set here; unlike Description, no old value is passed to
            // MarkForUpdation.
            set
            {
                this._confidenceLevel = value;
                SetDirtyFlag("ConfidenceLevel");
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", false, 1, DisplayTypes.None, DisplayEditTypes.Text, 0.2f)]
        public String Description
        {
            get { return _description; }
            set
            {
                // Only a non-empty earlier description is passed to MarkForUpdation, together with
                // the current tick count, so the first load from CopyRecord records nothing.
                if ((_description != null) && (_description != ""))
                    MarkForUpdation("Description", "Description", System.DateTime.Now.Ticks, this._description);
                this._description = value;
                SetDirtyFlag("Description");
            }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            // The setter only stores the value; SetDirtyFlag is not called.
            set { this._userID = value; }
        }
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { this._timeID = value; }
        }

        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            // A DBNull column is skipped and leaves the property as it was; each cast expects the
            // provider to return a string for that column.
            if (drec["ID"] != System.DBNull.Value)
                this.ID = (String)drec["ID"];
            if (drec["ConfidenceLevel"] != System.DBNull.Value)
                this.ConfidenceLevel = (String)drec["ConfidenceLevel"];
            if (drec["Description"] != System.DBNull.Value)
                this.Description = (String)drec["Description"];
            if (drec["UID"] != System.DBNull.Value)
                this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                this.TimeID = (string)drec["TID"];
        }
        // <summary>
        /// Updates parametrs with Object values or null
        /// </summary>
        /// <param name="IParams">Parameters to be updated with Object values</param>
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (System.Data.IDataParameter IParam in IParams)
            {
                string pname = IParam.ParameterName.Replace("@", "");
                // There is no case for UID, so a UID parameter keeps any value it already holds,
                // or becomes DBNull if that was null.
                switch (pname)
                {
                    case "ID":
                        IParam.Value = ID;
                        break;
                    case "ConfidenceLevel":
                        IParam.Value = ConfidenceLevel;
                        break;
                    case "Description":
                        IParam.Value = Description;
                        break;
                    // TID is never taken from the TimeID property: each call stamps the current
                    // local time as month-day-year text with a 24-hour clock, so 2:05:09 PM gives
                    // 14:05:09 in the time part.
                    case "TID":
                        DateTime dt = System.DateTime.Now;
                        string SZdateTime = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        IParam.Value = SZdateTime;
                        break;
                }
                // Null values, including an unset ID or an unmatched parameter, go out as DBNull.
                if (IParam.Value == null)
                    IParam.Value = System.DBNull.Value;
            }
        }

    }//class
}
