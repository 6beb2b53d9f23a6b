/*
 * Defines three record types, for property derivation types, property directions and property
 * types, each mapped by attributes to a table, plus a typed collection for each. Every record
 * fills itself from an IDataRecord in CopyRecord and writes its values into command parameters in
 * SetData, matching columns and parameters by name. Tracked setters pass the previous value to
 * MarkForUpdation and then call SetDirtyFlag on BaseObject. The derivation-type and property-type
 * collections keep a private dictionary from ID to item, which their ItemAdded handlers fill and
 * ClearCache empties, so an ID lookup only sees items added since the last clear. The
 * property-type collection also scans its items by name, by ID and by the IsDataArray flag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections;
using Valnoria.BusinessObjects;
using Valnoria.Database;
using Valnoria.Globals.Enums;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Record for one derivation-type row. It has the ID key, two tracked text columns and the UID
    /// and TID columns.
    /// </summary>
    [SymDataTable("PropertyDerivations")]
    public class BELLATORPropertyDerivationType : Valnoria.BusinessObjects.BaseObject
    {
        /// <summary>
        /// These fields stay null until they are assigned, so a column that CopyRecord skips
        /// because it is DBNull reads back as null.
        /// </summary>
        private string _id, _derivationType, _description;
        /// <summary>
        /// UserID and TimeID start as empty strings rather than null.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";

        /// <summary>
        /// Each new instance gets a fresh GUID string as its key, so unsaved rows already have a
        /// unique ID. CopyRecord replaces it when the row's ID column is not DBNull.
        /// </summary>
        public BELLATORPropertyDerivationType()
        {
            this.ID = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The ID setter neither flags the column dirty nor calls MarkForUpdation.
        /// </summary>
        [SymKeyField("ID"), SymDataField("ID", "ID", "UOM ID")]
        public string ID { get { return _id; } set { _id = value; } }

        [SymDataField("DerivationType", "DerivationType", "SID_DERIVATIONTYPE", true, 0)]
        public string DerivationType
        {
            get { return _derivationType; }
            // MarkForUpdation runs only when a non-empty value is being replaced, so the first
            // assignment on a fresh object, such as the one CopyRecord makes, records nothing.
            // SetDirtyFlag runs on every assignment, even one with an unchanged value. Example:
            // set "A" and then "B", and MarkForUpdation receives "A" on the second set only.
            set
            {
                if (this._derivationType != null && this._derivationType != "")
                {
                    base.MarkForUpdation("DerivationType", "DerivationType", DateTime.Now.Ticks, this._derivationType);
                }
                this._derivationType = value;
                base.SetDirtyFlag("DerivationType");
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1)]
        public string Description
        {
            get { return _description; }
            // Follows the same rule as DerivationType: the old value is passed on only when it was
            // non-empty.
            set
            {
                if (this._description != null && this._description != "")
                {
                    base.MarkForUpdation("Description", "Description", DateTime.Now.Ticks, this._description);
                }
                this._description = value;
                base.SetDirtyFlag("Description");
            }
        }

        /// <summary>
        /// UserID and TimeID are plain properties with no dirty tracking. SetData fills the TID
        /// parameter from the clock, not from TimeID.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID"), SymUserField("UID")]
        public string UserID { get { return _userID; } set { _userID = value; } }
        [SymDataField("TID", "TimeID", "Time ID"), SymTimeField("TID")]
        public string TimeID { get { return _timeID; } set { _timeID = value; } }

        /// <summary>
        /// A DBNull column leaves its property as it was, so ID keeps the constructor's GUID. Each
        /// value goes through its property setter, so the tracked columns get SetDirtyFlag calls
        /// during a load. A column holding a non-string value makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["DerivationType"] != DBNull.Value) DerivationType = (string)drec["DerivationType"];
            if (drec["Description"] != DBNull.Value) Description = (string)drec["Description"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter idp in IParams)
            {
                string paramName = idp.ParameterName.Replace("@", "");
                switch (paramName)
                {
                    case "ID":
                        idp.Value = this.ID;
                        break;
                    case "DerivationType":
                        idp.Value = this.DerivationType;
                        break;
                    case "Description":
                        idp.Value = this.Description;
                        break;
                    case "TID":
                        // TID is the current local time as a string, month-day-year with a 24-hour
                        // clock, so 3:05:09 PM ends in "15:05:09".
                        DateTime time = DateTime.Now;
                        string Date_Time = time.ToString("MM-dd-yyyy HH:mm:ss");
                        idp.Value = Date_Time;
                        break;
                }
                // This check runs after the switch, so it catches both a matched property that is
                // null and an unmatched parameter still holding null. Either way the provider
                // receives a database null.
                if (idp.Value == null) idp.Value = DBNull.Value;
            }
        }
    }
    /// <summary>
    /// Typed collection of derivation types. It adds an ID-to-item dictionary on top of
    /// CustomCollection.
    /// </summary>
    public class BELLATORPropertyDerivationTypes : Valnoria.BusinessObjects.CustomCollection
    {
        /// <summary>
        /// Keyed by each item's ID at the moment it was added. Only this class touches the
        /// dictionary: the ItemAdded handler adds to it and ClearCache empties it. A later ID
        /// change or a removal from the collection is not reflected here.
        /// </summary>
        Dictionary<string, BELLATORPropertyDerivationType> _propertyDerivationTypeHash = new Dictionary<string, BELLATORPropertyDerivationType>();
       public BELLATORPropertyDerivationTypes()
        {
            this.ItemType = typeof(BELLATORPropertyDerivationType);
            // Subscribing in the constructor means every ItemAdded raised afterwards reaches the
            // dictionary.
            this.ItemAdded +=BELLATORPropertyDerivationTypes_ItemAdded;
        }

       /// <summary>
       /// Hides the base indexer with a typed cast. Reading an element of another type throws
       /// InvalidCastException.
       /// </summary>
       public new BELLATORPropertyDerivationType this[int index]
        {
            get { return (BELLATORPropertyDerivationType)base[index]; }
            set { base[index] = value; }
        }

       /// <summary>
       /// The cast succeeds only when the base GetChanges returns an instance of this collection
       /// type; otherwise it throws InvalidCastException.
       /// </summary>
       public new BELLATORPropertyDerivationTypes GetChanges()
        {
            return (BELLATORPropertyDerivationTypes)base.GetChanges();
        }

        /// <summary>
        /// Treats the sender as the added item. When an ID is already present, the first item
        /// stays. Any exception here is swallowed: a null sender fails on prop.ID, and a null ID
        /// makes ContainsKey throw ArgumentNullException. The handler then returns normally, and
        /// that item is simply missing from the dictionary.
        /// </summary>
        void BELLATORPropertyDerivationTypes_ItemAdded(object sender, EventArgs e)
        {
            BELLATORPropertyDerivationType prop = sender as BELLATORPropertyDerivationType;
            try
            {
                if (!_propertyDerivationTypeHash.ContainsKey(prop.ID))
                    _propertyDerivationTypeHash.Add(prop.ID, prop);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Looks the ID up in the dictionary. A null ID returns null instead of reaching
        /// ContainsKey, which would throw on null. An item whose ID was not recorded at add time is
        /// not found.
        /// </summary>
        public BELLATORPropertyDerivationType GetPropertyDerivationTypeByID(string ID)
        {
            if (ID != null && _propertyDerivationTypeHash.ContainsKey(ID))
                return _propertyDerivationTypeHash[ID];
            else 
                return null;
        }

        /// <summary>
        /// Clears the base cache first, then the dictionary.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (_propertyDerivationTypeHash != null) _propertyDerivationTypeHash.Clear();
        }
       
    }
}
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Record for one direction row. The Direction property maps to the DirectionType column.
    /// </summary>
    [SymDataTable("PropertyDirections")]
    public class BELLATORPropertyDirection : Valnoria.BusinessObjects.BaseObject
    {
        /// <summary>
        /// Null until assigned, just as in the derivation type.
        /// </summary>
        private string _id, _direction, _description;
        private string _userID = "";
        private string _timeID = "";

        /// <summary>
        /// Gives each new instance a GUID string as its ID until CopyRecord loads one.
        /// </summary>
        public BELLATORPropertyDirection()
        {
            this.ID = System.Guid.NewGuid().ToString();
        }

        [SymKeyField("ID"), SymDataField("ID", "ID", "ID")]
        public string ID { get { return _id; } set { _id = value; } }

        [SymDataField("DirectionType", "DirectionType", "SID_DIRECTION", true, 0)]
        public string Direction
        {
            get { return _direction; }
            // MarkForUpdation is called only when a non-empty value is being replaced.
            // SetDirtyFlag is always called with the column name "DirectionType".
            set
            {
                if (this._direction != null && this._direction != "")
                {
                    base.MarkForUpdation("DirectionType", "DirectionType", DateTime.Now.Ticks, this._direction);
                }
                this._direction = value;
                base.SetDirtyFlag("DirectionType");
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1)]
        public string Description
        {
            get { return _description; }
            // Same old-value rule as Direction.
            set
            {
                if (this._description != null && this._description != "")
                {
                    base.MarkForUpdation("Description", "Description", DateTime.Now.Ticks, this._description);
                }
                this._description = value;
                base.SetDirtyFlag("Description");
            }
        }

        [SymDataField("UID", "UserID", "User ID"), SymUserField("UID")]
        public string UserID { get { return _userID; } set { _userID = value; } }
        /// <summary>
        /// CopyRecord fills UserID and TimeID. SetData here has no UID or TID case, so those
        /// parameters keep their prior value or become DBNull.
        /// </summary>
        [SymTimeField("TID"), SymDataField("TID", "TimeID", "Time ID")]
        public string TimeID { get { return _timeID; } set { _timeID = value; } }

        /// <summary>
        /// DBNull columns are skipped, and non-string column values make the casts throw.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["DirectionType"] != DBNull.Value) Direction = (string)drec["DirectionType"];
            if (drec["Description"] != DBNull.Value) Description = (string)drec["Description"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
        }

        /// <summary>
        /// Removes every "@" from each parameter name before matching it against the cases below.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter idp in IParams)
            {
                string paramName = idp.ParameterName.Replace("@", "");
                switch (paramName)
                {
                    case "ID":
                        idp.Value = this.ID;
                        break;
                    // SetData fills a parameter named "Direction" or "DirectionType"; CopyRecord
                    // reads the column "DirectionType" for the same property.
                    case "Direction":
                    case "DirectionType":
                        idp.Value = this.Direction;
                        break;
                    case "Description":
                        idp.Value = this.Description;
                        break;
                }
                // Turns any null left after the switch, matched or unmatched, into DBNull.Value.
                if (idp.Value == null) idp.Value = DBNull.Value;
            }
        }
    }
    /// <summary>
    /// Typed collection of directions. It has no ID dictionary or ItemAdded subscription, so
    /// finding a direction by ID means scanning it.
    /// </summary>
    public class BELLATORPropertyDirections : Valnoria.BusinessObjects.CustomCollection
    {
        public BELLATORPropertyDirections()
        {
            this.ItemType = typeof(BELLATORPropertyDirection);
        }

        /// <summary>
        /// Typed cast over the base indexer; an element of another type throws
        /// InvalidCastException.
        /// </summary>
        public new BELLATORPropertyDirection this[int index]
        {
            get { return (BELLATORPropertyDirection)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Relies on the base GetChanges returning this collection type, or the cast throws.
        /// </summary>
        public new BELLATORPropertyDirections GetChanges()
        {
            return (BELLATORPropertyDirections)base.GetChanges();
        }
    }
}
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Record for one property-type row. It has text columns, flag columns, and foreign-key columns
    /// for input type, direction, derivation and UOM type.
    /// </summary>
    [SymDataTable("PropertyTypes")]
    public class BELLATORPropertyType : Valnoria.BusinessObjects.BaseObject
    {
        bool _base;
        /// <summary>
        /// _direction holds PropertyType, while _directionType holds the Direction property.
        /// </summary>
        private string _id, _direction, _description, _inputTypeID;
        bool _isDefault, _isStandard, _isDataArray,_isChemical;
        private string _derivation;
        private string _directionType;
        private string _UOMTypeID;
        /// <summary>
        /// ModeID starts true, so a new record, or a row whose ModeID column is DBNull, reports
        /// true.
        /// </summary>
        bool _modeID = true;
        private string _userID = "";
        private string _timeID = "";

        /// <summary>
        /// Each new instance gets a GUID string as its ID until CopyRecord replaces it.
        /// </summary>
        public BELLATORPropertyType()
        {
            this.ID = System.Guid.NewGuid().ToString();
        }

        [SymKeyField("ID"), SymDataField("ID", "ID", "ID")]
        public string ID { get { return _id; } set { _id = value; } }

        [SymDataField("PropertyType", "PropertyType", "SID_NAME", true, 0)]
        public string PropertyType
        {
            get { return _direction; }
            // MarkForUpdation is called only when a non-empty previous value exists; the column is
            // always flagged dirty.
            set
            {
                if (this._direction != null && this._direction != "")
                {
                    base.MarkForUpdation("PropertyType", "PropertyType", DateTime.Now.Ticks, this._direction);
                }
                this._direction = value;
                base.SetDirtyFlag("PropertyType");
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (this._description != null && this._description != "")
                {
                    base.MarkForUpdation("Description", "Description", DateTime.Now.Ticks, this._description);
                }
                this._description = value;
                base.SetDirtyFlag("Description");
            }
        }

        /// <summary>
        /// The foreign-key attribute names BELLATORInputTypes. The setter keeps the non-empty
        /// old-value rule.
        /// </summary>
        [SymDataField("InputTypeID", "InputTypeID", "SID_INPUTTYPE", true, 2, DisplayTypes.Combo, DisplayEditTypes.AddEditNewRow, 0.5),
        SymForeignKeyField("InputTypeID", typeof(BELLATORInputTypes), "Name", "InputTypeID")]
        public string InputTypeID
        {
            get { return _inputTypeID; }
            set
            {
                if (this._inputTypeID != null && this._inputTypeID != "")
                {
                    base.MarkForUpdation("InputTypeID", "InputTypeID", DateTime.Now.Ticks, this._inputTypeID);
                }
                this._inputTypeID = value;
                base.SetDirtyFlag("InputTypeID");
            }
        }

        /// <summary>
        /// IsDefault, IsDataArray, IsStandard and IsChemical only call SetDirtyFlag, so their
        /// previous values never reach MarkForUpdation.
        /// </summary>
        [SymDataField("IsDefault", "IsDefault", "IsDefault", false, 3, DisplayTypes.CheckBox)]
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                _isDefault = value;
                base.SetDirtyFlag("IsDefault");
            }
        }

        [SymDataField("IsDataArray", "IsDataArray", "IsDataArray", false, 4, DisplayTypes.CheckBox)]
        public bool IsDataArray
        {
            get { return _isDataArray; }
            set
            {
                _isDataArray = value;
                base.SetDirtyFlag("IsDataArray");
            }
        }

        [SymDataField("IsStandard", "IsStandard", "IsStandard", false, 5, DisplayTypes.CheckBox)]
        public bool IsStandard
        {
            get { return _isStandard; }
            set
            {
                _isStandard = value;
                base.SetDirtyFlag("IsStandard");
            }
        }

        /// <summary>
        /// A bool has no empty state, so this setter calls MarkForUpdation on every assignment,
        /// including the first one from CopyRecord. On a new instance the first call passes false.
        /// </summary>
        [SymDataField("Base", "Base", "SID_BASE", true, 6, DisplayTypes.CheckBox)]
        public bool Base
        {
            get { return _base; }
            set
            {
                base.MarkForUpdation("Base", "Base", DateTime.Now.Ticks, this._base);
                this._base = value;
                base.SetDirtyFlag("Base");
            }
        }

        /// <summary>
        /// Like Base, this always calls MarkForUpdation. On the first assignment the previous value
        /// passed is the initial true.
        /// </summary>
        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 7, DisplayTypes.CheckBox, DisplayEditTypes.AddEditNewRow, 0.2)]
        public bool ModeID
        {
            get { return _modeID; }
            set
            {
                base.MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, this._modeID);
                this._modeID = value;
                base.SetDirtyFlag("ModeID");
            }
        }

        /// <summary>
        /// Holds the string read from the DirectionType column. The foreign-key attribute names
        /// BELLATORPropertyDirections with its Direction and ID members.
        /// </summary>
        [SymDataField("DirectionType", "Direction", "SID_I/O", true, 8, DisplayTypes.Combo, DisplayEditTypes.AddEditNewRow, 0.4),
        SymForeignKeyField("DirectionType", typeof(BELLATORPropertyDirections), "Direction", "ID")]
        public string Direction
        {
            get { return _directionType; }
            set
            {
                if (this._directionType != null && this._directionType != "")
                {
                    base.MarkForUpdation("DirectionType", "Direction", DateTime.Now.Ticks, this._directionType);
                }
                this._directionType = value;
                base.SetDirtyFlag("DirectionType");
            }
        }

        /// <summary>
        /// The foreign-key attribute names BELLATORPropertyDerivationTypes with its DerivationType
        /// and ID members.
        /// </summary>
        [SymDataField("Derivation", "Derivation", "SID_DERIVATIONTYPE", true, 9, DisplayTypes.Combo, DisplayEditTypes.AddEditNewRow, 0.4),
        SymForeignKeyField("Derivation", typeof(BELLATORPropertyDerivationTypes), "DerivationType", "ID")]
        public string Derivation
        {
            get { return _derivation; }
            set
            {
                if (this._derivation != null && this._derivation != "")
                {
                    base.MarkForUpdation("Derivation", "Derivation", DateTime.Now.Ticks, this._derivation);
                }
                this._derivation = value;
                base.SetDirtyFlag("Derivation");
            }
        }

        /// <summary>
        /// A plain value with no dirty tracking; CopyRecord fills it.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID"), SymUserField("UID")]
        public string UserID { get { return _userID; } set { _userID = value; } }

        /// <summary>
        /// Like IsDefault, this only flags the column dirty.
        /// </summary>
        [SymDataField("IsChemical", "IsChemical", "SID_IS_CHEMICAL", true, 4, DisplayTypes.CheckBox)]
        public bool IsChemical
        {
            get { return _isChemical; }
            set
            {
                _isChemical = value;
                base.SetDirtyFlag("IsChemical");
            }
        }

        [SymTimeField("TID"), SymDataField("TID", "TimeID", "Time ID")]
        public string TimeID { get { return _timeID; } set { _timeID = value; } }

        /// <summary>
        /// The setter flags the column dirty on every assignment but never calls MarkForUpdation.
        /// </summary>
        [SymDataField("UOMTypeID", "UOMTypeID", "SID_UOM_TYPE", true, 10, DisplayTypes.Combo, DisplayEditTypes.AddEditNewRow, 0.2),
        SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        public string UOMTypeID { get { return _UOMTypeID; } set { _UOMTypeID = value; base.SetDirtyFlag("UOMTypeID"); } }

        /// <summary>
        /// The flag columns are cast with (bool), so a column holding an integer or string throws
        /// InvalidCastException. Base and ModeID call MarkForUpdation whenever their columns are
        /// not DBNull.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["PropertyType"] != DBNull.Value) PropertyType = (string)drec["PropertyType"];
            if (drec["Description"] != DBNull.Value) Description = (string)drec["Description"];
            if (drec["InputTypeID"] != DBNull.Value) InputTypeID = (string)drec["InputTypeID"];
            if (drec["IsStandard"] != DBNull.Value) IsStandard = (bool)drec["IsStandard"];
            if (drec["IsDefault"] != DBNull.Value) IsDefault = (bool)drec["IsDefault"];
            if (drec["IsDataArray"] != DBNull.Value) IsDataArray = (bool)drec["IsDataArray"];
            if (drec["IsChemical"] != DBNull.Value) IsChemical = (bool)drec["IsChemical"];
            if (drec["Base"] != DBNull.Value) Base = (bool)drec["Base"];
            if (drec["ModeID"] != DBNull.Value) ModeID = (bool)drec["ModeID"];
            if (drec["DirectionType"] != DBNull.Value) Direction = (string)drec["DirectionType"];
            if (drec["Derivation"] != DBNull.Value) Derivation = (string)drec["Derivation"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
            if (drec["UOMTypeID"] != DBNull.Value) UOMTypeID = (string)drec["UOMTypeID"];
        }

        /// <summary>
        /// Fills a parameter for every column CopyRecord reads except UID, and TID comes from the
        /// clock. The flag properties are boxed bools that are never null, so only text values can
        /// become DBNull.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter idp in IParams)
            {
                string paramName = idp.ParameterName.Replace("@", "");
                switch (paramName)
                {
                    case "ID":
                        idp.Value = this.ID;
                        break;
                    case "PropertyType":
                        idp.Value = this.PropertyType;
                        break;
                    case "Description":
                        idp.Value = this.Description;
                        break;
                    case "InputTypeID":
                        idp.Value = this.InputTypeID;
                        break;
                    case "DirectionType":
                        idp.Value = this.Direction;
                        break;
                    case "IsDefault":
                        idp.Value = this.IsDefault;
                        break;
                    case "IsStandard":
                        idp.Value = this.IsStandard;
                        break;
                    case "IsDataArray":
                        idp.Value = this.IsDataArray;
                        break;
                    case "IsChemical":
                        idp.Value = this.IsChemical;
                        break;
                    case "Base":
                        idp.Value = this.Base;
                        break;
                    case "ModeID":
                        idp.Value = this.ModeID;
                        break;
                    case "Derivation":
                        idp.Value = this.Derivation;
                        break;
                    case "UOMTypeID":
                        idp.Value = this.UOMTypeID;
                        break;
                    case "TID":
                        // Same TID format as the other records: month-day-year with a 24-hour
                        // time.
                        DateTime time = DateTime.Now;
                        string Date_Time = time.ToString("MM-dd-yyyy HH:mm:ss");
                        idp.Value = Date_Time;
                        break;
                }
                // Only text properties and unmatched parameters can still be null at this point.
                if (idp.Value == null) idp.Value = DBNull.Value;
            }
        }
    }
    /// <summary>
    /// Typed collection of property types. It has an ID dictionary for direct lookup plus linear
    /// scans by name, by ID and by flag.
    /// </summary>
    public class BELLATORPropertyTypes : Valnoria.BusinessObjects.CustomCollection
    {
        /// <summary>
        /// Holds each item's ID as of its add. It is emptied only by ClearCache and is not updated
        /// when an item's ID changes.
        /// </summary>
        Dictionary<string, BELLATORPropertyType> propertyTypeHash = new Dictionary<string, BELLATORPropertyType>();

        public BELLATORPropertyTypes()
        {
            this.ItemType = typeof(BELLATORPropertyType);
            this.ItemAdded += new EventHandler(BELLATORPropertyTypes_ItemAdded);
        }

        public new BELLATORPropertyType this[int index]
        {
            get { return (BELLATORPropertyType)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORPropertyTypes GetChanges()
        {
            return (BELLATORPropertyTypes)base.GetChanges();
        }

        /// <summary>
        /// Unlike the derivation-type list, this handler has no try/catch, so a sender that is not
        /// an BELLATORPropertyType, or an item whose ID is null, throws out of the add.
        /// </summary>
        void BELLATORPropertyTypes_ItemAdded(object sender, EventArgs e)
        {
            BELLATORPropertyType prop = sender as BELLATORPropertyType;
            // When an ID is already present, the earlier item stays, and the later one is
            // reachable only by index or scan.
            if (!propertyTypeHash.ContainsKey(prop.ID))
                propertyTypeHash.Add(prop.ID, prop);
        }
        /// <summary>
        /// Returns null for a null ID or an ID not in the dictionary, and never throws for a
        /// missing key.
        /// </summary>
        public BELLATORPropertyType getPropertyTypeForID(string PropID)
        {
            if (PropID != null && propertyTypeHash.ContainsKey(PropID))
            {
                return this.propertyTypeHash[PropID];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Walks the items in enumeration order and adds each one whose IsDataArray equals the
        /// argument to a new collection. The result is empty, never null, when nothing matches.
        /// </summary>
        public BELLATORPropertyTypes FilterPropertyTypesByDataArray(bool isDataArray)
        {
            BELLATORPropertyTypes pts = new BELLATORPropertyTypes();
            IEnumerator enumGen = this.GetEnumerator();
            while (enumGen.MoveNext())
            {
                BELLATORPropertyType pt = enumGen.Current as BELLATORPropertyType;
                // An entry that is not an BELLATORPropertyType becomes null through "as" and throws
                // NullReferenceException on this line.
                if (pt.IsDataArray == isDataArray)
                    pts.Add(pt);
            }
            return pts;
        }

        /// <summary>
        /// Scans for the first item whose ID equals the argument, without using the dictionary. It
        /// returns false both when no item has that ID and when the item's flag is false.
        /// </summary>
        public bool IsDataArrayFromID(string propertyId)
        {
            IEnumerator enumGen = GetEnumerator();
            while (enumGen.MoveNext())
            {
                BELLATORPropertyType pt = enumGen.Current as BELLATORPropertyType;
                if (pt.ID == propertyId)
                {
                    if (pt.IsDataArray)
                        return true;
                    else
                        return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first item whose PropertyType is equal by case-sensitive string comparison,
        /// so "Density" does not match "density". Returns null when none matches.
        /// </summary>
        public BELLATORPropertyType GetPropertyTypeByName(string propertytype)
        {
            IEnumerator enumGen = GetEnumerator();
            while (enumGen.MoveNext())
            {
                BELLATORPropertyType pt = enumGen.Current as BELLATORPropertyType;
                if (pt.PropertyType == propertytype)
                {
                    return pt;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the base cache first, then the ID dictionary, so getPropertyTypeForID returns
        /// null for every ID until items are added again.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (propertyTypeHash != null) propertyTypeHash.Clear();
        }
    }
}
