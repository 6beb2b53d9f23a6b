/*
 * Holds one property of a site component as a record that a persistence framework reads and
 * writes, driven by the Sym* attributes that map members to columns of the SiteComponentProperties
 * table. CopyRecord fills the object from a data record through the public setters, and SetData
 * copies the values back into command parameters. The editable column setters, such as Name, UOM
 * and IsTracked, pass the previous value to MarkForUpdation and then call SetDirtyFlag. Values for
 * each mode live in the Values child collection, which the lookup methods scan by mode ID.
 * Conditional formats are stored as serialized XML bytes and deserialized on first read.
 */
using System;
using System.Text;
using Valnoria.BusinessObjects;
using System.Data;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Xsl;

using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Besides the table mapping, the Get/Set methods near the end carry the IProperty side of the
    /// class and return the same state the properties expose.
    /// </summary>
    [SymDataTable("SiteComponentProperties")]
    public class BELLATORSiteComponentProperty : BaseObject, IProperty
    {
        private string _id;
        private string _name;
        private string _description;
        /// <summary>
        /// Starts as true, and CopyRecord keeps that default when the ModeID column is DBNull.
        /// </summary>
        private bool _modeID = true;
        private string _componentID;
        private string _propertyID;
        private string _uom;
        private string _uomTypeID;
        private string _uomNamedType;

        private bool _isDerived = false;
        private BELLATORSiteComponentPropertyUserAndTimes _overrides = null;
        private BELLATORSiteComponentPropertyValues _values =new BELLATORSiteComponentPropertyValues();

        private DateTime _effectivePlantTime;
        private bool _isTracked = false;
        private BELLATORSiteComponentGroupProperties _groupPpties = new BELLATORSiteComponentGroupProperties();
        private bool _isRecorded = false;
        private bool _isTrended = false;

        private string _histTagID;
        private string _effectiveHistMapTime;
        private string _propertyValue;
        private string _direction;
        private string _derivation;
        private string _type;

        private string _histTagId;

        /// <summary>
        /// Deserialized cache of _conditionalFormatXML, filled on the first read of
        /// ConditionalFormatsObj.
        /// </summary>
        private ConditionalFormats _condFormat;
        private string _uiUomID;

        private bool _isDynamic;
        private string _userID = "";
        private string _timeID = "";

        private string _conditionalFormatID;        
        private byte[] _conditionalFormatXML;

        /// <summary>
        /// ID is assigned through its setter, so a new object starts with SiteComponentPropID
        /// flagged dirty; CopyRecord replaces the GUID when the row has one. Overrides is created
        /// only here, while the other two collections are recreated over their field initializers.
        /// </summary>
        public BELLATORSiteComponentProperty()
        {
            this.ID = Guid.NewGuid().ToString();
            this._overrides = new BELLATORSiteComponentPropertyUserAndTimes();
            this._values = new BELLATORSiteComponentPropertyValues();
            this._groupPpties = new BELLATORSiteComponentGroupProperties();
        }

        #region Properties
        [SymKeyField("SiteComponentPropID")]
        [SymDataField("SiteComponentPropID", "ID", "Component Property ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        public string ID
        {
            get { return this._id; }
            set
            {
                this._id = value;
                SetDirtyFlag("SiteComponentPropID");
            }
        }
        [SymDataField("Name", "Name", "SID_ATTRIBUTENAME", true, 0, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public string Name
        {
            get { return this._name; }
            set
            {
                // Only a non-empty previous value reaches MarkForUpdation, so the first assignment
                // over null or "" is not logged, but SetDirtyFlag runs on every assignment.
                // Example: "" to "Pump" only flags dirty; "Pump" to "Valve" logs "Pump" with the
                // current ticks and flags dirty.
                if (this._name != null)
                    if (this._name != "")
                    {
                        MarkForUpdation("Name", "Name", DateTime.Now.Ticks, this._name);
                    }
                this._name = value;
                SetDirtyFlag("Name");
            }
        }

        [SymDataField("Description", "Description", "SID_ATTRIBUTEDESC", true, 1, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public string Description
        {
            get { return this._description; }
            set
            {
                if (this._description != null)
                    if (this._description != "")
                    {
                        MarkForUpdation("Description", "Description", DateTime.Now.Ticks, this._description);
                    }
                this._description = value;
                SetDirtyFlag("Description");
            }
        }

        [SymDataField("HistTagID", "HistTagID", "SID_HISTTAG", true, 5, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        public string HistTagID
        {
            get { return this._histTagId; }
            set
            {
                if (this._histTagId != null)
                    if (this._histTagId != "")
                    {
                        MarkForUpdation("HistTagID", "HistTagID", DateTime.Now.Ticks, this._histTagId);
                    }
                this._histTagId = value;
                SetDirtyFlag("HistTagID");
            }
        }

        [SymDataField("UOMType", "UOMTypeID", "SID_UOMTYPE", true, 2, DisplayTypes.Lookup, DisplayEditTypes.Editable, 0.4)]
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        public string UOMTypeID
        {
            get { return this._uomTypeID; }
            set
            {
                // Unlike the other string setters, assigning the same value does nothing here: no
                // log entry and no dirty flag.
                if(this._uomTypeID != value)
                {
                    if (this._uomTypeID != null)
                        if (this._uomTypeID != "")
                        {
                            MarkForUpdation("UOMType", "UOMTypeID", DateTime.Now.Ticks, this._uomTypeID);
                        }
                    this._uomTypeID = value;
                    SetDirtyFlag("UOMType");
                }
            }
        }

        /// <summary>
        /// The UOM lookup is tied to UOMTypeID, so the UOMs offered are filtered by the selected
        /// unit type.
        /// </summary>
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymDataField("UOM", "UOM", "SID_MODELUOM", true, 3, DisplayTypes.Lookup, DisplayEditTypes.Editable, 0.4)]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        public string UOM
        {
            get { return this._uom; }
            set
            {
                if (this._uom != null)
                    if (this._uom != "")
                    {
                        MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, this._uom);
                    }
                this._uom = value;
                SetDirtyFlag("UOM");
            }
        }

        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 11, DisplayTypes.CheckBox, DisplayEditTypes.Editable, 0.2)]
        public bool ModeID
        {
            get { return _modeID; }
            set {
                // Logs the old value on every assignment, even when it is unchanged, because a
                // bool has no empty state to skip.
                MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                _modeID = value;
                SetDirtyFlag("ModeID");
            }
        }

        [SymDataField("ComponentID", "ComponentID", "Component Type Identifier", false, 1, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public string ComponentID
        {
            get { return _componentID; }
            // Neither logs nor flags dirty, so a change made only here is not reported through
            // SetDirtyFlag.
            set { _componentID = value; }
        }
        /// <summary>
        /// Child rows are linked to this object through SiteComponentPropID.
        /// </summary>
        [SymChildData("ID", typeof(BELLATORSiteComponentPropertyUserAndTimes), "SiteComponentPropID", "SiteComponentPropID", typeof(BELLATORSiteComponentPropertyUserAndTime))]
        public BELLATORSiteComponentPropertyUserAndTimes Overrides
        {
            get { return _overrides; }
            set { _overrides = value; }
        }

        [SymChildData("ID", typeof(BELLATORSiteComponentPropertyValues), "SiteComponentPropertyID", "SiteComponentPropertyID", typeof(BELLATORSiteComponentPropertyValue))]
        public BELLATORSiteComponentPropertyValues Values
        {
            // Synchronized accessors lock on this instance, but the mode lookup methods read
            // _values directly and do not take that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _values;}
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _values =value;}
        }
        [SymForeignKeyField("Type", typeof(BELLATORPropertyTypes), "PropertyType", "ID")]
        [SymDataField("Type", "Type", "SID_SIMPLEGROUP", true, 14, DisplayTypes.Lookup, DisplayEditTypes.Editable, 0.4)]
        public string Type
        {
            get { return this._type; }
            set
            {
                if (this._type != null)
                    if (this._type != "")
                    {
                        MarkForUpdation("Type", "Type", DateTime.Now.Ticks, this._type);
                    }
                this._type = value;
                SetDirtyFlag("Type");
            }
        }
        [SymDataField("PropertyID", "PropertyID", "PropertyID", false, 14, DisplayTypes.Lookup, DisplayEditTypes.Editable, 0.4)]
        public string PropertyID
        {
            get { return this._propertyID; }
            set
            {               
                // Flags dirty without passing the old value to MarkForUpdation.
                this._propertyID = value;
                SetDirtyFlag("PropertyID");
            }
        }


        [SymChildData("ID", typeof(BELLATORSiteComponentGroupProperties), "SiteComponentPropID", "SiteComponentPropID", typeof(BELLATORSiteComponentGroupProperty))]
        public BELLATORSiteComponentGroupProperties GroupPpties
        {
            get { return _groupPpties; }
            set {_groupPpties =value;}
        }


        [SymDataField("IsTracked", "IsTracked", "SID_ISRECORDED", true, 15, DisplayTypes.CheckBox, DisplayEditTypes.Editable, 0.2)]
        public bool IsTracked
        {
            get { return _isTracked; }
            set {
                // Logging and the event happen only on a real change, and the field is updated
                // first so handlers see the new value; the dirty flag is set either way.
                if(_isTracked != value)
                {
                    MarkForUpdation("IsTracked", "IsTracked", DateTime.Now.Ticks, _isTracked);
                    this._isTracked =value;
                    if(IsTrackedChanged != null)
                        IsTrackedChanged(this, new EventArgs());
                }
                SetDirtyFlag("IsTracked");
            }
        }

        [SymDataField("IsTrended", "IsTrended", "SID_IS_TRENDED", true, 16, DisplayTypes.CheckBox, DisplayEditTypes.Editable, 0.2)]
        public bool IsTrended
        {
            get { return _isTrended; }
            set
            {
                // Logs and raises IsTrendedChanged on every assignment, including one that repeats
                // the current value.
                MarkForUpdation("IsTrended", "IsTrended", DateTime.Now.Ticks, _isTrended);
                this._isTrended = value;
                if (IsTrendedChanged != null)
                    IsTrendedChanged(this, new EventArgs());
                SetDirtyFlag("IsTrended");
            }
        }

        [SymDataField("EffectivePlantTime", "EffectivePlantTime", "SID_EFFECTIVEPLANTTIME", true, 17, DisplayTypes.DateTime, DisplayEditTypes.Editable, 0.2)]
        public DateTime EffectivePlantTime
        {
            get { return _effectivePlantTime; }
            set {
                // The previous time is logged as its ToString text rather than as a DateTime.
                MarkForUpdation("EffectivePlantTime", "EffectivePlantTime", DateTime.Now.Ticks, _effectivePlantTime.ToString());
                _effectivePlantTime = value;
                SetDirtyFlag("EffectivePlantTime");
            }
        }
        /// <summary>
        /// IsRecorded, UIUomID and IsDynamic carry no SymDataField attribute, and their setters
        /// neither log nor flag dirty.
        /// </summary>
        public bool IsRecorded
        {
            get { return _isRecorded; }
            set {_isRecorded =value;}
        }
        public string UIUomID
        {
            get {return _uiUomID;}
            set {_uiUomID = value;}
        }
        public bool IsDynamic
        {
            get { return _isDynamic; }
            set { _isDynamic = value; }
        }


        /// <summary>
        /// Filled from UID by CopyRecord; SetData has no UID case, so a UID parameter keeps any
        /// value it already had, or becomes DBNull if it had none.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        /// <summary>
        /// Exposes the raw XML bytes as an editable view field tied to the ConditionalFormat type.
        /// </summary>
        [SymViewField("ConditionalFormat", "ConditionalFormat", "SID_COND_FORMAT", false, 6, DisplayTypes.Image, DisplayEditTypes.Editable, 0.8, typeof(ConditionalFormat))]
        public byte[] ConditionalFormatXML
        {
            get { return _conditionalFormatXML; }
            set { _conditionalFormatXML = value; }
        }

        public ConditionalFormats ConditionalFormatsObj
        {
            get
            {
                // Deserializes only when nothing is cached and bytes are present; with no bytes
                // the getter returns whatever is cached, possibly null.
                if (_condFormat == null && ConditionalFormatXML != null)
                {
                    MemoryStream readStream = new MemoryStream(ConditionalFormatXML);
                    XmlSerializer reader = new XmlSerializer(typeof(ConditionalFormats));
                    _condFormat = reader.Deserialize(readStream) as ConditionalFormats;
                    readStream.Close();
                }
                return _condFormat;
            }

            set
            {
                // The setter caches the object, serializes it as UTF-8 XML into
                // ConditionalFormatXML, then revalidates every stored value of this property so
                // that their error codes reflect the new formats.
                _condFormat = value;

                MemoryStream writeStream = new MemoryStream();
                XmlSerializer writer = new XmlSerializer(typeof(ConditionalFormats));
                XmlTextWriter xmlWriter = new XmlTextWriter(writeStream, Encoding.UTF8);
                writer.Serialize(xmlWriter, _condFormat);
                writeStream = (MemoryStream)xmlWriter.BaseStream;

                // ToArray copies the whole stream contents whatever the current position, so no
                // rewind is needed.
                ConditionalFormatXML = writeStream.ToArray();

                // Values are fetched from the model-wide collection by this ID, not from the local
                // _values collection.
                BELLATORSiteComponentPropertyValues propValues = BELLATORModel.PropertyValuesObj.GetPropValuesCollectionByPropID(this.ID);

                foreach (BELLATORSiteComponentPropertyValue propValue in propValues)
                {
                    propValue.Validate();
                    propValue.RaiseErrorCodeChanged();
                }
            }
        }
        #endregion

        #region Event handlers

        public event PropertyChanged PropertyValueChanged;
        /// <summary>
        /// Raised by the IsTracked setter only when the value actually changes.
        /// </summary>
        public event EventHandler IsTrackedChanged;
        public event EventHandler IsTrackChanged;
        /// <summary>
        /// Raised by the IsTrended setter on every assignment.
        /// </summary>
        public event EventHandler IsTrendedChanged;
        #endregion

        #region Overrided functions
        /// <summary>
        /// Each column is applied only when it is not DBNull, so a null column leaves the current
        /// value, such as the constructor's GUID or the ModeID default of true. Values go through
        /// the setters, so loading logs and flags dirty like an edit and can raise the IsTracked
        /// and IsTrended events. A column whose runtime type doesn't match its cast throws
        /// InvalidCastException.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["SiteComponentPropID"] != System.DBNull.Value)
                ID = (string)drec["SiteComponentPropID"];
            if (drec["ComponentID"] != System.DBNull.Value)
                ComponentID = (string)drec["ComponentID"];
            if (drec["Name"] != System.DBNull.Value)
                Name = (string)drec["Name"];
            if (drec["Description"] != System.DBNull.Value)
                Description = (string)drec["Description"];
            if (drec["ModeID"] != System.DBNull.Value)
                ModeID = (bool)drec["ModeID"];
            if (drec["HistTagID"] != System.DBNull.Value)
                HistTagID = (string)drec["HistTagID"];
            if (drec["Type"] != System.DBNull.Value)
                Type = (string)drec["Type"];
            if (drec["PropertyID"] != System.DBNull.Value)
                PropertyID = (string)drec["PropertyID"];
            if (drec["IsTracked"] != System.DBNull.Value)
                IsTracked = (bool)drec["IsTracked"];
            if (drec["IsTrended"] != System.DBNull.Value)
                IsTrended = (bool)drec["IsTrended"];
            if (drec["UOMType"] != System.DBNull.Value)
                UOMTypeID = (string)drec["UOMType"];
            // SymConverter turns the column's runtime type into a DateTime, so the column need not
            // already hold a DateTime.
            if (drec["EffectivePlantTime"] != System.DBNull.Value)
                EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], EffectivePlantTime.GetType()); ;
            
            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
            
        }

        public override void SetData(IDataParameterCollection IParams)
        {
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
                    case "EffectivePlantTime":
                        // The plant time is sent as a string produced by SymConverter, not as a
                        // DateTime.
                        param.Value = SymConverter.Convert(typeof(DateTime), EffectivePlantTime, typeof(string));
                        break;
                    case "TID":
                        // The stored TimeID is ignored; TID is stamped with the current local time
                        // as "MM-dd-yyyy HH:mm:ss".
                        DateTime ctime=DateTime.Now;
                        string time = ctime.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = time;
                        break;
                }
                // Lets unset members such as a null Description reach the provider as a database
                // NULL.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Returns ActualPropertyValue of the first value whose ModeID equals mode (ordinal string
        /// comparison), or "" when the collection is empty or nothing matches; its result matches
        /// GetActualValueForPropertyMode.
        /// </summary>
        public string GetValueForPropertyMode(string mode)
        {
            if (_values.Count == 0)
                return "";
            string ret = "";
            foreach (BELLATORSiteComponentPropertyValue vl in _values)
            {
                if (vl.ModeID == mode)
                {
                    ret = vl.ActualPropertyValue;
                    break;
                }
            }
            return ret;
        }

        public string GetActualValueForPropertyMode(string mode)
        {
            if (_values.Count == 0)
                return "";
            string ret = "";
            foreach (BELLATORSiteComponentPropertyValue vl in _values)
            {
                if (vl.ModeID == mode)
                {
                    ret = vl.ActualPropertyValue;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Only the first matching value is examined: its OverridedValue is returned when
        /// IsOverrided is set, and "" otherwise, even if a later value with the same mode is
        /// overridden.
        /// </summary>
        public string GetActualOverridedValueForPropertyMode(string mode)
        {
            if (_values.Count == 0)
                return "";
            string ret = "";
            foreach (BELLATORSiteComponentPropertyValue vl in _values)
            {
                if (vl.ModeID == mode)
                {
                    if(vl.IsOverrided)
                        ret = vl.OverridedValue;
                    else
                        ret = "";
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first value object for the mode, or null when there is none.
        /// </summary>
        public BELLATORSiteComponentPropertyValue GetValueObjectForPropertyMode(string mode)
        {
            if (_values.Count == 0)
                return null;
            foreach (BELLATORSiteComponentPropertyValue vl in _values)
            {
                if (vl.ModeID == mode)
                {
                    return vl;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes val into the first matching value. It returns false only for an empty collection,
        /// and true even when no mode matched; with modes "A" and "B" and mode "C", nothing is
        /// written and the result is true.
        /// </summary>
        public bool WriteValueForPropertyMode(string mode, string val)
        {
            if (_values.Count == 0)
                return false;
            string ret = "";
            foreach (BELLATORSiteComponentPropertyValue vl in _values)
            {
                if (vl.ModeID == mode)
                {
                    vl.PropertyValue = val;
                    break;
                }
            }
            return true;
        }
        #endregion

        #region IRecordedProperty Members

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

        /// <summary>
        /// Always returns null, as do GetUIPrecision and GetPropertyValues, so callers must handle
        /// null.
        /// </summary>
        public string GetDataType()
        {
            return null;
        }

        /// <summary>
        /// An explicit UI UOM wins unless it is null or whitespace, so "  " trims to "" and
        /// triggers the fallback. The fallback asks the model's measurement system for the locale
        /// UOM of UOMTypeID under the project's UI measurement system.
        /// </summary>
        public string GetUIUOMID()
        {
            if (UIUomID == null || UIUomID.Trim() == "")
            {
                BELLATORProjectConfiguration config = BELLATORModel.ChildModel.BELLATORProjConfigObj;
                return BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(config.MeasurementSystemUserInterfaceID, UOMTypeID);
            }
            else
                return UIUomID;
        }

        public string GetUOMType()
        {
            return UOMTypeID;
        }

        public string GetUIPrecision()
        {
            return null;
        }

        public string GetUOM()
        {
            return UOM;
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
        /// Returns the live collection, so changes made by the caller affect this object.
        /// </summary>
        public CustomCollection GetGroupProperties()
        {
            return _groupPpties;
        }

        /// <summary>
        /// Returns null when no value matches the mode.
        /// </summary>
        public BaseObject GetPropertyValueForMode(string Mode)
        {
            return GetValueObjectForPropertyMode(Mode);
        }

        /// <summary>
        /// Recorded state is stored in IsTracked, so this goes through that setter's change check,
        /// log entry and event.
        /// </summary>
        public void SetRecorded(bool recordedState)
        {
            IsTracked = recordedState;
        }

        public void SetTrended(bool trendedState)
        {
            IsTrended = trendedState;
        }

        public bool GetTrended()
        {
            return IsTrended;
        }

        #endregion

        #region ITDMRRecordedProperty Members


        /// <summary>
        /// Recorded and tracked are the same flag: both this and GetIsTrackedValue return
        /// IsTracked, and the IsRecorded property is not consulted.
        /// </summary>
        public bool GetRecordedValue()
        {
            return IsTracked;
        }

        #endregion

        #region ITrackedProperty Members

        public bool GetIsTrackedValue()
        {
             return IsTracked;
        }

        #endregion
    }
}
