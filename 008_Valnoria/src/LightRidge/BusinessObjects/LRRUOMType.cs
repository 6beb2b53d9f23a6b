/*
 * Holds one row of the UOMType table as a business object: attributes map each property to a
 * column, CopyRecord fills the properties from a data record, and SetData copies them into command
 * parameters by parameter name. Name, Description, Tolerance and DataType hand their previous
 * value to MarkForUpdation only when that value is non-empty. Base hands over its previous value
 * on every set. All of these then flag the column dirty. IsEVV, UserID and TimeID skip
 * MarkForUpdation, and UserID and TimeID are not flagged at all. A new object gets a fresh GUID
 * string as its ID.
 */
using System;
using System.Data;
using Valnoria.Database;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

#pragma warning disable 1591

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("UOMType")]
    public class LRRUOMType : BaseObject
    {
        private string _uomTypeId;
        [SymKeyField("ID")]
        [SymDataField("ID", "UOMTypeID", "UOM Type ID", false, 0, DisplayTypes.AsIs, DisplayEditTypes.Default)]
        public string UOMTypeID
        {
            get { return _uomTypeId; }
            set { _uomTypeId = value; SetDirtyFlag("ID"); }
        }
        private string _name;
        [SymDataField("Name", "Name", "SID_UOMTYPE", true, 0, DisplayTypes.AsIs, DisplayEditTypes.Flexible)]
        public string Name
        {
            get { return _name; }
            set
            {
                // The old value is recorded only when there is one: going from null to "Length"
                // skips MarkForUpdation, while going from "Length" to "Weight" passes "Length"
                // with the current tick count.
                if ((_name != null) && (_name != ""))
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value; SetDirtyFlag("Name");
            }
        }
        private string _description;
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, DisplayTypes.AsIs, DisplayEditTypes.Flexible)]
        public string Description
        {
            get { return _description; }
            set
            {
                if ((_description != null) && (_description != ""))
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value; SetDirtyFlag("Description");
            }
        }
        private bool _base;
        [SymDataField("Base", "Base", "SID_BASE", true, 2, DisplayTypes.YesNo, DisplayEditTypes.Flexible)]
        public bool Base
        {
            get { return _base; }
            set
            {
                // A bool has no empty state, so the previous value is passed on every set,
                // including the first load from CopyRecord, where it is the default false.
                MarkForUpdation("Base", "Base", DateTime.Now.Ticks, _base);
                _base = value; SetDirtyFlag("Base");
            }
        }
        private bool _isEVV;
        [SymDataField("IsEVV", "IsEVV", "IsEVV", false, 1, DisplayTypes.YesNo, DisplayEditTypes.Flexible)]
        public bool IsEVV
        {
            get { return _isEVV; }
            // Only the dirty flag is set here; no previous value is handed to MarkForUpdation.
            set { _isEVV = value; SetDirtyFlag("IsEVV"); }
        }
        private string _userID = "";
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.AsIs, DisplayEditTypes.Default)]
        public string UserID
        {
            get { return _userID; }
            // No dirty flag is set for UserID, and SetData has no case for UID.
            set { _userID = value; }
        }
        private string _timeID = "";
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.AsIs, DisplayEditTypes.Default)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        private string _tolerance;
        [SymDataField("Tolerance", "Tolerance", "SID_TOLERANCE", true, 3, DisplayTypes.AsIs, DisplayEditTypes.Default)]
        public string Tolerance
        {
            get { return _tolerance; }
            set
            {
                if ((_tolerance != null) && (_tolerance != ""))
                {
                    MarkForUpdation("Tolerance", "Tolerance", DateTime.Now.Ticks, _tolerance);
                }
                _tolerance = value; SetDirtyFlag("Tolerance");
            }
        }
        /// <summary>
        /// Starts as "" rather than null, so the first assignment skips MarkForUpdation just as a
        /// null would.
        /// </summary>
        private string _dataType = "";
        [SymDataField("BELLATORDataType", "DataType", "SID_DATATYPE", true, 4, DisplayTypes.Foreign, DisplayEditTypes.Flexible)]
        [SymForeignKeyField("BELLATORDataType", typeof(BELLATORDataTypes), "Name", "ID")]
        public string DataType
        {
            get { return _dataType; }
            set
            {
                if ((_dataType != null) && (_dataType != ""))
                {
                    MarkForUpdation("BELLATORDataType", "DataType", DateTime.Now.Ticks, _dataType);
                }
                // The dirty flag uses the column name BELLATORDataType, not the property name DataType;
                // both must match the parameter names in SetData.
                _dataType = value; SetDirtyFlag("BELLATORDataType");
            }
        }
        public LRRUOMType()
        {
            // Assigning through the property also flags "ID" dirty. A row loaded through
            // CopyRecord replaces this GUID when its ID column is not DBNull.
            UOMTypeID = System.Guid.NewGuid().ToString();
        }


        /// <summary>
        /// Each column is read by name and assigned through its property setter, so loading also
        /// runs MarkForUpdation and SetDirtyFlag. A DBNull column leaves the current value in
        /// place: the generated GUID for ID, "" for UID, TID and BELLATORDataType, and null for the
        /// other strings. The direct casts throw InvalidCastException if a column holds another
        /// type.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) this.UOMTypeID = (string)drec["ID"];
            if (drec["Name"] != DBNull.Value) this.Name = (string)drec["Name"];
            if (drec["Description"] != DBNull.Value) this.Description = (string)drec["Description"];
            if (drec["Base"] != DBNull.Value) this.Base = (bool)drec["Base"];
            if (drec["IsEVV"] != DBNull.Value) this.IsEVV = (bool)drec["IsEVV"];
            if (drec["UID"] != DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) this.TimeID = (string)drec["TID"];
            if (drec["Tolerance"] != DBNull.Value) this.Tolerance = (string)drec["Tolerance"];
            // The BELLATORDataType column loads into the DataType property.
            if (drec["BELLATORDataType"] != DBNull.Value) this.DataType = (string)drec["BELLATORDataType"];

        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter iParam in IParams)
            {
                switch (iParam.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        iParam.Value = UOMTypeID;
                        break;
                    case "Name":
                        iParam.Value = this.Name;
                        break;
                    case "Description":
                        iParam.Value = this.Description;
                        break;
                    case "Base":
                        iParam.Value = this.Base;
                        break;
                    case "IsEVV":
                        iParam.Value = this.IsEVV;
                        break;
                    case "Tolerance":
                        iParam.Value = this.Tolerance;
                        break;
                    case "BELLATORDataType":
                        iParam.Value = this.DataType;
                        break;
                    case "TID":
                        // TID is not taken from the TimeID property; it is the current local time
                        // in month-day-year order with a 24-hour clock, so 2:05:09 PM ends in
                        // "14:05:09".
                        DateTime dateTime = System.DateTime.Now;
                        string time = dateTime.ToString("MM-dd-yyyy HH:mm:ss");
                        iParam.Value = time;
                        break;
                }
                // Null property values, and null values on unmatched parameters, are sent as
                // database NULL.
                if (iParam.Value == null)
                    iParam.Value = DBNull.Value;
            }

        }
    }
}
