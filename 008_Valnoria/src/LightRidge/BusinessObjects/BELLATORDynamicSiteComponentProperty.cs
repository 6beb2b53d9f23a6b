/*
 * Maps one row of the DynamicSiteComponentProperties table to an object and exposes it through
 * IProperty. CopyRecord loads a data record through the public setters, and SetData copies the
 * properties back into command parameters matched by name. Most setters pass the previous
 * non-empty value to MarkForUpdation with DateTime.Now.Ticks before overwriting it, then call
 * SetDirtyFlag with the column name. Per-mode values sit in the Values child collection and are
 * looked up by ModeID in the methods below. Because loading goes through the setters, reading a
 * row triggers the same marking, dirty flags and change events as an edit made in code.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// The first argument of each SymDataField below is the column name, and it is the same name
    /// CopyRecord reads and SetData matches: UOMTypeID is stored under "UOMType".
    /// </summary>
    [SymDataTable("DynamicSiteComponentProperties")]
    public class BELLATORDynamicSiteComponentProperty : BaseObject, IProperty
    {
        /// <summary>
        /// The HistTagID property reads and writes _histTagId on a later line; _histTagID here is a
        /// different field.
        /// </summary>
        private string _id, _name, _description, _propertyID, _uom, _uomTypeID, _uomNamedType, _componentID;
        /// <summary>
        /// UserID and TimeID start as empty strings, not null, and CopyRecord replaces them only
        /// when the UID or TID column is not DBNull.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        private DateTime _effectivePlantTime;
        private string _histTagID, _effectiveHistMapTime;
        private string _propertyValue, _direction, _derivation, _type, _histTagId;
        private string _uiUomID, _dynamicCaseID;
        /// <summary>
        /// A new instance starts with ModeID true; CopyRecord overwrites it only when the ModeID
        /// column is non-null.
        /// </summary>
        private bool _modeID = true;
        private bool _isDerived = false;
        private BELLATORDynamicSiteComponentPropertyValues _values = new BELLATORDynamicSiteComponentPropertyValues();
        private bool _isTracked = false;
        private BELLATORDynamicSiteComponentGroupProperties _groupPpties = new BELLATORDynamicSiteComponentGroupProperties();
        private bool _isRecorded = false;
        private bool _isTrended = false;
        /// <summary>
        /// These are the backing delegates for the custom event accessors. IsTracked raises
        /// _IsTrackedChanged only on a real change, and IsTrended raises _IsTrendedChanged on every
        /// assignment.
        /// </summary>
        private PropertyChanged _PropertyChanged = null;
        private EventHandler _IsTrackedChanged = null;
        private EventHandler _IsTrendedChanged = null;
        private EventHandler _IsTrackChanged = null;

        public BELLATORDynamicSiteComponentProperty()
        {
            // Every new instance gets a fresh GUID string as its key, and the setter marks
            // "SiteComponentPropID" dirty at once. CopyRecord replaces this key when the row has
            // one.
            ID = Guid.NewGuid().ToString();
            _values = new BELLATORDynamicSiteComponentPropertyValues();
            _groupPpties = new BELLATORDynamicSiteComponentGroupProperties();
        }

        #region Properties

        [SymDataField("SiteComponentPropID", "ID", "Component Property ID")]
        [SymKeyField("SiteComponentPropID")]
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
                // Unlike Name and the other edited fields, the ID setter never calls
                // MarkForUpdation.
                SetDirtyFlag("SiteComponentPropID");
            }
        }

        [SymDataField("Name", "Name", "SID_ATTRIBUTENAME", true, 0, Enums.DisplayTypes.String, Enums.DisplayEditTypes.Normal)]
        public string Name
        {
            get { return _name; }
            set
            {
                // Only a previous non-empty name is handed to MarkForUpdation. For example, null
                // to "Pump" only sets the dirty flag, while "Pump" to "Pump A" first passes
                // "Pump".
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
                SetDirtyFlag("Name");
            }
        }

        [SymDataField("Description", "Description", "SID_ATTRIBUTEDESC", true, 1, Enums.DisplayTypes.String, Enums.DisplayEditTypes.Normal)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != null && _description != "")
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                _description = value;
                SetDirtyFlag("Description");
            }
        }

        [SymDataField("HistTagID", "HistTagID", "SID_HISTTAG", true, 5, Enums.DisplayTypes.String, Enums.DisplayEditTypes.Hidden)]
        public string HistTagID
        {
            get { return _histTagId; }
            set
            {
                if (_histTagId != null && _histTagId != "")
                    MarkForUpdation("HistTagID", "HistTagID", DateTime.Now.Ticks, _histTagId);
                _histTagId = value;
                SetDirtyFlag("HistTagID");
            }
        }
        [SymDataField("UOMType", "UOMTypeID", "SID_UOMTYPE", true, 2, Enums.DisplayTypes.ForeignKey, Enums.DisplayEditTypes.Normal, .4)]
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        public string UOMTypeID
        {
            get { return _uomTypeID; }
            set
            {
                // Assigning the value already held does nothing at all, not even a dirty flag.
                // Only a real change from a non-empty value passes the old ID to MarkForUpdation.
                if (_uomTypeID != value)
                {
                    if (_uomTypeID != null && _uomTypeID != "")
                        MarkForUpdation("UOMType", "UOMTypeID", DateTime.Now.Ticks, _uomTypeID);
                    _uomTypeID = value;
                    SetDirtyFlag("UOMType");
                }
            }
        }

        [SymDataField("UOM", "UOM", "SID_MODELUOM", true, 3, Enums.DisplayTypes.ForeignKey, Enums.DisplayEditTypes.Normal, .4)]
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        public string UOM
        {
            get { return _uom; }
            set
            {
                // This uses the same guard as Name, but without a same-value check: reassigning an
                // unchanged non-empty UOM still passes it to MarkForUpdation.
                if (_uom != null && _uom != "")
                    MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
                _uom = value;
                SetDirtyFlag("UOM");
            }
        }

        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 11, Enums.DisplayTypes.Bool, Enums.DisplayEditTypes.Normal, .2)]
        public bool ModeID
        {
            get { return _modeID; }
            set
            {
                // There is no guard, so every assignment passes the prior bool to MarkForUpdation,
                // including the first load in CopyRecord and a same-value write.
                MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                _modeID = value;
                SetDirtyFlag("ModeID");
            }
        }

        [SymDataField("ComponentID", "ComponentID", "Component Type Identifier", false, 1, Enums.DisplayTypes.String, Enums.DisplayEditTypes.Normal)]
        public string ComponentID
        {
            get { return _componentID; }
            // ComponentID is written straight to the field, with no MarkForUpdation and no dirty
            // flag. SetData still sends it.
            set { _componentID = value; }
        }

        [SymChildData("ID", typeof(BELLATORDynamicSiteComponentPropertyValues), "SiteComponentPropertyID", "SiteComponentPropertyID", typeof(BELLATORDynamicSiteComponentPropertyValue))]
        public BELLATORDynamicSiteComponentPropertyValues Values
        {
            // MethodImplOptions.Synchronized locks on this instance only while the reference is
            // read or swapped. The lookup methods below enumerate _values directly, without that
            // lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _values; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _values = value; }
        }

        [SymDataField("Type", "Type", "SID_SIMPLEGROUP", true, 14, Enums.DisplayTypes.ForeignKey, Enums.DisplayEditTypes.Normal, .4)]
        [SymForeignKeyField("Type", typeof(BELLATORPropertyTypes), "PropertyType", "ID")]

        public string Type
        {
            get { return _type; }
            set
            {
                if (_type != null && _type != "")
                    MarkForUpdation("Type", "Type", DateTime.Now.Ticks, _type);
                _type = value;
                SetDirtyFlag("Type");
            }
        }
        [SymDataField("PropertyID", "PropertyID", "PropertyID", false, 14, Enums.DisplayTypes.ForeignKey, Enums.DisplayEditTypes.Normal, .4)]
        public string PropertyID
        {
            get { return _propertyID; }
            set
            {
                // PropertyID only raises the dirty flag. No previous value is passed to
                // MarkForUpdation.
                _propertyID = value;
                SetDirtyFlag("PropertyID");
            }
        }

        [SymChildData("ID", typeof(BELLATORDynamicSiteComponentGroupProperties), "SiteComponentPropID", "SiteComponentPropID", typeof(BELLATORDynamicSiteComponentGroupProperty))]
        public BELLATORDynamicSiteComponentGroupProperties GroupPpties
        {
            get { return _groupPpties; }
            set { _groupPpties = value; }
        }

        [SymDataField("IsTracked", "IsTracked", "SID_ISRECORDED", true, 15, Enums.DisplayTypes.Bool, Enums.DisplayEditTypes.Normal, .2)]
        public bool IsTracked
        {
            get { return _isTracked; }
            set
            {
                // Only a real change marks the old value and raises IsTrackedChanged, for example
                // false to true. The dirty flag on the next lines is set even when the value is
                // unchanged.
                if (_isTracked != value)
                {
                    MarkForUpdation("IsTracked", "IsTracked", DateTime.Now.Ticks, _isTracked);
                    _isTracked = value;

                    if (_IsTrackedChanged != null)
                    {
                        _IsTrackedChanged(this, new EventArgs());
                    }
                }
                SetDirtyFlag("IsTracked");
            }
        }

        [SymDataField("IsTrended", "IsTrended", "SID_IS_TRENDED", true, 16, Enums.DisplayTypes.Bool, Enums.DisplayEditTypes.Normal, .2)]
        public bool IsTrended
        {
            get { return _isTrended; }
            set
            {
                // Every assignment marks the prior value and raises IsTrendedChanged, even when
                // the same value is written again. SetTrended and CopyRecord both go through here.
                MarkForUpdation("IsTrended", "IsTrended", DateTime.Now.Ticks, _isTrended);
                _isTrended = value;
                if (_IsTrendedChanged != null)
                {
                    _IsTrendedChanged(this, new EventArgs());
                }
                SetDirtyFlag("IsTrended");
            }
        }

        [SymDataField("EffectivePlantTime", "EffectivePlantTime", "SID_EFFECTIVEPLANTTIME", true, 17, Enums.DisplayTypes.DateTime, Enums.DisplayEditTypes.Normal, .2)]
        public DateTime EffectivePlantTime
        {
            get { return _effectivePlantTime; }
            set
            {
                // The previous date is passed as its ToString text, while the bool setters pass
                // the raw bool.
                MarkForUpdation("EffectivePlantTime", "EffectivePlantTime", DateTime.Now.Ticks, _effectivePlantTime.ToString());
                _effectivePlantTime = value;
                SetDirtyFlag("EffectivePlantTime");
            }
        }

        [SymDataField("DynamicCaseID", "DynamicCaseID", "Dynamic Case ID", false, 6, Enums.DisplayTypes.String, Enums.DisplayEditTypes.Normal, 0.2)]
        public string DynamicCaseID
        {
            get { return _dynamicCaseID; }
            // DynamicCaseID only sets the dirty flag, with no previous value recorded.
            set { _dynamicCaseID = value; SetDirtyFlag("DynamicCaseID"); }
        }

        /// <summary>
        /// IsRecorded and UIUomID carry no SymDataField, and neither CopyRecord nor SetData touches
        /// them. SetRecorded writes IsTracked, not this property.
        /// </summary>
        public bool IsRecorded
        {
            get { return _isRecorded; }
            set { _isRecorded = value; }
        }

        public string UIUomID
        {
            get { return _uiUomID; }
            set { _uiUomID = value; }
        }
        #endregion

        #region Changes for Logging :
        /// <summary>
        /// The UID column is read into UserID by CopyRecord. SetData has no "UID" case, so a UID
        /// parameter keeps whatever value it already had, or becomes DBNull if that value is null.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        /// <summary>
        /// The TID column is loaded into TimeID, but SetData stamps TID from the clock instead of
        /// reading this property.
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        #endregion

        #region Events

        public event PropertyChanged PropertyValueChanged
        {
            // Delegate.Combine and Delegate.Remove return the other operand when one is null, so
            // the first add and the last remove need no special case.
            add { _PropertyChanged = (PropertyChanged)Delegate.Combine(_PropertyChanged, value); }
            remove { _PropertyChanged = (PropertyChanged)Delegate.Remove(_PropertyChanged, value); }
        }

        public event EventHandler IsTrackedChanged
        {
            add { _IsTrackedChanged = (EventHandler)Delegate.Combine(_IsTrackedChanged, value); }
            remove { _IsTrackedChanged = (EventHandler)Delegate.Remove(_IsTrackedChanged, value); }
        }

        public event EventHandler IsTrendedChanged
        {
            add { _IsTrendedChanged = (EventHandler)Delegate.Combine(_IsTrendedChanged, value); }
            remove { _IsTrendedChanged = (EventHandler)Delegate.Remove(_IsTrendedChanged, value); }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// A DBNull column is skipped and leaves the current value in place, such as the generated
        /// GUID or ModeID true. The direct casts need the column to hold exactly a string or bool,
        /// or the cast throws InvalidCastException.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["SiteComponentPropID"] != System.DBNull.Value) ID = (string)drec["SiteComponentPropID"];
            if (drec["ComponentID"] != System.DBNull.Value) ComponentID = (string)drec["ComponentID"];
            if (drec["Name"] != System.DBNull.Value) Name = (string)drec["Name"];
            if (drec["Description"] != System.DBNull.Value) Description = (string)drec["Description"];
            if (drec["ModeID"] != System.DBNull.Value) ModeID = (bool)drec["ModeID"];
            if (drec["HistTagID"] != System.DBNull.Value) HistTagID = (string)drec["HistTagID"];

            if (drec["Type"] != System.DBNull.Value) Type = (string)drec["Type"];
            if (drec["PropertyID"] != System.DBNull.Value) PropertyID = (string)drec["PropertyID"];
            // Because this assignment goes through the IsTracked setter, a row with IsTracked true
            // raises IsTrackedChanged on a freshly built object during load.
            if (drec["IsTracked"] != System.DBNull.Value) IsTracked = (bool)drec["IsTracked"];
            if (drec["IsTrended"] != System.DBNull.Value) IsTrended = (bool)drec["IsTrended"];
            if (drec["UOMType"] != System.DBNull.Value) UOMTypeID = (string)drec["UOMType"];
            if (drec["DynamicCaseID"] != System.DBNull.Value) DynamicCaseID = (string)drec["DynamicCaseID"];

            // SymConverter receives the column's runtime type, the raw value and the target
            // DateTime type, so the column need not already be a DateTime.
            if (drec["EffectivePlantTime"] != System.DBNull.Value) EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], EffectivePlantTime.GetType());

            if (drec["UID"] != System.DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) this.TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            DateTime dt;
            string cStandard;

            foreach (IDataParameter param in IParams)
            {
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "SiteComponentPropID":
                        param.Value = ID;
                        break;
                    case "ComponentID":
                        param.Value = ComponentID;
                        break;
                    case "Name":
                        param.Value = Name;
                        break;
                    case "ModeID":
                        param.Value = ModeID;
                        break;
                    case "Description":
                        param.Value = Description;
                        break;
                    case "HistTagID":
                        param.Value = HistTagID;
                        break;
                    case "Type":
                        param.Value = Type;
                        break;
                    case "PropertyID":
                        param.Value = PropertyID;
                        break;
                    case "UOMType":
                        param.Value = UOMTypeID;
                        break;
                    case "IsTracked":
                        param.Value = IsTracked;
                        break;
                    case "IsTrended":
                        param.Value = IsTrended;
                        break;
                    case "DynamicCaseID":
                        param.Value = DynamicCaseID;
                        break;
                    case "EffectivePlantTime":
                        // The date goes to the parameter as a string built by SymConverter, not as
                        // a DateTime.
                        param.Value = SymConverter.Convert(typeof(DateTime), EffectivePlantTime, typeof(string));
                        break;
                    case "TID":
                        // TID always gets the current local time as month-day-year with a 24-hour
                        // clock, using the "MM-dd-yyyy HH:mm:ss" pattern.
                        dt = DateTime.Now;
                        cStandard = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = cStandard;
                        break;
                }

                // A null reference such as an unset Name is replaced by DBNull.Value, so the
                // database receives NULL for that parameter.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }

        #endregion

        #region Methods

        public string GetValueForPropertyMode(string mode)
        {
            // The method returns the ActualPropertyValue of the first entry whose ModeID equals
            // mode by ordinal string comparison. It returns "" when the collection is empty or
            // nothing matches.
            if (_values.Count == 0) return "";

            string val = "";
            foreach (BELLATORDynamicSiteComponentPropertyValue propVal in _values)
            {
                if (propVal.ModeID == mode)
                {
                    val = propVal.ActualPropertyValue;
                    break;
                }
            }
            return val;
        }

        public string GetActualValueForPropertyMode(string mode)
        {
            // This gives the same result as GetValueForPropertyMode: the first match's
            // ActualPropertyValue, or "".
            if (_values.Count == 0)
                return "";
            string val = "";

            foreach (BELLATORDynamicSiteComponentPropertyValue propertyValue in _values)
            {
                if (propertyValue.ModeID == mode)
                {
                    val = propertyValue.ActualPropertyValue;
                    break;
                }
            }
            return val;
        }

        public string GetActualOverridedValueForPropertyMode(string mode)
        {
            if (_values.Count == 0)
                return "";
            string val = "";

            foreach (BELLATORDynamicSiteComponentPropertyValue propertyValue in _values)
            {
                if (propertyValue.ModeID == mode)
                {
                    if (propertyValue.IsOverrided)
                        val = propertyValue.OverridedValue;
                    else
                        val = "";
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// The method returns the matching value object itself, so callers can change it in place.
        /// It returns null when there is no match, and GetPropertyValueForMode wraps it for
        /// IProperty.
        /// </summary>
        public BELLATORDynamicSiteComponentPropertyValue GetValueObjectForPropertyMode(string mode)
        {
            if (_values.Count == 0) return null;

            foreach (BELLATORDynamicSiteComponentPropertyValue propVal in _values)
            {
                if (propVal.ModeID == mode)
                {
                    return propVal;
                }
            }
            return null;
        }

        /// <summary>
        /// The method writes PropertyValue, not ActualPropertyValue, on the first entry with a
        /// matching mode. It returns false only for an empty collection; a mode with no match
        /// changes nothing and returns true.
        /// </summary>
        public bool WriteValueForPropertyMode(string mode, string val)
        {
            if (_values.Count == 0) return false;
            string value = "";
            foreach (BELLATORDynamicSiteComponentPropertyValue propVal in _values)
            {
                if (propVal.ModeID == mode)
                {
                    propVal.PropertyValue = val;
                    break;
                }
            }

            return true;
        }

        #endregion

        #region custom Methods

        /// <summary>
        /// These IProperty getters pass properties straight through: GetMasterPropertyID returns
        /// PropertyID, GetUOMType returns UOMTypeID and GetModeDefinition returns ModeID.
        /// </summary>
        public string GetName()
        {
            return Name;
        }

        public string GetID()
        {
            return ID;
        }

        public string GetMasterPropertyID()
        {
            return PropertyID;
        }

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
            return UOMTypeID;
        }

        public string GetUOM()
        {
            return UOM;
        }

        /// <summary>
        /// A blank or whitespace-only UIUomID falls back to the locale unit for UOMTypeID. That
        /// unit comes from the project's user-interface measurement system and requires
        /// BELLATORModel.ChildModel and its project configuration to be set.
        /// </summary>
        public string GetUIUOMID()
        {
            // A non-blank UIUomID is returned exactly as stored, without trimming.
            if (UIUomID == null || UIUomID.Trim() == "")
            {


                BELLATORProjectConfiguration projConfig = BELLATORModel.ChildModel.BELLATORProjConfigObj;
                return BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(projConfig.MeasurementSystemUserInterfaceID, UOMTypeID);
            }
            else
                return UIUomID;
        }

        public string GetPropertyType()
        {
            return Type;
        }

        public bool GetModeDefinition()
        {
            return ModeID;
        }

        public CustomCollection GetPropertyValues()
        {
            return null;
        }

        /// <summary>
        /// The group-property child collection is handed out by reference as a CustomCollection, so
        /// changes made by the caller reach this object.
        /// </summary>
        public CustomCollection GetGroupProperties()
        {
            return _groupPpties;
        }

        /// <summary>
        /// This returns the value object for the mode, or null, typed as BaseObject for IProperty
        /// callers.
        /// </summary>
        public BaseObject GetPropertyValueForMode(string Mode)
        {
            return GetValueObjectForPropertyMode(Mode);
        }

        /// <summary>
        /// Recorded state for IProperty is stored in IsTracked, so this raises IsTrackedChanged
        /// when the state changes. GetRecordedValue and GetIsTrackedValue both read IsTracked back.
        /// </summary>
        public void SetRecorded(bool recordedState)
        {
            IsTracked = recordedState;
        }

     
        /// <summary>
        /// Through the IsTrended setter, every call marks the old value and raises
        /// IsTrendedChanged, even when the state is unchanged.
        /// </summary>
        public void SetTrended(bool trendedState)
        {
            IsTrended = trendedState;
        }

        public bool GetTrended()
        {
            return IsTrended;
        }

        

        #region IProperty Members


        /// <summary>
        /// IsTrackChanged is a separate event from IsTrackedChanged. The IsTracked setter raises
        /// only IsTrackedChanged, so handlers added here are not called by that setter.
        /// </summary>
        public event EventHandler IsTrackChanged
        {
            add { _IsTrackChanged = (EventHandler)Delegate.Combine(_IsTrackChanged, value); }
            remove { _IsTrackChanged = (EventHandler)Delegate.Remove(_IsTrackChanged, value); }
        }
        public bool GetRecordedValue()
        {
            return IsTracked;
        }

        public bool GetIsTrackedValue()
        {
            return IsTracked;
        }

        /// <summary>
        /// Both accessors throw on any get or set, so IProperty callers must not use
        /// ConditionalFormatsObj or ConditionalFormatXML on this type.
        /// </summary>
        public ConditionalFormats ConditionalFormatsObj
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public byte[] ConditionalFormatXML
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        #endregion

        #endregion

    }
}
