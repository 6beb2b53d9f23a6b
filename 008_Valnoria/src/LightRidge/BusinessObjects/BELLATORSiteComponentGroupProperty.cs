/*
 * Maps one grouped site-component property row between database records and an object that also
 * answers the IProperty interface. CopyRecord pulls columns into the properties through their
 * public setters. Those setters call SetDirtyFlag, and several also hand the previous value to
 * MarkForUpdation. SetData later pushes the current values into command parameters matched by
 * name. Each instance owns a collection of qualifier values, which
 * GetGrpPropQualifierValuesForQualifierID filters by qualifier ID. Many IProperty members return
 * fixed null or false answers, and the UI unit lookup depends on BELLATORModel.ChildModel being
 * loaded.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTableAttribute("SiteComponentGroupedProperties")]
    public class BELLATORSiteComponentGroupProperty : BaseObject,IProperty
    {
        /// <summary>
        /// A new instance gets a fresh GUID string as its key. Because the assignment goes through
        /// the GroupPropertyID setter, SetDirtyFlag is also called for that field at construction
        /// time.
        /// </summary>
        public BELLATORSiteComponentGroupProperty()
        {
            GroupPropertyID = Guid.NewGuid().ToString();
            _QualifierValues = new BELLATORSiteGroupPropertyQualifierValues();
        }

        #region Fields

        /// <summary>
        /// Backing field for GroupPropertyID, not for PropertyID; the latter is stored in
        /// _propertyID.
        /// </summary>
        private string _propID = "";
        private string _name = "";
        private string _description = "";
        /// <summary>
        /// Backing field for SiteComponentPropID.
        /// </summary>
        private string _componentID = "";
        private string _direction;
        private string _derivation;
        private string _uomTypeID = "";
        /// <summary>
        /// ModeID defaults to true, so an object never loaded from a record reports that mode until
        /// it is set.
        /// </summary>
        private bool _modeID = true;
        private string _uom = "";
        private string _lookUpPropertiesID = "";
        private string _propertyID = "";
        /// <summary>
        /// Unlike most string fields here, this one starts null rather than empty. HistTagID and
        /// its SetData parameter therefore stay null, and are sent as DBNull, unless a record or
        /// caller supplies a value.
        /// </summary>
        private string _histTagID;
        private string _masterPropertyID = "";
        private BELLATORSiteGroupPropertyQualifierValues _QualifierValues = new BELLATORSiteGroupPropertyQualifierValues();
        private string _userID = "";
        private string _timeID = "";
        
        #endregion
        #region Public Members
        /// <summary>
        /// The key column. CopyRecord overwrites the constructor's GUID only when the record's
        /// value is not DBNull.
        /// </summary>
        [SymKeyFieldAttribute("GroupPropertyID")]
        [SymDataFieldAttribute("GroupPropertyID", "GroupPropertyID", "GroupPropertyID", false, 0)]
        public string GroupPropertyID
        {
            get
            {
                return _propID;
            }
            set
            {
                _propID = value;
                base.SetDirtyFlag("GroupPropertyID");
            }
        }

        [SymDataFieldAttribute("AttributeName", "AttributeName", "SID_ATTRIBUTENAME", true, 0, Globals.Enums.DisplayTypes.NormalField, Globals.Enums.DisplayEditTypes.EditModeOn, 0.4)]
        public string AttributeName
        {
            get
            {
                return _name;
            }
            set
            {
				// The previous name is passed to MarkForUpdation only when it is non-empty. The
				// first assignment onto the initial empty string, for example from CopyRecord on a
				// fresh object, records nothing. Changing "A" to "B" afterwards passes "A" with
				// the current tick count.
				if (_name != null && _name != "")
				{
					base.MarkForUpdation("AttributeName", "AttributeName", DateTime.Now.Ticks , _name);
				}
				_name = value;
                base.SetDirtyFlag("AttributeName");
            }
        }

        [SymDataFieldAttribute("AttributeDescription", "AttributeDescription", "SID_ATTRIBUTEDESCRIPTION", true, 1, Globals.Enums.DisplayTypes.NormalField, Globals.Enums.DisplayEditTypes.EditModeOn , 0.5)]
        public string AttributeDescription
        {
            get
            {
                return _description;
            }
            set
            {
				// Same rule as AttributeName: the old description goes to MarkForUpdation only if
				// it was non-empty.
				if (_description != null && _description != "")
				{
					base.MarkForUpdation("AttributeDescription", "AttributeDescription", DateTime.Now.Ticks, _description);
				}
				_description = value;
                base.SetDirtyFlag("AttributeDescription");
            }
        }

        [SymDataFieldAttribute("HistTagID", "HistTagID", "SID_HISTTAG", true, 2, Globals.Enums.DisplayTypes.NormalField, Globals.Enums.DisplayEditTypes.EditModeOff)]
        public string HistTagID
        {
            get
            {
                return _histTagID;
            }
            set
            {
                // This setter does not call SetDirtyFlag, so changing HistTagID alone raises no
                // dirty flag.
                _histTagID = value;
            }
        }

        [SymForeignKeyFieldAttribute("SiteComponentPropID", typeof(BELLATORSiteComponentProperties), "Name", "ID")]
        [SymDataFieldAttribute("SiteComponentPropID", "SiteComponentPropID", "SiteComponentPropID", false, 3, Globals.Enums.DisplayTypes.NormalField, Globals.Enums.DisplayEditTypes.EditModeOn)]
        public string SiteComponentPropID
        {
            get
            {
                return _componentID;
            }
            set
            {
                // No SetDirtyFlag call here, so this value changes without any dirty flag.
                _componentID = value;
            }
        }

        [SymForeignKeyFieldAttribute("UOM", typeof(LRRUOMs), "Name", "ID")]
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymDataFieldAttribute("UOM", "UOM", "SID_UOMNAME", false, 3, Globals.Enums.DisplayTypes.LookUpField, Globals.Enums.DisplayEditTypes.EditModeOn,0.4)]
        public string UOM
        {
            get
            {
                return _uom;
            }
            set
            {
				// The old UOM is handed to MarkForUpdation only when non-empty, the same pattern
				// as the name fields.
				if (_uom != null && _uom != "")
				{
					base.MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
				}
				_uom = value;
                base.SetDirtyFlag("UOM");
            }
        }

        [SymDataFieldAttribute("UOMTypeID", "UOMTypeID", "SID_UOM_TYPE", false, 4, Globals.Enums.DisplayTypes.LookUpField, Globals.Enums.DisplayEditTypes.EditModeOn, 0.4)]
        [SymForeignKeyFieldAttribute("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        public string UOMTypeID
        {
            get
            {
                return _uomTypeID;
            }
            set
            {
				// The old UOM type goes to MarkForUpdation only when it was non-empty, so the
				// first value set over the initial empty string is not recorded.
				if (_uomTypeID != null && _uomTypeID != "")
				{
					base.MarkForUpdation("UOMTypeID", "UOMTypeID", DateTime.Now.Ticks, _uomTypeID);
				}
				_uomTypeID = value;
                base.SetDirtyFlag("UOMTypeID");
            }
        }

        [SymDataFieldAttribute("ModeID", "ModeID", "SID_MODE", true, 5, Globals.Enums.DisplayTypes.BoolField, Globals.Enums.DisplayEditTypes.EditModeOn, 0.2)]
        public bool ModeID
        {
            get
            {
                return _modeID;
            }
            set
            {
				// Unlike the string fields, the old value is always passed to MarkForUpdation,
				// including on the first assignment from the default true. CopyRecord therefore
				// marks this field on every load where ModeID is not DBNull.
				base.MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks,_modeID);
				
				_modeID = value;
                base.SetDirtyFlag("ModeID");
            }
        }

        [SymDataFieldAttribute("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 11, Globals.Enums.DisplayTypes.NormalField, Globals.Enums.DisplayEditTypes.EditModeOn, 0.2)]
        public string LookUpPropertiesID
        {
            get
            {
                return _lookUpPropertiesID;
            }
            set
            {
                _lookUpPropertiesID = value;
                base.SetDirtyFlag("LookUpPropertiesID");
            }
        }

        [SymDataFieldAttribute("PropertyID", "PropertyID", "PropertyID", false, 2, Globals.Enums.DisplayTypes.NormalField,Globals.Enums.DisplayEditTypes.EditModeOn,0.5)]
        public string PropertyID
        {
            get
            {
                return _propertyID;
            }
            set
            {
                _propertyID = value;
                base.SetDirtyFlag("PropertyID");
            }
        }

        /// <summary>
        /// If this property is set to null, GetGrpPropQualifierValuesForQualifierID throws when it
        /// reads Count.
        /// </summary>
        [SymChildData("GroupPropertyID", typeof(BELLATORSiteGroupPropertyQualifierValues), "SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID", typeof(BELLATORSiteGroupPropertyQualifierValue))]
        public BELLATORSiteGroupPropertyQualifierValues GroupPptiesQualifierValues
        {
            get
            {
                return _QualifierValues;
            }
            set
            {
                _QualifierValues = value;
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
                // parameter keeps whatever value it already had, or becomes DBNull if that was
                // null.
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
                // Holds the loaded TID text only. SetData ignores it and writes the current time
                // for TID instead.
                _timeID = value;
            }
        }

        [SymDataFieldAttribute("MasterPropID", "MasterPropID", "MasterPropID", false, 14, Globals.Enums.DisplayTypes.LookUpField, Globals.Enums.DisplayEditTypes.EditModeOn, 0.4)]
        public string MasterPropID
        {
            get
            {
                return _masterPropertyID;
            }
            set
            {
                _masterPropertyID = value;
                base.SetDirtyFlag("MasterPropID");
            }
        }

        /// <summary>
        /// IsDynamic carries no mapping attribute and is neither read in CopyRecord nor written in
        /// SetData, so it exists only in memory.
        /// </summary>
        private bool _isDynamic = false;
        public bool IsDynamic
        {
            get
            {
                return _isDynamic;
            }
            set
            {
                _isDynamic = value;
            }
        }

        #endregion

        #region Base Class Implementations

        /// <summary>
        /// Reads each column by name and skips DBNull, leaving the field's current value in place,
        /// such as the constructor GUID or the initial empty string. The record must contain every
        /// named column. Each non-null value must be of the cast type: bool for ModeID and string
        /// for the rest, or the cast throws InvalidCastException.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            // Values go through the public setters, so loading also runs SetDirtyFlag and
            // MarkForUpdation as each setter dictates.
            if (drec["GroupPropertyID"] != DBNull.Value) GroupPropertyID = (string)drec["GroupPropertyID"];
            if (drec["AttributeName"] != DBNull.Value) AttributeName = (string)drec["AttributeName"];
            if (drec["AttributeDescription"] != DBNull.Value) AttributeDescription = (string)drec["AttributeDescription"];
            if (drec["SiteComponentPropID"] != DBNull.Value) SiteComponentPropID = (string)drec["SiteComponentPropID"];
            if (drec["UOMTypeID"] != DBNull.Value) UOMTypeID = (string)drec["UOMTypeID"];
            if (drec["ModeID"] != DBNull.Value) ModeID = (bool)drec["ModeID"];
            if (drec["UOM"] != DBNull.Value) UOM = (string)drec["UOM"];
            if (drec["LookUpPropertiesID"] != DBNull.Value) LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
            if (drec["PropertyID"] != DBNull.Value) PropertyID = (string)drec["PropertyID"];
            if (drec["HistTagID"] != DBNull.Value) HistTagID = (string)drec["HistTagID"];
            if (drec["MasterPropID"] != DBNull.Value) MasterPropID = (string)drec["MasterPropID"];

            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Replace removes every '@', so "@UOM" and "UOM" both hit the UOM case. Matching
                // is exact and case-sensitive, so any other name falls through and keeps its
                // value.
                string parameter = param.ParameterName.Replace("@", "");
                switch (parameter)
                {
                    case "GroupPropertyID":
                        param.Value = GroupPropertyID;
                        break;
                    case "AttributeName":
                        param.Value = AttributeName;
                        break;
                    case "AttributeDescription":
                        param.Value = AttributeDescription;
                        break;
                    case "SiteComponentPropID":
                        param.Value = SiteComponentPropID;
                        break;
                    case "UOMTypeID":
                        param.Value = UOMTypeID;
                        break;
                    case "ModeID":
                        param.Value = ModeID;
                        break;
                    case "UOM":
                        param.Value = UOM;
                        break;
                    case "LookUpPropertiesID":
                        param.Value = LookUpPropertiesID;
                        break;
                    case "PropertyID":
                        param.Value = PropertyID;
                        break;
                    case "HistTagID":
                        param.Value = HistTagID;
                        break;
                    case "MasterPropID":
                        param.Value = MasterPropID;
                        break;
                    case "TID":
                        // TID is stamped with the current local time in month-day-year, 24-hour
                        // form rather than taken from the TimeID property, so every save writes a
                        // fresh time string.
                        DateTime d = DateTime.Now;
                        String s = d.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = s;
                        break;

                }
                // Runs for every parameter, matched or not: a null .NET value becomes DBNull.Value
                // so the provider sends a database NULL.
                if (param.Value == null) param.Value = DBNull.Value;
            }

        }

        #endregion

        /// <summary>
        /// Returns null when the owned collection is empty, but a new and possibly empty collection
        /// when it has items and none match. Matching uses string ==, so it is ordinal and
        /// case-sensitive; a null argument matches only items whose LookUpQualifierID is null. The
        /// owned collection is not modified.
        /// </summary>
        public BELLATORSiteGroupPropertyQualifierValues GetGrpPropQualifierValuesForQualifierID( string sLookUpQualifierID )
        {
            if ( _QualifierValues.Count == 0 )
                return null;
            BELLATORSiteGroupPropertyQualifierValues firedPropValues = new BELLATORSiteGroupPropertyQualifierValues();
            foreach ( BELLATORSiteGroupPropertyQualifierValue val in _QualifierValues )
            {
                if ( val.LookUpQualifierID == sLookUpQualifierID )
                {
                    firedPropValues.Add(val);
                }
            }
            return firedPropValues;
        }

        #region IProperty Members

        public string GetName()
        {
            return this.AttributeName;
        }

        /// <summary>
        /// The ID reported to IProperty callers is LookUpPropertiesID, not the GroupPropertyID key.
        /// </summary>
        public string GetID()
        {
            return this.LookUpPropertiesID;
        }

        public string GetMasterPropertyID()
        {
            return this.MasterPropID;
        }

        /// <summary>
        /// Data type and UI precision are not held by this class, so both report null.
        /// </summary>
        public string GetDataType()
        {
            return null;
        }

        public string GetUIPrecision()
        {
            return null;
        }

        public string GetUOMType()
        {
            return this.UOMTypeID;
        }

        public string GetUOM()
        {
            return this.UOM;
        }

        /// <summary>
        /// Resolves the display unit for this property's UOM type under the project's configured
        /// user-interface measurement system. It relies on BELLATORModel.ChildModel, its project
        /// configuration and its measurement-system definitions all being loaded, and would throw
        /// if any were null.
        /// </summary>
        public string GetUIUOMID()
        {
            BELLATORProjectConfiguration obj = LightRidge.BusinessObjects.BELLATORModel.ChildModel.BELLATORProjConfigObj;
            return LightRidge.BusinessObjects.BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(obj.MeasurementSystemUserInterfaceID, this.UOMTypeID);
        }

        /// <summary>
        /// PropertyID is what IProperty callers receive as the property type.
        /// </summary>
        public string GetPropertyType()
        {
            return this.PropertyID;
        }

        /// <summary>
        /// The mode definition, trended, recorded and tracked queries all report false for this
        /// type, and SetRecorded and SetTrended ignore their argument.
        /// </summary>
        public bool GetModeDefinition()
        {
            return false;
        }

        public void SetRecorded(bool recordedState)
        {

        }

        public void SetTrended(bool trendedState)
        {

        }

        /// <summary>
        /// The collection and value lookups here return null, so IProperty callers must handle a
        /// null result for a grouped property.
        /// </summary>
        public Valnoria.BusinessObjects.CustomCollection GetPropertyValues()
        {
            return null;
        }

        public Valnoria.BusinessObjects.CustomCollection GetGroupProperties()
        {
            return null;
        }

        public Valnoria.BusinessObjects.BaseObject GetPropertyValueForMode(string Mode)
        {
            return null;
        }

        public bool GetTrended()
        {
            return false;
        }

        public event EventHandler IsTrackChanged;

        public event EventHandler IsTrendedChanged;

        public event EventHandler IsTrackedChanged;

        public bool GetRecordedValue()
        {
            return false;
        }

        public bool GetIsTrackedValue()
        {
            return false;
        }

        /// <summary>
        /// Conditional formats are not stored. Getters return null and setters discard the value,
        /// for both this property and ConditionalFormatXML.
        /// </summary>
        public ConditionalFormats ConditionalFormatsObj
        {
            get
            {
                return null;
            }
            set
            {
                
            }
        }

        public byte[] ConditionalFormatXML
        {
            get
            {
                return null;
            }
            set
            {
                
            }
        }
        #endregion
    }
}
