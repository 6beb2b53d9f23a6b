/*
 * Maps one grouped property value row, keyed by a GUID string, between database records and an
 * object, plus a typed collection for holding such rows. CopyRecord loads columns through the
 * setters. Those setters call SetDirtyFlag, and for Direction and Derivation they also pass a
 * non-empty previous value to MarkForUpdation. SetData then copies the current values into command
 * parameters matched by name. BELLATORSiteComponentGroupPropertyValues narrows the base
 * CustomCollection to this element type for indexing and change retrieval.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTableAttribute("SiteComponentGroupPropertyValue")]
    public class BELLATORSiteComponentGroupPropertyValue : BaseObject
    {
        private string _id;
        private string _siteComponentPropertyID;
        private string _propertyValue;
        private string _modeID;
        private string _direction;
        private string _derivation;
        private string _histTagID;
        private string _userID = "";
        private string _timeID = "";

        /// <summary>
        /// The new GUID key goes through the ID setter, so SetDirtyFlag("ID") is already called at
        /// construction.
        /// </summary>
        public BELLATORSiteComponentGroupPropertyValue()
        {
            ID = Guid.NewGuid().ToString();
        }

        #region Public Members

        [SymDataFieldAttribute("ID", "ID", "ID", false, 0)]
        [SymKeyFieldAttribute("ID")]
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                base.SetDirtyFlag("ID");
            }
        }

        [SymDataFieldAttribute("SiteComponentPropertyID", "SiteComponentPropertyID", "SiteComponentPropertyID", false, 0)]
        public string SiteComponentPropertyID
        {
            get
            {
                return _siteComponentPropertyID;
            }
            set
            {
                _siteComponentPropertyID = value;
                base.SetDirtyFlag("SiteComponentPropertyID");
            }
        }

        [SymDataFieldAttribute("PropertyValue", "PropertyValue", "SID_PROPERTYVALUE", true, 2, Globals.Enums.DisplayTypes.NormalField, Globals.Enums.DisplayEditTypes.EditModeOff)]
        public string PropertyValue
        {
            get
            {
                return _propertyValue;
            }
            set
            {
                _propertyValue = value;
                base.SetDirtyFlag("PropertyValue");
            }
        }

        /// <summary>
        /// Here ModeID is a string, unlike the bool ModeID of BELLATORSiteComponentGroupProperty,
        /// and CopyRecord casts the column to string.
        /// </summary>
        [SymForeignKeyFieldAttribute("ModeID", typeof(BELLATORModes), "ModeName", "ModeId")]
        [SymDataFieldAttribute("ModeID", "ModeID", "SID_MODE", true, 0, Globals.Enums.DisplayTypes.LookUpField, Globals.Enums.DisplayEditTypes.EditModeOff)]
        public string ModeID
        {
            get
            {
                return _modeID;
            }
            set
            {
                _modeID = value;
                base.SetDirtyFlag("ModeID");
            }
        }

        [SymForeignKeyFieldAttribute("Direction", typeof(BELLATORPropertyDirections), "Direction", "ID")]
        [SymDataFieldAttribute("Direction", "Direction", "SID_I/O", true, 3, Globals.Enums.DisplayTypes.LookUpField, Globals.Enums.DisplayEditTypes.EditModeOn, 0.4)]
        public string Direction
        {
            get
            {
                return _direction;
            }
            set
            {
				// The previous direction reaches MarkForUpdation only when non-empty. Since
				// _direction starts null, the first assignment records nothing, and a later change
				// from "A" to "B" passes "A" with the current tick count.
				if (_direction != null && _direction != "")
				{
					base.MarkForUpdation("Direction", "Direction", DateTime.Now.Ticks, _direction);
				}
				_direction = value;
                base.SetDirtyFlag("Direction");
            }
        }

        [SymForeignKeyFieldAttribute("Derivation", typeof(BELLATORPropertyDerivationTypes), "DerivationType", "ID")]
        [SymDataFieldAttribute("Derivation", "Derivation", "SID_INPUTSOURCE", true, 4, Globals.Enums.DisplayTypes.LookUpField, Globals.Enums.DisplayEditTypes.EditModeOn, 0.4)]
        public string Derivation
        {
            get
            {
                return _derivation;
            }
            set
            {
				// Same old-value rule as Direction: a null or empty previous derivation is not
				// recorded.
				if (_derivation != null && _derivation != "")
				{
					base.MarkForUpdation("Derivation", "Derivation", DateTime.Now.Ticks , _derivation);
				}
				_derivation = value;
                base.SetDirtyFlag("Derivation");
            }
        }

        [SymDataFieldAttribute("UID", "UserID", "User ID", false, 0, Globals.Enums.DisplayTypes.NormalField, Globals.Enums.DisplayEditTypes.EditModeOff)]
        [SymUserFieldAttribute("UID")]
        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                // Filled from the UID column in CopyRecord. SetData has no UID case, so a UID
                // parameter keeps its existing value, or becomes DBNull if that was null.
                _userID = value;
            }
        }

        [SymDataFieldAttribute("TID", "TimeID", "Time ID", false, 0, Globals.Enums.DisplayTypes.NormalField, Globals.Enums.DisplayEditTypes.EditModeOff)]
        [SymTimeFieldAttribute("TID")]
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
        #endregion

        #region Base Class Implementations

        /// <summary>
        /// DBNull columns are skipped and keep the current value. Every named column must exist,
        /// and each non-null value must be a string, ModeID included, or the cast throws.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["SiteComponentPropertyID"] != DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
            if (drec["PropertyValue"] != DBNull.Value) PropertyValue = (string)drec["PropertyValue"];
            if (drec["ModeID"] != DBNull.Value) ModeID = (string)drec["ModeID"];
            if (drec["Direction"] != DBNull.Value) Direction = (string)drec["Direction"];
            if (drec["Derivation"] != DBNull.Value) Derivation = (string)drec["Derivation"];

            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Every '@' is stripped before the exact, case-sensitive match, so "@ModeID" and
                // "ModeID" both reach the ModeID case.
                string parameter = param.ParameterName.Replace("@", "");
                switch (parameter)
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "SiteComponentPropertyID":
                        param.Value = SiteComponentPropertyID;
                        break;
                    case "PropertyValue":
                        param.Value = PropertyValue;
                        break;
                    case "ModeID":
                        param.Value = ModeID;
                        break;
                    case "Derivation":
                        param.Value = Derivation;
                        break;
                    case "Direction":
                        param.Value = Direction;
                        break;
                    // TID is filled with the current local time in month-day-year, 24-hour form,
                    // not from TimeID.
                    case "TID":
                        DateTime d = DateTime.Now;
                        String s = d.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = s;
                        break;
                }
                // Null values, matched or not, become DBNull.Value, so an unset field such as a
                // never-assigned PropertyValue is sent as a database NULL.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }

        #endregion
    }

    public class BELLATORSiteComponentGroupPropertyValues : CustomCollection
    {
        public BELLATORSiteComponentGroupPropertyValues()
        {
            // Records the element type on the base collection.
            ItemType = typeof(BELLATORSiteComponentGroupPropertyValue);
        }

        /// <summary>
        /// The new indexer hides the base one and returns the typed element. Reading throws
        /// InvalidCastException if the base holds an item of another type at that index.
        /// </summary>
        public new BELLATORSiteComponentGroupPropertyValue this[int index]
        {
            get
            {
                return (BELLATORSiteComponentGroupPropertyValue)(base[index]);
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// The cast succeeds only when base.GetChanges returns a
        /// BELLATORSiteComponentGroupPropertyValues instance or null; any other collection type
        /// throws InvalidCastException.
        /// </summary>
        public new BELLATORSiteComponentGroupPropertyValues GetChanges()
        {
            return (BELLATORSiteComponentGroupPropertyValues)base.GetChanges();
        }
    }

}
