/*
 * Holds one value of an aggregate property, with its mode, derivation, direction, data type,
 * formula and display state, and keeps the raw text apart from the formatted text it shows.
 * Setters pass the old value and the current tick count to MarkForUpdation, call SetDirtyFlag for
 * the persisted fields, and hand the object to the AggregatePropertyValueValidator singleton so it
 * can set IsEditable, validate and apply UI precision. CopyRecord loads fields from a data record
 * through these setters, and SetData writes them back into command parameters by name. The
 * IPropertyValue getters and setters wrap the properties, and events report value, colour, error
 * and confidence changes.
 */
#region

using System;
using System.Runtime.CompilerServices;
using System.Text;


using Valnoria.BusinessObjects;
using Valnoria.Utils;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

using System.Data;


using Valnoria.LightRidge.DashBoardControlsLibrary;

using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Drawing;

#endregion

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("AggregatePropertyValue")]
    public class BELLATORAggregatePropertyValue : BaseObject, IPropertyValue
    {
        #region private declares

        private string _id;
        private string _aggregateID;
        /// <summary>
        /// Starts as an empty string rather than null; the FormulaID setter never stores null.
        /// </summary>
        private string _formulaID = "";
        private string _uid;
        private string _tid;
        private string _propertyValue;

        private string _modelUom;
        private string _modeID;
        private DateTime _effectivePlantTime;
        private string _derivation;
        private bool _isOverrided;
        private string _direction;
        private Color _foreColor;
        private Color _backColor;
        private string _bellatorDataType;
        private string _overridedValue;
        private String _actualOverridedValue;
        private Color _borderColor;
        private Color _grphxBGColor;
        private ErrorCode _errCode;
        private bool _underLine;
        /// <summary>
        /// Replaced in the constructor and whenever FormulaObj is set; null is never stored after
        /// construction.
        /// </summary>
        private BELLATORFormula _formulaObj = null;

        private string _dataConfidenceLevelID;

        private int _borderThickness;

        /// <summary>
        /// Starts as NONE and changes only through the DeviationCode setter, which records nothing
        /// and raises no event.
        /// </summary>
        private ErrorCode _deviationCode = ErrorCode.NONE;

        private bool _isEditable;
        private string _actualPropertyValue;



        private string _userID = "";
        private string _timeID = "";
        /// <summary>
        /// Starts as "-1", so an object that is never loaded or set still passes a non-empty
        /// trusted state to the validator.
        /// </summary>
        private string _trustedState = "-1";
        #endregion

        #region Constructor
        /// <summary>
        /// A new GUID is assigned through the ID setter, so a new object is flagged dirty on ID
        /// from the start. The handler is removed before it is added, so FormulaChanged reaches
        /// this object only once even if this code runs again on the same formula.
        /// </summary>
        public BELLATORAggregatePropertyValue()
        {
            ID = Guid.NewGuid().ToString();
            _formulaObj = new BELLATORFormula();
            FormulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
            FormulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);


        }
        #endregion

        #region Public properties

        /// <summary>
        /// Unlike most setters here, ID calls only SetDirtyFlag and passes nothing to
        /// MarkForUpdation.
        /// </summary>
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.String, DisplayEditTypes.Invisible)]
        public string ID
        {

            get
            {
                return (_id);
            }

            set
            {
                _id = value;
                SetDirtyFlag("ID");

            }
        }

        [SymDataField("AggregateID", "AggregateID", "AggregateID", false, 0, DisplayTypes.String, DisplayEditTypes.Invisible)]
        [SymForeignKeyField("AggregateID", typeof(BELLATORAggregateProperties), "Name", "ID")]
        public string AggregateID
        {

            get
            {
                return (_aggregateID);
            }

            set
            {
                _aggregateID = value;
                SetDirtyFlag("AggregateID");

            }
        }

        /// <summary>
        /// Get and set are both marked Synchronized, so each locks the instance; only this
        /// property's accessors take that lock, and the other setters it calls run inside it.
        /// </summary>
        [SymDataField("PropertyValue", "PropertyValue", "SID_PROPERTYVALUE", true, 1, DisplayTypes.String, DisplayEditTypes.NotNullString)]
        public string PropertyValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return (_propertyValue);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                try
                {
                    bool isChanged = false;

                    // The change test is against ActualPropertyValue, the raw text, and not the
                    // stored _propertyValue, which may be rounded. If "3.14159" is stored as
                    // "3.14" and "3.14159" is set again, isChanged stays false and no dirty flag
                    // is set.
                    if (ActualPropertyValue != value)
                    {
                        isChanged = true;
                    }

                    // MarkForUpdation gets the previous value only when one existed, so the first
                    // assignment into an empty value is not recorded this way.
                    if (_propertyValue != null && _propertyValue != "")
                    {
                        MarkForUpdation("PropertyValue", "PropertyValue", DateTime.Now.Ticks, _propertyValue);

                    }
                    _propertyValue = value;

                    // The raw text goes into ActualPropertyValue before validation, which raises
                    // ActualPropertyValueChanged and sets its own dirty flag when the text
                    // differs.
                    this.ActualPropertyValue = value;

                    // The editable flag is assigned before Validate, and both read the value just
                    // stored.
                    AggregatePropertyValueValidator.GetInstance().AssignIsEditableFlag(this);

                    AggregatePropertyValueValidator.GetInstance().Validate(this);

                    // Overridden values keep the raw text; only non-overridden values are rounded
                    // to the UI precision of BELLATORDataType, so BELLATORDataType should be set before
                    // PropertyValue if rounding matters.
                    if (!IsOverrided)
                        _propertyValue = AggregatePropertyValueValidator.GetInstance().SetUIPrecision(this, this.BELLATORDataType);


                    // Listeners get the event before the dirty flag is set, and they also get it
                    // when the value did not change.
                    if (PropertyValueChanged != null)
                        PropertyValueChanged(this, "PropertyValue");



                    if(isChanged)
                        SetDirtyFlag("PropertyValue");
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Write-only. It looks up the value object for the mode derived from this Derivation and
        /// checks that object's IsOverrided, not this one's. When the mode comes back null or
        /// empty, nothing happens and the value is dropped.
        /// </summary>
        public string ProxyPropertyValue
        {
            set
            {
                String mode = BELLATORModel.ModeCodes.GetModeIDFromDerivation(this.Derivation);
                if (mode != null && mode != "")
                {
                    BELLATORAggregatePropertyValue propVal = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(this.AggregateID).GetValueObjectForPropertyMode(mode);
                    // On the overridden path the text is stored as given, with no UI precision and
                    // no dirty flag. The other path goes through the full PropertyValue setter.
                    if (propVal.IsOverrided)
                    {
                        MarkForUpdation("ProxyPropertyValue", "ProxyPropertyValue", DateTime.Now.Ticks, _propertyValue);

                        _propertyValue = value;

                        this.ActualPropertyValue = value;
                        AggregatePropertyValueValidator.GetInstance().AssignIsEditableFlag(this);

                        AggregatePropertyValueValidator.GetInstance().Validate(this);

                        if (this.PropertyValueChanged != null)
                            this.PropertyValueChanged(this, "PropertyValue");
                    }
                    else
                    {
                        PropertyValue = value;
                    }
                }
            }
        }

        /// <summary>
        /// The raw text goes to ActualOverridedValue. The stored override is then replaced by the
        /// validator's precision-formatted version, which is built from this object, so the field
        /// must hold the new text before the call.
        /// </summary>
        public string OverridedValue
        {
            get
            {
                return (_overridedValue);
            }

            set
            {
                if (_overridedValue != null && _overridedValue != "")
                {
                    MarkForUpdation("OverridedValue", "OverridedValue", DateTime.Now.Ticks, _overridedValue);
                }
                this.ActualOverridedValue = value;
                _overridedValue = value;

                _overridedValue = AggregatePropertyValueValidator.GetInstance().SetOverridedValueUIPrecision(this, this.BELLATORDataType);

            }
        }

        /// <summary>
        /// Records only a non-empty previous value and never sets a dirty flag.
        /// </summary>
        public string ActualOverridedValue
        {
            get
            {
                return (_actualOverridedValue);
            }

            set
            {
                if (_actualOverridedValue != null && _actualOverridedValue != "")
                {
                    MarkForUpdation("ActualOverridedValue", "ActualOverridedValue", DateTime.Now.Ticks, _actualOverridedValue);
                }
                _actualOverridedValue = value;

            }

        }

        /// <summary>
        /// MarkForUpdation is called on every assignment, including one with the same value. No
        /// dirty flag is set, so a change here alone does not mark the object for saving.
        /// </summary>
        public bool IsOverrided
        {
            get
            {
                return (_isOverrided);
            }

            set
            {
                MarkForUpdation("IsOverrided", "IsOverrided", DateTime.Now.Ticks, _isOverrided);
                _isOverrided = value;

            }
        }

        /// <summary>
        /// Records only a non-empty previous value, but sets the dirty flag on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        [SymForeignKeyField("Derivation", typeof(BELLATORPropertyDerivationTypes), "DerivationType", "ID")]
        [SymDataField("Derivation", "Derivation", "SID_INPUTSOURCE", true, 2, DisplayTypes.Image, DisplayEditTypes.NotNullString, 0.4)]
        public string Derivation
        {

            get
            {
                return (_derivation);
            }

            set
            {
                if (_derivation != "" && _derivation != null)
                {
                    MarkForUpdation("Derivation", "Derivation", DateTime.Now.Ticks, _derivation);
                }

                _derivation = value;


                SetDirtyFlag("Derivation");

            }
        }

        /// <summary>
        /// Same pattern as Derivation: the previous value is recorded only when non-empty, and the
        /// dirty flag is set on every assignment.
        /// </summary>
        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 0, DisplayTypes.Image, DisplayEditTypes.Invisible)]
        [SymForeignKeyField("ModeID", typeof(BELLATORModes), "ModeName", "ModeId")]
        public string ModeID
        {

            get
            {
                return (_modeID);
            }

            set
            {
                if (_modeID != "" && _modeID != null)
                {
                    MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                }

                _modeID = value;


                SetDirtyFlag("ModeID");

            }
        }

        /// <summary>
        /// A view field only: it is not read in CopyRecord or written in SetData, and its setter
        /// sets no dirty flag.
        /// </summary>
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymViewField("ModelUOM", "ModelUOM", "SID_MODELUOM", true, 2, DisplayTypes.Image, DisplayEditTypes.Invisible, 0.4, typeof(LRRUOMs))]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        public string ModelUOM
        {

            get
            {
                return (_modelUom);
            }

            set
            {
                if (_modelUom != null && _modelUom != "")
                {
                    MarkForUpdation("ModelUOM", "ModelUOM", DateTime.Now.Ticks, _modelUom);
                }

                _modelUom = value;
            }
        }

        /// <summary>
        /// Both recording and the dirty flag happen only when the value really changes. The new
        /// type is not applied to the current PropertyValue, so precision changes show only on the
        /// next PropertyValue assignment.
        /// </summary>
        [SymDataField("BELLATORDataType", "BELLATORDataType", "SID_DATATYPE", true, 0, DisplayTypes.Image, DisplayEditTypes.NotNullString)]
        [SymForeignKeyField("ID", typeof(BELLATORDataTypes), "Name", "ID")]
        public string BELLATORDataType
        {
            get
            {
                return (_bellatorDataType);
            }
            set
            {
                bool isChanged = false;
                if (_bellatorDataType != value)
                {
                    isChanged = true;

                    if (_bellatorDataType != "" && _bellatorDataType != null)
                    {
                        MarkForUpdation("BELLATORDataType", "BELLATORDataType", DateTime.Now.Ticks, _bellatorDataType);

                    }
                }
                _bellatorDataType = value;

                if (isChanged)
                    SetDirtyFlag("BELLATORDataType");

            }
        }

        /// <summary>
        /// Every assignment records the previous time as a string and sets the dirty flag, even
        /// when the time is unchanged.
        /// </summary>
        [SymDataField("PlantEffectiveTime", "PlantEffectiveTime", "SID_EFFECTIVEPLANTTIME", true, 4, DisplayTypes.DateTime, DisplayEditTypes.NotNullString, 0.2)]
        public DateTime PlantEffectiveTime
        {
            get
            {
                return (_effectivePlantTime);
            }
            set
            {
                MarkForUpdation("PlantEffectiveTime", "PlantEffectiveTime", DateTime.Now.Ticks, _effectivePlantTime.ToString());
                _effectivePlantTime = value;
                SetDirtyFlag("PlantEffectiveTime");

            }
        }

        /// <summary>
        /// Null is ignored and the old ID kept, so this getter never returns null. Any non-null
        /// value, even the same one, sets the dirty flag.
        /// </summary>
        [SymDataField("FormulaID", "Formula", "Formula", false, 5, DisplayTypes.String, DisplayEditTypes.NotNullString, 0.8, typeof(BELLATORFormula))]
        [SymComplexField("FormulaID", typeof(BELLATORFormula), "ID", "FormulaID", "FormulaObj")]
        public string FormulaID
        {

            get
            {
                return (_formulaID);
            }

            set
            {
                if (value != null)
                {
                    if (_formulaID != "" && _formulaID != null)
                    {
                        MarkForUpdation("FormulaID", "Formula", DateTime.Now.Ticks, _formulaID);

                    }
                    _formulaID = value;

                    SetDirtyFlag("FormulaID");
                }
            }
        }

        /// <summary>
        /// MarkForUpdation runs whenever the old direction was non-empty, even if unchanged, but
        /// the editable flag and validation are redone only on a real change.
        /// </summary>
        [SymDataField("Direction", "Direction", "SID_I/O", true, 3, DisplayTypes.Image, DisplayEditTypes.NotNullString, 0.4)]
        [SymForeignKeyField("Direction", typeof(BELLATORPropertyDirections), "Direction", "ID")]
        public string Direction
        {

            get
            {
                return (_direction);
            }

            set
            {
                bool isChanged = false;

                if (_direction != value)
                {
                    isChanged = true;

                }

                if (_direction != null && _direction != "")
                {
                    MarkForUpdation("Direction", "Direction", DateTime.Now.Ticks, _direction);

                }
                _direction = value;

                if (isChanged)
                {
                    SetDirtyFlag("Direction");
                    //Assign IsEditable flag based on Direction...
                    AggregatePropertyValueValidator.GetInstance().AssignIsEditableFlag(this);
                    AggregatePropertyValueValidator.GetInstance().Validate(this);

                }
            }
        }

        /// <summary>
        /// ActualPropertyValueChanged fires on every assignment, while the dirty flag is set only
        /// when the text differs.
        /// </summary>
        [SymDataField("ActualPropertyValue", "ActualPropertyValue", "ActualPropertyValue", false, 2, DisplayTypes.String, DisplayEditTypes.NotNullString, 0.5)]
        public string ActualPropertyValue
        {
            get
            {
                return (_actualPropertyValue);
            }
            set
            {
                bool isChanged = false;
                if (_actualPropertyValue != value)
                {
                    isChanged = true;

                }
                _actualPropertyValue = value;

                if (ActualPropertyValueChanged != null)
                    this.ActualPropertyValueChanged(this, "ActualPropertyValue");

                if (isChanged)
                    SetDirtyFlag("ActualPropertyValue");
            }
        }

        /// <summary>
        /// Same rule as the other string fields: the previous value is recorded when it was
        /// non-empty, and the dirty flag is set only on change.
        /// </summary>
        [SymDataField("TrustedState", "TrustedState", "TrustedState", false, 0, DisplayTypes.String, DisplayEditTypes.Invisible)]
        public string TrustedState
        {
            get
            {
                return _trustedState;
            }
            set
            {
                bool isChanged = false;
                if (_trustedState != value)
                    isChanged = true;

                if (_trustedState != null && _trustedState != "")
                {
                    MarkForUpdation("TrustedState", "TrustedState", DateTime.Now.Ticks, _trustedState);
                }
                _trustedState = value;

                if (isChanged)
                    SetDirtyFlag("TrustedState");
            }
        }

        /// <summary>
        /// Null is ignored. A new formula's ID is copied into FormulaID, which sets that dirty
        /// flag, and the handler is removed and re-added so the new formula notifies this object
        /// once.
        /// </summary>
        [SymViewField("FormulaObj", "FormulaObj", "SID_FORMULA", true, 5, DisplayTypes.Data, DisplayEditTypes.NotNullString, 0.8, typeof(BELLATORFormula))]
        public BELLATORFormula FormulaObj
        {
            get
            {
                return (_formulaObj);
            }

            set
            {
                if (value != null)
                {
                    this._formulaObj = value;
                    FormulaID = _formulaObj.ID;
                    _formulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
                    _formulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);
                }

            }
        }




        /// <summary>
        /// Plain storage with no recording or dirty flag. The matching column is read in CopyRecord
        /// but gets no case in SetData.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.String, DisplayEditTypes.Invisible)]
        [SymUserField("UID")]
        public string UserID
        {

            get
            {
                return (_userID);
            }

            set
            {
                _userID = value;

            }
        }


        /// <summary>
        /// SetData does not send this value for TID; it writes the current time instead.
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.String, DisplayEditTypes.Invisible)]
        public string TimeID
        {

            get
            {
                return (_timeID);
            }

            set
            {
                _timeID = value;

            }
        }

        #endregion


        #region IPropertyValue members

        /// <summary>
        /// The old colour is recorded only when it differs, but BackColorChanged fires on every
        /// assignment.
        /// </summary>
        public Color BackColor
        {
            get
            {
                return (this._backColor);
            }
            set
            {
                if (this._backColor != value)
                    MarkForUpdation(
                        "BackColor", "BackColor", DateTime.Now.Ticks, this._backColor);
                this._backColor = value;
                if (this.BackColorChanged != null)
                    this.BackColorChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Same rule as BackColor: record on change, raise ForeColorChanged on every assignment.
        /// </summary>
        public Color ForeColor
        {

            get
            {
                return (this._foreColor);
            }
            set
            {
                if (this._foreColor != value)
                    MarkForUpdation("ForeColor", "ForeColor", DateTime.Now.Ticks, this._foreColor);
                this._foreColor = value;
                if (this.ForeColorChanged != null)
                    this.ForeColorChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Records the old colour on change and raises no event.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return (this._borderColor);
            }
            set
            {
                if (this._borderColor != value)
                    MarkForUpdation("BorderColor", "BorderColor",
                        DateTime.Now.Ticks, this._borderColor);
                this._borderColor = value;
            }
        }
        /// <summary>
        /// Plain storage; IsEditable below is also plain, and AssignIsEditableFlag sets it during
        /// PropertyValue and Direction changes.
        /// </summary>
        public int BorderThickness
        {
            get
            {
                return (this._borderThickness);
            }
            set
            {
                this._borderThickness = value;
            }
        }
        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                _isEditable = value;
            }
        }

        public bool UnderLine
        {
            get
            {
                return (this._underLine);
            }
            set
            {
                if (this._underLine != value)
                    MarkForUpdation("UnderLine", "UnderLine",
                        DateTime.Now.Ticks, this._underLine);
                this._underLine = value;
            }
        }


        /// <summary>
        /// Acts only when the colour changes. It raises BackColorChanged, since this class declares
        /// no event of its own for the graphics background.
        /// </summary>
        public Color GraphicsBackGroundColor
        {
            get
            {
                return this._grphxBGColor;
            }
            set
            {
                if (this._grphxBGColor != value)
                {
                    if (this._grphxBGColor != value)
                        MarkForUpdation("GraphicsBackGroundColor",
                            "GraphicsBackGroundColor",
                            DateTime.Now.Ticks, this._grphxBGColor);
                    this._grphxBGColor = value;
                    if (this.BackColorChanged != null)
                        this.BackColorChanged(this, new EventArgs());

                }
            }
        }

        public ErrorCode DeviationCode
        {
            get
            {
                return this._deviationCode;
            }
            set
            {
                _deviationCode = value;
            }
        }

        /// <summary>
        /// ErrCodeChanged fires only when the code changes; RaiseErrorCodeChanged raises it without
        /// a change.
        /// </summary>
        public ErrorCode ErrCode
        {
            get
            {
                return this._errCode;
            }
            set
            {
                if (this._errCode != value)
                {
                    this._errCode = value;
                    if (this.ErrCodeChanged != null)
                        this.ErrCodeChanged(this, "ErrCode");
                }
            }
        }

        public String DataConfidenceLevelID
        {
            get
            {
                return _dataConfidenceLevelID;
            }
            // Setting an equal value returns early, so Validate and DataConfidenceValueChanged run
            // only on a real change, with the field already updated.
            set
            {
                if (_dataConfidenceLevelID == value)
                    return;
                else
                    _dataConfidenceLevelID = value;

                AggregatePropertyValueValidator.GetInstance().Validate(this);
                if (this.DataConfidenceValueChanged != null)
                    this.DataConfidenceValueChanged(this, new EventArgs());
            }
        }

        #endregion

        #region Implement IDataRecordHandler

        /// <summary>
        /// Columns holding DBNull are skipped and keep their current values. Every other column
        /// goes through its property setter, so loading also records previous values, sets dirty
        /// flags and runs validation.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];

            if (drec["AggregateID"] != System.DBNull.Value)
                AggregateID = (string)drec["AggregateID"];

            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];

            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];

            // PropertyValue is assigned before ActualPropertyValue because the PropertyValue
            // setter overwrites ActualPropertyValue; the stored raw value then replaces it.
            // BELLATORDataType and Direction are loaded later, so formatting here uses whatever data
            // type was set before.
            if (drec["PropertyValue"] != System.DBNull.Value)
                PropertyValue = (string)drec["PropertyValue"];

            // With a non-null column this overwrites the raw text that the PropertyValue setter
            // just copied in. Without one, the raw text stays equal to the loaded PropertyValue.
            if (drec["ActualPropertyValue"] != System.DBNull.Value)
                ActualPropertyValue = (string)drec["ActualPropertyValue"];


            if (drec["ModeID"] != System.DBNull.Value)
                ModeID = (string)drec["ModeID"];

            if (drec["BELLATORDataType"] != System.DBNull.Value)
                BELLATORDataType = (string)drec["BELLATORDataType"];

            if (drec["FormulaID"] != System.DBNull.Value)
                FormulaID = (string)drec["FormulaID"];

            if (drec["Derivation"] != System.DBNull.Value)
                Derivation = (string)drec["Derivation"];

            // Direction is set after the value, so its editable flag and validation run only if it
            // differs from what the object already held.
            if (drec["Direction"] != System.DBNull.Value)
                Direction = (string)drec["Direction"];

            if (drec["PlantEffectiveTime"] != System.DBNull.Value)
            {
                // The conversion source type is taken from the column's runtime type, so the code
                // does not need to know whether the provider returns a DateTime or a string.
                this.PlantEffectiveTime = (DateTime)SymConverter.Convert(drec["PlantEffectiveTime"].GetType(),
                                            drec["PlantEffectiveTime"], PlantEffectiveTime.GetType());
            }

        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string paramName = param.ParameterName.Replace("@", "");

                switch (paramName)
                {
                    case "ID":
                        param.Value = ID;
                        break;

                    case "AggregateID":
                        param.Value = AggregateID;
                        break;

                    case "PropertyValue":
                        param.Value = PropertyValue;
                        break;

                    case "ActualPropertyValue":
                        param.Value = ActualPropertyValue;
                        break;

                    case "ModeID":
                        param.Value = ModeID;
                        break;

                    case "FormulaID":
                        param.Value = FormulaID;
                        break;

                    case "Derivation":
                        param.Value = Derivation;
                        break;

                    case "Direction":
                        param.Value = Direction;
                        break;

                    case "PlantEffectiveTime":
                        // The time is sent as a string made by SymConverter, not as a DateTime.
                        param.Value = SymConverter.Convert(typeof(DateTime),
                                        PlantEffectiveTime, typeof(string));
                        break;

                    case "BELLATORDataType":
                        param.Value = BELLATORDataType;
                        break;

                    case "TID":
                        // TID gets the local time at the moment of the call, formatted
                        // month-day-year with 24-hour time, not the stored TimeID.
                        DateTime dt = DateTime.Now;
                        String str = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = str;
                        break;
                }

                // Runs after the switch for every parameter, so null properties and parameters
                // with no case are both sent as database nulls.
                if (param.Value == null) param.Value = DBNull.Value;
            }

        }
        #endregion

        #region IPropertyValue Interface members


        public event PropertyChanged ActualPropertyValueChanged;


        public event PropertyChanged PropertyValueChanged;

        public event PropertyChanged ErrCodeChanged;
        /// <summary>
        /// Keeps FormulaID in step with the formula's ID. The sender is cast with "as", so this
        /// expects to be raised by a BELLATORFormula.
        /// </summary>
        void FormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            BELLATORFormula formula = sender as BELLATORFormula;
            FormulaID = formula.ID;
        }

        public String GetPropertyValue()
        {
            return this.PropertyValue;
        }

        public String GetOverridedValue()
        {
            return this.OverridedValue;
        }

        public String GetActualPropertyValue()
        {
            return this.ActualPropertyValue;
        }

        public String GetActualOverridedValue()
        {
            return this.ActualOverridedValue;
        }

        public Boolean GetOverrideState()
        {
            return this.IsOverrided;
        }

        public Boolean GetEditableState()
        {
            return this.IsEditable;
        }

        public Color GetBackColor()
        {
            return this.BackColor;
        }

        public Color GetForeColor()
        {
            return this.ForeColor;
        }

        public Color GetGraphicsBackColor()
        {
            return this.GraphicsBackGroundColor;
        }

        public Color GetBorderColor()
        {
            return this.BorderColor;
        }

        public Int32 GetBorderThickness()
        {
            return this.BorderThickness;
        }

        public ErrorCode GetErrorCode()
        {
            return this.ErrCode;
        }

        public Boolean GetUnderLine()
        {
            return this.UnderLine;
        }

        public String GetVaidatorCode()
        {
            return null;
        }

        public String GetDataType()
        {
            return this.BELLATORDataType;
        }

        public String GetID()
        {
            return this.ID;
        }




        public String GetDerivation()
        {
            return this.Derivation;
        }

        public String GetModeID()
        {
            return this.ModeID;
        }

        /// <summary>
        /// Finds this value's aggregate property by AggregateID and asks the measurement system
        /// definition for the locale unit of that property's UOM type under the configured
        /// measurement system. Returns null when no aggregate property matches.
        /// </summary>
        public String GetUOMID()
        {
            String uomTypeID = null;
            String uomID = null;

            BELLATORProjectConfiguration configObj = BELLATORModel.ChildModel.BELLATORProjConfigObj;
            BELLATORAggregateProperty bellatorAggProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(this.AggregateID);
            if (bellatorAggProp != null)
            {
                uomTypeID = bellatorAggProp.UOMTypeID;
                uomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(configObj.MeasurementSystemCEID, uomTypeID);
                return uomID;
            }
            else
            {
                return null;
            }

        }


        public String GetDataConfidenceLevelID()
        {
            return this.DataConfidenceLevelID;
        }


        public String GetPropertyID()
        {
            return this.AggregateID;
        }

        public void SetPropertyValue(String propertyValue)
        {
            this.PropertyValue = propertyValue;
        }

        /// <summary>
        /// Returns early on an equal value. Otherwise it sets TrustedState, which records the old
        /// value and flags dirty, and then revalidates.
        /// </summary>
        public void SetTrustedState(String trustedState)
        {
            if (_trustedState == trustedState)
                return;

            TrustedState = trustedState;
            AggregatePropertyValueValidator.GetInstance().Validate(this);
        }

        public void SetOverrideState(Boolean overrideState)
        {
            this.IsOverrided = overrideState;
        }

        public void SetOverrideValue(String propertyValue)
        {
            this.OverridedValue = propertyValue;
        }

        /// <summary>
        /// Checks three conditions on this object's PropertyValue and then one on the incoming
        /// text. The override is cleared when PropertyValue is blank and ModeID "1" goes with
        /// Derivation "1", any other ModeID goes with Derivation "4" or "5", or Derivation is "7".
        /// It is also cleared when currentPropertyValue is blank but PropertyValue is not. For
        /// example, ModeID "1", Derivation "4" and a blank PropertyValue match no branch, so the
        /// result is true.
        /// </summary>
        public void SetOverrideState(String currentPropertyValue)
        {
            bool isOverrided = false;

            if (ModeID == "1" && Derivation == "1" && (PropertyValue == null || PropertyValue.Trim()==""))
            {
                isOverrided = false;
            }
            else if (ModeID != "1" && Derivation == "4" && (PropertyValue == null || PropertyValue.Trim() == ""))
            {
                isOverrided = false;
            }
            else if (ModeID != "1" && Derivation == "5" && (PropertyValue == null || PropertyValue.Trim() == ""))
            {
                isOverrided = false;
            }
            else if (Derivation == "7" && (PropertyValue == null || PropertyValue.Trim() == ""))
            {
                isOverrided = false;
            }
            else
                isOverrided = true;


            // This check comes last and overrides the first result. ModeID "2", Derivation "3",
            // PropertyValue "10" and a blank currentPropertyValue give true first, then false.
            if ((currentPropertyValue == null || currentPropertyValue.Trim()=="") && (PropertyValue != null && PropertyValue.Trim()!=""))
            {
                isOverrided = false;
            }

            // Always assigned through IsOverrided, so MarkForUpdation runs even when the state
            // does not change.
            IsOverrided = isOverrided;
        }
        
        public void SetDataConfidenceLevelID(String dataConfidenceLevelID)
        {
            this.DataConfidenceLevelID = dataConfidenceLevelID;
        }

        public void Validate()
        {
            AggregatePropertyValueValidator.GetInstance().Validate(this);
        }

        /// <summary>
        /// Raises ErrCodeChanged without touching ErrCode, for callers that need listeners to
        /// refresh when the setter would stay silent because the code is unchanged.
        /// </summary>
        public void RaiseErrorCodeChanged()
        {
            if (this.ErrCodeChanged != null)
                this.ErrCodeChanged(this, "ErrCode");

        }

        public Boolean SupportsOverride()
        {
            return true;
        }

        public Type GetObjectType()
        {
            return this.GetType();
        }


        public event System.EventHandler DataConfidenceValueChanged;

        public event System.EventHandler ForeColorChanged;

        public event System.EventHandler BackColorChanged;

        public bool GetIsRecorded()
        {
            return false;
        }

        /// <summary>
        /// Returns "" for blank input. Equal unit IDs return the text unchanged, even when both are
        /// null. Otherwise conversion runs only when both IDs are non-empty: from "A" to null with
        /// "5" gives "". The conversion uses this object's data type.
        /// </summary>
        public String GetPropertyValueForUOM(String fromUOMID, String newUOMID,String propertyValue)
        {
            String convertedValue = "";
            if (propertyValue != null && propertyValue != "")
            {
                if (fromUOMID == newUOMID)
                {
                    convertedValue = propertyValue;
                }
                else
                {
                    if (fromUOMID != null && fromUOMID != "" && newUOMID != null && newUOMID != "")
                    {
                        convertedValue = UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, propertyValue, this.BELLATORDataType);
                    }
                }
            }
            return convertedValue;
        }

        public bool GetIsTrended()
        {
            return false;
        }
        #endregion

    }
}
