/*
 * Holds one row of the UOMTypeXRef table, which pairs a UOM ID with a UOM type ID and carries a
 * description and a multiplier kept as text. It follows the same pattern as the UOMType record:
 * attributes map the columns, CopyRecord loads through the property setters, and SetData fills
 * parameters by name. A setter records its previous non-empty value with MarkForUpdation and then
 * flags the column dirty. A new object gets a fresh GUID string as its ID.
 */
using System;
using System.Data;
using Valnoria.Database;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

#pragma warning disable 1591

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("UOMTypeXRef")]
    public class LRRUOMTypeXRef : BaseObject
    {
        private string _id;
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.AsIs, DisplayEditTypes.Default)]
        [SymKeyField("ID")]
        public string ID 
        {
            // Unlike the other columns, ID has no dirty flag, so neither the constructor's GUID
            // nor a loaded ID marks it changed.
            get { return this._id; }
            set { this._id = value; }
        }
        private string _uom;
        /// <summary>
        /// Holds the ID of a UOM record; the foreign-key attribute links it to the LRRUOMs
        /// collection.
        /// </summary>
        [SymDataField("UOM", "UOM", "SID_UOM", true, 0, DisplayTypes.Foreign, DisplayEditTypes.Flexible)]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID")]
        public string UOM 
        {
            get { return this._uom; }
            set
            {
                if ((_uom != null) && (_uom != ""))
                {
                    MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
                }
                this._uom = value;
                SetDirtyFlag("UOM");
            }
        }
        private string _uomType;
        /// <summary>
        /// Holds the ID of an LRRUOMType. LRRUOMTypeXRefs indexes rows by this value, and by UOM,
        /// at the moment each row is added.
        /// </summary>
        [SymDataField("UOMType", "UOMType", "UOMType", false, 1, DisplayTypes.AsIs, DisplayEditTypes.Flexible)]
        [SymForeignKeyField("UOMType", typeof(LRRUOMTypes), "Name", "ID")]
        public string UOMType 
        {
            get { return this._uomType; }
            set
            {
                if ((_uomType != null) && (_uomType != ""))
                {
                    MarkForUpdation("UOMType", "UOMType", DateTime.Now.Ticks, _uomType);
                }
                this._uomType = value;
                SetDirtyFlag("UOMType");
            }
        }
        private string _description;
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, DisplayTypes.AsIs, DisplayEditTypes.Flexible)]
        public string Description 
        {
            get { return this._description; }
            set
            {
                if ((_description != null) && (_description != ""))
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                this._description = value;
                SetDirtyFlag("Description");
            }
        }
        /// <summary>
        /// The multiplier is stored as text and starts as "", so the first assignment skips
        /// MarkForUpdation. LRRUOMTypeXRefs.GetMultiplierForUOMID returns this text without
        /// conversion.
        /// </summary>
        private string _sMultiplier = "";
        [SymDataField("Multiplier", "Multiplier", "SID_MULTIPLIER", true, 2, DisplayTypes.AsIs, DisplayEditTypes.Flexible)]
        public string Multiplier
        {
            get { return this._sMultiplier; }
            set
            {
                if ((_sMultiplier != null) && (_sMultiplier != ""))
                {
                    MarkForUpdation("Multiplier", "Multiplier", DateTime.Now.Ticks, _sMultiplier);
                }
                this._sMultiplier = value;
                SetDirtyFlag("Multiplier");
            }
        }
        private string _userID = "";

        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.AsIs, DisplayEditTypes.Default)]
        public string UserID 
        {
            get { return this._userID; }
            set { this._userID = value; }
        }
        private string _timeID = "";
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.AsIs, DisplayEditTypes.Default)]
        public string TimeID 
        {
            get { return this._timeID; }
            set { this._timeID = value; }
        }

        public LRRUOMTypeXRef()
        {
            this.ID = System.Guid.NewGuid().ToString();
        }
        

        /// <summary>
        /// A DBNull column leaves the current value: the generated GUID for ID, "" for Multiplier,
        /// UID and TID, and null for UOM, UOMType and Description. The casts throw
        /// InvalidCastException if a column is not the expected type.
        /// </summary>
        public override void CopyRecord(IDataRecord drec) 
        {
            if (drec["ID"] != DBNull.Value) this.ID = (string)drec["ID"];
            if (drec["UOM"] != DBNull.Value) this.UOM = (string)drec["UOM"];
            if (drec["UOMType"] != DBNull.Value) this.UOMType = (string)drec["UOMType"];
            if (drec["Description"] != DBNull.Value) this.Description = (string)drec["Description"];
            if (drec["Multiplier"] != DBNull.Value) this.Multiplier = (string)drec["Multiplier"];
            if (drec["UID"] != DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) this.TimeID = (string)drec["TID"];
        }

        /// <summary>
        /// Each parameter is matched after stripping "@". UID has no case, so its parameter keeps
        /// its existing value, with null turned into DBNull.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams) 
        {
            foreach (IDataParameter iParam in IParams)
            {
                switch (iParam.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        iParam.Value = ID;
                        break;
                    case "UOM":
                        iParam.Value = this.UOM;
                        break;
                    case "UOMType":
                        iParam.Value = this.UOMType;
                        break;
                    case "Description":
                        iParam.Value = this.Description;
                        break;
                    case "Multiplier":
                        iParam.Value = this.Multiplier;
                        break;
                    case "TID":
                        // The stored TID is the current local time formatted as "MM-dd-yyyy
                        // HH:mm:ss", not the TimeID property.
                        DateTime dateTime = System.DateTime.Now;
                        string time = dateTime.ToString("MM-dd-yyyy HH:mm:ss");
                        iParam.Value = time;
                        break;
                }
                // Sends null properties, and null unmatched parameters, as database NULL.
                if (iParam.Value == null)
                    iParam.Value = DBNull.Value;
            }
        }
    }
}
