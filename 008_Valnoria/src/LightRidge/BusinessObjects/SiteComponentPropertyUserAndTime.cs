/*
 * Holds one database row of the SiteComponentPropertyUserAndTime table as a BaseObject and keeps
 * dirty flags per column. For the unit of measure, its type and the effective plant time, the
 * previous value is handed to MarkForUpdation together with the current tick count. CopyRecord
 * fills the properties from a data record, and SetData writes them back into command parameters.
 * The second class is a typed collection over the shared CustomCollection base.
 */
using System;
using System.ComponentModel;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using DisplayTypes = Valnoria.Globals.Enums.DisplayTypes;
using DisplayEditTypes = Valnoria.Globals.Enums.DisplayEditTypes;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
		/// Represents a site component property user and time record
		/// </summary>
    [SymDataTable("SiteComponentPropertyUserAndTime")]
    public class BELLATORSiteComponentPropertyUserAndTime : BaseObject
    {
        string _id, _siteComponentPropID, _componentID, _propertyID, _propertyModeType, _validatorID, _propertyKeystrokeFilterName, _flagCodes, _flagInfo, _propertyFormulaID, _uomoveride, _uom, _uomTypeID;
        /// <summary>
        /// User and time ids start as empty strings rather than null, and their setters set no
        /// dirty flag.
        /// </summary>
        string _userID = "";
        string _timeID = "";

        DateTime _effectivePlantTime;

        /// <summary>
        /// Setting EffectivePlantTime here goes through its setter. The field still holds
        /// default(DateTime), so every new object calls MarkForUpdation once with DateTime.MinValue
        /// as the old value.
        /// </summary>
        public BELLATORSiteComponentPropertyUserAndTime()
        {
            Id = System.Guid.NewGuid().ToString();
            EffectivePlantTime = System.DateTime.Now;
        }

        [SymDataField("Id", "Id", "SiteComponentProperty UserAndTime Id", false, 0, DisplayTypes.ComboBox, DisplayEditTypes.Read), SymKeyField("Id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("Id"); }
        }

        [SymDataField("SiteComponentPropID", "SiteComponentPropID", "SiteComponentProp ID", false, 0, DisplayTypes.ComboBox, DisplayEditTypes.CreateOnly, 0.2), SymForeignKeyField("SiteComponentPropID", typeof(BELLATORSiteComponentProperties), "Name", "ID")]
        public string SiteComponentPropID
        {
            get { return _siteComponentPropID; }
            set { _siteComponentPropID = value; SetDirtyFlag("SiteComponentPropID"); }
        }

        [SymDataField("ComponentID", "ComponentID", "Component ID", false, 1, DisplayTypes.Hide, DisplayEditTypes.CreateOnly, 0.2)]
        public string ComponentID
        {
            get { return _componentID; }
            set { _componentID = value; SetDirtyFlag("ComponentID"); }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Hide, DisplayEditTypes.Read), SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymTimeField("TID"), SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Hide, DisplayEditTypes.Read)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        [SymDataField("EffectivePlantTime", "EffectivePlantTime", "SID_EFFECTIVEPLANTTIME", true, 4, DisplayTypes.DateTimeField, DisplayEditTypes.CreateOnly, 0.2)]
        public DateTime EffectivePlantTime
        {
            get
            {
                return _effectivePlantTime;
            }
            // The old value is recorded only when the time actually changes. The dirty flag is set
            // even when the same value is assigned again.
            set
            {
                //Marking the relational Attribute to Store old value with new time stamp
                if (_effectivePlantTime != value)
                {
                    MarkForUpdation("EffectivePlantTime", "EffectivePlantTime", DateTime.Now.Ticks, _effectivePlantTime.ToString());
                }
                _effectivePlantTime = value;
                SetDirtyFlag("EffectivePlantTime");
            }
        }

        [SymDataField("UOM", "UOM", "SID_UOMNAME", true, 3, DisplayTypes.ComboBox, DisplayEditTypes.CreateOnly, 0.4), SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID"), SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID")]
        public string UOM
        {
            get { return _uom; }
            // Unlike the time setter, this records the old unit whenever one exists, even if the
            // new value is identical. Assigning "kg" over "kg" still calls MarkForUpdation with
            // "kg".
            set {
                if (_uom != null && _uom != "")
                {
                    MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
                }
                _uom = value; SetDirtyFlag("UOM"); 
            }
        }

        [SymDataField("UOMType", "UOMTypeID", "SID_UOM_TYPE", true, 2, DisplayTypes.ComboBox, DisplayEditTypes.CreateOnly, 0.4), SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        [System.ComponentModel.Browsable(true)]
        public string UOMTypeID
        {
            get { return _uomTypeID; }
            // Nothing happens when the same type is assigned, so the unit is not cleared
            // needlessly.
            set {
                if (_uomTypeID != value)
                {
                    // A unit belongs to its type, so changing the type clears it first, which
                    // records the old unit. For example, with type "A" and unit "m", setting "B"
                    // records "m", empties the unit, records "A" and then stores "B".
                    UOM = "";

                    if (_uomTypeID != null && _uomTypeID != "")
                    {
                        MarkForUpdation("UOMType", "UOMTypeID", DateTime.Now.Ticks, _uomTypeID);
                    }
                    _uomTypeID = value;
                    // The flag uses "UOMType", the column name, not the property name.
                    SetDirtyFlag("UOMType"); 
                }
            }
        }

        #region IPersistent Members

        /// <summary>
        /// Columns holding DBNull are skipped, so those properties keep their current values.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["Id"] != DBNull.Value)
                Id = (string)drec["Id"];

            if (drec["SiteComponentPropID"] != DBNull.Value)
                SiteComponentPropID = (string)drec["SiteComponentPropID"];

            if (drec["ComponentID"] != DBNull.Value)
                ComponentID = (string)drec["ComponentID"];

            // The type must be loaded before the unit, because setting UOMTypeID clears UOM. In
            // the reverse order, every loaded unit would be wiped.
            if (drec["UOMType"] != DBNull.Value)
                UOMTypeID = (string)drec["UOMType"];

            if (drec["UOM"] != DBNull.Value)
                UOM = (string)drec["UOM"];

            if (drec["EffectivePlantTime"] != DBNull.Value)
                EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], typeof(DateTime));

            if (drec["UID"] != DBNull.Value)
                UserID = (string)drec["UID"];

            if (drec["TID"] != DBNull.Value)
                TimeID = (string)drec["TID"];
        }

        /// <summary>
        /// Each parameter is matched by name with any "@" prefix removed. Parameters with no
        /// matching case keep their value, apart from the null check at the end.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter dp in IParams)
            {

                switch (dp.ParameterName.Replace("@", ""))
                {
                    case "Id":
                        dp.Value = Id;
                        break;
                    case "SiteComponentPropID":
                        dp.Value = SiteComponentPropID;
                        break;
                    case "ComponentID":
                        dp.Value = ComponentID;
                        break;

                    // The parameter may be named UOMTypeID or "UOMType", the column name read in
                    // CopyRecord and used by the dirty flag.
                    case "UOMTypeID":
                    case "UOMType":
                        dp.Value = UOMTypeID;
                        break;

                    case "UOM":
                        dp.Value = UOM;
                        break;

                    case "EffectivePlantTime":
                        // The date goes to the database as a string produced by SymConverter.
                        dp.Value = SymConverter.Convert(typeof(DateTime), EffectivePlantTime, typeof(string));
                        break;

                    case "TID":     //Copying Current TimeStamp into the table
                        // The TimeID property is ignored here; the parameter always receives the
                        // current local time in month-day-year 24-hour form.
                        DateTime time = DateTime.Now;
                        string time_now = time.ToString("MM-dd-yyyy HH:mm:ss");
                        dp.Value = time_now;
                        break;
                }

                // ADO.NET parameters need DBNull instead of null to send a database NULL, for
                // example when UOM was never set.
                if (dp.Value == null)
                    dp.Value = System.DBNull.Value;
            }
        }

        #endregion
    }

    /// <summary>
        /// Represents a collection of BELLATORSiteComponentPropertyUserAndTime
        /// </summary>
    public class BELLATORSiteComponentPropertyUserAndTimes : Valnoria.BusinessObjects.CustomCollection
    {
        public BELLATORSiteComponentPropertyUserAndTimes()
        {
            // ItemType tells the base collection which element type it holds.
            ItemType = typeof(BELLATORSiteComponentPropertyUserAndTime);
        }

        /// <summary>
        /// The indexer hides the base one to return the concrete type. The cast throws if an item
        /// of another type was stored through the base.
        /// </summary>
        public new BELLATORSiteComponentPropertyUserAndTime this[int index]
        {
            get { return (BELLATORSiteComponentPropertyUserAndTime)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// The result of the base GetChanges is cast to this collection type.
        /// </summary>
        public new BELLATORSiteComponentPropertyUserAndTimes GetChanges()
        {
            return (BELLATORSiteComponentPropertyUserAndTimes)base.GetChanges();
        }
    }
}
