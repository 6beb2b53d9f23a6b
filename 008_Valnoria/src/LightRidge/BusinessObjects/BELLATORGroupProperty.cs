/*
 * Maps one row of the GroupedProperties table to this object and back. CopyRecord fills the
 * properties from a data record by column name. SetData writes them into command parameters whose
 * names, with any "@" removed, match the same column names. Most setters pass the column name to
 * SetDirtyFlag, and several first hand the previous non-empty value to MarkForUpdation with the
 * current tick count. Because CopyRecord assigns through these setters, loading a row makes the
 * same tracking calls as an edit.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;


namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("GroupedProperties")]
    public class BELLATORGroupProperty : BaseObject
    {
        /// <summary>
        /// _direction and _derivation have no initializer, so they stay null until assigned, and
        /// SetData then sends DBNull for them.
        /// </summary>
        private string _direction;
        private string _derivation;
        private bool _QualifierExist;
        /// <summary>
        /// Empty only briefly: the constructor replaces it with a new GUID string.
        /// </summary>
        private string _propID = "";
        private string _name = "";
        private string _description = "";
        /// <summary>
        /// Backs MasterPropertyID despite its field name.
        /// </summary>
        private string _componentID = "";
        private string _masterPropertyUOMTypeID = "";
        /// <summary>
        /// Defaults to true, so a row whose ModeID column is DBNull leaves ModeID true after
        /// CopyRecord.
        /// </summary>
        private bool _modeID = true;
        private string _lookUpPropertiesID = "";
        private string _propertyID = "";
        private string _userID = "";
        private string _timeID = "";
        private string _modelInputImportance = "";

        public BELLATORGroupProperty()
        {
            // Assigned through the setter, so a new object is already flagged dirty on
            // GroupPropertyID; CopyRecord overwrites this GUID when the row's key is not DBNull.
            GroupPropertyID = Guid.NewGuid().ToString();
        }

        [SymKeyField("GroupPropertyID")]
        [SymDataField("GroupPropertyID", "GroupPropertyID", "GroupPropertyID", false,
            0, DisplayTypes.Invisible, DisplayEditTypes.Invisible)]
        public string GroupPropertyID
        {
            get
            {
                return _propID;
            }
            set
            {
                
                // The key setter records no previous value through MarkForUpdation; only the dirty
                // flag notes the change.
                _propID = value;
                this.SetDirtyFlag("GroupPropertyID");
            }
        }

        [SymDataField("AttributeName", "AttributeName", "SID_ATTRIBUTENAME", true,
            1, DisplayTypes.Invisible, DisplayEditTypes.Text, 0.4, true)]
        public string AttributeName
        {
            get
            {
                return _name;
            }
            set
            {
                // The old value goes to MarkForUpdation only when it is non-empty. On a new object
                // _name is "", so setting "Flow" only sets the dirty flag, and a later change to
                // "Rate" passes "Flow" as the previous value.
                if (_name != null && _name != "")
                {
                    this.MarkForUpdation("AttributeName", "AttributeName", DateTime.Now.Ticks, _name);
                }
                _name = value;
                this.SetDirtyFlag("AttributeName");
            }
        }

        [SymDataField("AttributeDescription", "AttributeDescription", "SID_ATTRIBUTEDESCRIPTION", true,
            2, DisplayTypes.Invisible, DisplayEditTypes.Text, 0.5)]
        public string AttributeDescription
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != null && _description != "")
                {
                    this.MarkForUpdation("AttributeDescription", "AttributeDescription", DateTime.Now.Ticks, _description);
                }
                _description = value;
                this.SetDirtyFlag("AttributeDescription");
            }
        }
       [SymDataField("MasterPropertyID", "MasterPropertyID", "MasterPropertyID", false,
            3, DisplayTypes.Invisible, DisplayEditTypes.Text)]
        [SymForeignKeyField("MasterPropertyID", typeof(BELLATORMasterProperties), "Name", "PropID")]
        public string MasterPropertyID
        {
            get
            {
                return _componentID;
            }
            set
            {
                // Stores the value only, with no dirty flag or MarkForUpdation call, unlike most
                // setters in this class.
                _componentID = value;
            }
        }

       [SymDataField("UOMTypeID", "MasterPropertyUOMTypeID", "SID_UOM_TYPE", false,
           4, DisplayTypes.DisplayText, DisplayEditTypes.Text, 0.4)]

        [SymForeignKeyField("UOMTypeID",typeof(LRRUOMTypes),"Name", "UOMTypeID")]
        public string MasterPropertyUOMTypeID
        {
            get
            {
                return _masterPropertyUOMTypeID;
            }
            set
            {
                if (_masterPropertyUOMTypeID != null && _masterPropertyUOMTypeID != "")
                {
                    // Tracking uses the column name "UOMTypeID" rather than the property name, the
                    // same name CopyRecord reads and SetData matches.
                    this.MarkForUpdation("UOMTypeID", "MasterPropertyUOMTypeID", DateTime.Now.Ticks, _masterPropertyUOMTypeID);
                }
                _masterPropertyUOMTypeID = value;
                this.SetDirtyFlag("UOMTypeID");
            }
        }

        [SymDataField("ModeID", "ModeID", "SID_MODES", false,
            11, DisplayTypes.CheckBox, DisplayEditTypes.Text, 0.2)]
        public bool ModeID
        {
            get
            {
                return _modeID;
            }
            set
            {
                // A bool has no empty state to test, so every assignment passes the old value to
                // MarkForUpdation. That includes the first load in CopyRecord, which passes true
                // on a new object.
                this.MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                _modeID = value;
                this.SetDirtyFlag("ModeID");
            }
        }

        [SymForeignKeyField("DirectionType",typeof(BELLATORPropertyDirections),"Direction", "ID")]
        [SymDataField("DirectionType", "Direction", "SID_DIRECTION", true,
            12, DisplayTypes.DisplayText, DisplayEditTypes.Text, 0.4)]
        public string Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                if (_direction != null && _direction != "")
                {
                    this.MarkForUpdation("DirectionType", "Direction", DateTime.Now.Ticks, _direction);
                }
                _direction = value;
                // Flagged under the column name "DirectionType", which differs from the property
                // name Direction.
                this.SetDirtyFlag("DirectionType");
            }
        }

        [SymForeignKeyField("DerivationType",typeof(BELLATORPropertyDerivationTypes),"DerivationType", "ID")]
        [SymDataField("DerivationType", "Derivation", "SID_DERIVATIONTYPE", true,
            13, DisplayTypes.DisplayText, DisplayEditTypes.Text, 0.4)]
        public string Derivation
        {
            get
            {
                return _derivation;
            }
            set
            {
                // Sets the dirty flag but, unlike Direction, never calls MarkForUpdation.
                _derivation = value;
                this.SetDirtyFlag("DerivationType");
            }
        }

        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false,
            11, DisplayTypes.Invisible, DisplayEditTypes.Text, 0.2)]
        public string LookUpPropertiesID
        {
            get
            {
                return _lookUpPropertiesID;
            }
            set
            {
                 _lookUpPropertiesID = value;
                 this.SetDirtyFlag("LookUpPropertiesID");
            }
        }

      [SymDataField("PropertyID", "PropertyID", "PropertyID", false,
            2, DisplayTypes.Invisible, DisplayEditTypes.Text, 0.5)]
        public string PropertyID
        {
            get
            {
                return _propertyID;
            }
            set
            {
                _propertyID = value;
                this.SetDirtyFlag("PropertyID");
            }
        }

        [SymDataField("QualifierExists", "QualifierExists", "SID_QUALIFIEREXISTS", false,
            3, DisplayTypes.CheckBox, DisplayEditTypes.Text)]
        public bool QualifierExists
        {
            get
            {
                return _QualifierExist;
            }
            set
            {
                _QualifierExist = value;
                this.SetDirtyFlag("QualifierExists");
            }
        }

        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false,
            0, DisplayTypes.Invisible, DisplayEditTypes.Invisible)]
        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                // Stores the value only. SetData has no case for UID, so that parameter keeps its
                // existing value, or becomes DBNull if that value is null.
                _userID = value;
            }
        }

       [SymDataField("TID", "TimeID", "Time ID", false,
            0, DisplayTypes.Invisible, DisplayEditTypes.Invisible)]
        
        [SymTimeField("TID")]
        public string TimeID
        {
            get
            {
                return _timeID;
            }
            set
            {
                // This value is not what SetData sends; the TID parameter is given the current
                // time instead.
                _timeID = value;
            }
        }
        [SymForeignKeyField("TagImportanceID", typeof(BELLATORTagImportances), new string[] { "Type", "Description" }, "ID", true)]
        [SymDataField("ModelInputImportance", "ModelInputImportance", "SID_MODEL_INPUT_IMPORTANCE", true,
           20, DisplayTypes.DisplayText, DisplayEditTypes.Text, 0.4, true)]
        public string ModelInputImportance
        {
            get
            {
                return _modelInputImportance;
            }
            set
            {
                // Only the empty string counts as having no previous value here; the field starts
                // as "", so a first assignment skips MarkForUpdation.
                if (_modelInputImportance != "")
                {
                    this.MarkForUpdation("ModelInputImportance", "ModelInputImportance", System.DateTime.Now.Ticks, _modelInputImportance);
                }
                _modelInputImportance = value;
                this.SetDirtyFlag("ModelInputImportance");
            }
        }
       #region Data Record
        /// <summary>
        /// Reads each column by name and skips DBNull, so those properties keep their current
        /// values: the constructor GUID, "", null, true or false. The casts require string and bool
        /// runtime types; any other type throws InvalidCastException.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            // Loading the key first replaces the GUID generated by the constructor.
            if (drec["GroupPropertyID"] != DBNull.Value) GroupPropertyID = (string)drec["GroupPropertyID"];
            if (drec["AttributeName"] != DBNull.Value) AttributeName = (string)drec["AttributeName"];
            if (drec["AttributeDescription"] != DBNull.Value) AttributeDescription = (string)drec["AttributeDescription"];
            if (drec["MasterPropertyID"] != DBNull.Value) MasterPropertyID = (string)drec["MasterPropertyID"];
            if (drec["UOMTypeID"] != DBNull.Value) MasterPropertyUOMTypeID = (string)drec["UOMTypeID"];
            // Even on a fresh object this calls MarkForUpdation, because the ModeID setter has no
            // empty-value check.
            if (drec["ModeID"] != DBNull.Value) ModeID = (bool)drec["ModeID"];
            if (drec["DirectionType"] != DBNull.Value) Direction =(string)drec["DirectionType"];
            if (drec["DerivationType"] != DBNull.Value) Derivation=(string)drec["DerivationType"];
            if (drec["LookUpPropertiesID"] != DBNull.Value) LookUpPropertiesID = (string)drec["LookUpPropertiesID"]; 
            if (drec["PropertyID"] != DBNull.Value) PropertyID = (string)drec["PropertyID"];
            if (drec["QualifierExists"] != DBNull.Value) QualifierExists=(bool)drec["QualifierExists"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
            if (drec["ModelInputImportance"] != DBNull.Value) ModelInputImportance = (string)drec["ModelInputImportance"];
        }

        /// <summary>
        /// Fills each parameter whose name, stripped of "@", matches a column name handled below,
        /// then converts any null value to DBNull.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter iD in IParams)
            {
                // Replace removes every "@", so both "@AttributeName" and "AttributeName" match. A
                // name with no case, such as "UID", leaves the parameter's value unchanged.
                switch (iD.ParameterName.Replace("@", ""))
                {
                    case "GroupPropertyID":
                        iD.Value = GroupPropertyID;
                        break;
                    case "AttributeName":
                        iD.Value = AttributeName;
                        break;
                    case "AttributeDescription":
                        iD.Value = AttributeDescription;
                        break;
                    case "MasterPropertyID":
                        iD.Value = MasterPropertyID;
                        break;
                    // The parameter uses the column name UOMTypeID, which maps to the differently
                    // named MasterPropertyUOMTypeID property.
                    case "UOMTypeID":
                        iD.Value = MasterPropertyUOMTypeID;
                        break;
                    case "DirectionType":
                        iD.Value = Direction;
                        break;
                    case "DerivationType":
                        iD.Value = Derivation;
                        break;
                    case "LookUpPropertiesID":
                        iD.Value = LookUpPropertiesID;
                        break;
                    case "PropertyID":
                        iD.Value = PropertyID;
                        break;
                    case "ModeID":
                        iD.Value = ModeID;
                        break;
                    case "QualifierExists":
                        iD.Value = QualifierExists;
                        break;
                    case "TID":
                        // Local time formatted as two-digit month, day, four-digit year and
                        // 24-hour time, so the TimeID property loaded by CopyRecord is never
                        // written back.
                        DateTime now = DateTime.Now;
                        string TID = now.ToString("MM-dd-yyyy HH:mm:ss");
                        iD.Value = TID;
                        break;
                    case "ModelInputImportance":
                        iD.Value = ModelInputImportance;
                        break;

                }
                // Catches Direction or Derivation left unset, and any null string property or
                // unmatched parameter holding null, because data providers take DBNull.Value, not
                // null, for a database NULL.
                if (iD.Value == null)
                    iD.Value = DBNull.Value;
            }
        }
        #endregion
    }
}
