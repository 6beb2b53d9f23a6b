/*
 * Maps one chart entry to the Charts table: workbook, sheet and chart names plus display name,
 * description and data type. CopyRecord loads a row through the setters, and SetData fills named
 * command parameters for saving. Setters call SetDirtyFlag. The five text fields from WorkBookName
 * to Description also pass their previous non-empty value to MarkForUpdation. DataType, UserID and
 * TimeID do not.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("Charts")]
    
    public class BELLATORChart : BaseObject
    {
        /// <summary>
        /// These fields start as null; only the user and time IDs start as "".
        /// </summary>
        string _id, _workBookName, _sheetName, _chartName, _displayName, _description;
        string _dataType;
        private string _userID = "";
        private string _timeID = "";

        public BELLATORChart()
        {
            // Every new chart gets a fresh GUID string key, which CopyRecord replaces when the
            // row's ID is not DBNull.
            this.ID = System.Guid.NewGuid().ToString();
        }

        [SymDataField("ID", "ID", "ID", false)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return this._id; }
            set
            {
                this._id = value;
                this.SetDirtyFlag("ID");
            }
        }

        [SymDataField("WorkBookName", "WorkBookName", "SID_WORKBOOK", true, 1)]
        public string WorkBookName
        {
            get { return this._workBookName; }
            set
            {
                // The old workbook name is passed to MarkForUpdation with the current tick count
                // only when it was non-empty. For example, null then "Book1" logs nothing, and
                // "Book1" then "Book2" logs "Book1". SheetName, ChartName, DisplayName and
                // Description follow the same rule.
                if (this._workBookName!=null && this._workBookName !="")
                {
                    this.MarkForUpdation("WorkBookName", "WorkBookName", DateTime.Now.Ticks, _workBookName);
                }
                this._workBookName = value;
                this.SetDirtyFlag("WorkBookName");
               
            }
        }

        [SymDataField("SheetName", "SheetName", "SID_SHEETNAME", true, 2)]
        public string SheetName
        {
            get { return this._sheetName; }
            set
            {
                if (this._sheetName != null && this._sheetName != "")
                {
                    this.MarkForUpdation("SheetName", "SheetName", DateTime.Now.Ticks, _sheetName);
                }
                this._sheetName = value;
                this.SetDirtyFlag("SheetName");
            }
        }

        [SymDataField("ChartName", "ChartName", "SID_CHART", true, 3)]
        public string ChartName
        {
            get { return this._chartName; }
            set
            {
                if (this._chartName != null && this._chartName != "")
                {
                    this.MarkForUpdation("ChartName", "ChartName", DateTime.Now.Ticks, _chartName);
                }
                this._chartName = value;
                this.SetDirtyFlag("ChartName");
            }

        }

        [SymDataField("DisplayName", "DisplayName", "SID_DISPLAYNAME", true, 4)]
        public string DisplayName
        {
            get { return this._displayName; }
            set
            {
                if (this._displayName != null && this._displayName != "")
                {
                    this.MarkForUpdation("DisplayName", "DisplayName", DateTime.Now.Ticks, _displayName);
                }
                this._displayName = value;
                this.SetDirtyFlag("DisplayName");
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 5)]
        public string Description
        {
            get { return this._description; }
            set
            {
                if (this._description != null && this._description != "")
                {
                    this.MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                this._description = value;
                this.SetDirtyFlag("Description");
            }
        }

        /// <summary>
        /// The UserID and TimeID setters skip SetDirtyFlag, so changing only these does not mark
        /// the chart as changed.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return this._userID; }
            set { _userID = value; }
        }

        [SymDataField("TID", "TimeID", "Time ID", false)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return this._timeID; }
            set { _timeID = value; }
        }

        [SymDataField("DataType", "DataType", "DataType", false)]
        public string DataType
        {
            // DataType is marked dirty but its previous value is never passed to MarkForUpdation.
            get { return this._dataType; }
            set
            {
                this._dataType = value;
               
                this.SetDirtyFlag("DataType");
            }
        }

        /// <summary>
        /// Values go through the setters, so loading marks fields dirty. Loading into an object
        /// whose text fields already hold values also passes those old values to MarkForUpdation.
        /// DBNull columns leave the current value unchanged.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value)
                this.ID = (string)drec["ID"];
            if (drec["WorkBookName"] != DBNull.Value)
                this.WorkBookName = (string)drec["WorkBookName"];
            if (drec["SheetName"] != DBNull.Value)
                this.SheetName = (string)drec["SheetName"];
            if (drec["ChartName"] != DBNull.Value)
                this.ChartName = (string)drec["ChartName"];
            if (drec["DisplayName"] != DBNull.Value)
                this.DisplayName = (string)drec["DisplayName"];
            if (drec["Description"] != DBNull.Value)
                this.Description = (string)drec["Description"];
            if (drec["UID"] != DBNull.Value)
                this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value)
                this.TimeID = (string)drec["TID"];
            if (drec["DataType"] != DBNull.Value)
                this.DataType =(string)drec["DataType"];
        }

        /// <summary>
        /// A parameter is matched by its name without "@". There is no UID case, so a UID parameter
        /// keeps its existing value, or DBNull if that is null.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter Iparam in IParams)
            {
                switch (Iparam.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        Iparam.Value = this.ID;
                        break;
                    case "WorkBookName":
                        Iparam.Value = this.WorkBookName;
                        break;
                    case "SheetName":
                        Iparam.Value = this.SheetName;
                        break;
                    case "ChartName":
                        Iparam.Value = this.ChartName;
                        break;
                    case "DisplayName":
                        Iparam.Value = this.DisplayName;
                        break;
                    case "Description":
                        Iparam.Value = this.Description;
                        break;
                    case "TID":
                        // The stored time is the current local time, month-day-year with a 24-hour
                        // clock, not the TimeID property.
                        System.DateTime dt = System.DateTime.Now;
                        string time = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        Iparam.Value = time;
                        break;
                    case "DataType":
                        Iparam.Value =this.DataType;
                        break;
                }

                // Null values, such as unset fields, are sent as DBNull.Value so the database
                // receives NULL.
                if (Iparam.Value == null)
                    Iparam.Value = DBNull.Value;
            }
        }
    }
}
