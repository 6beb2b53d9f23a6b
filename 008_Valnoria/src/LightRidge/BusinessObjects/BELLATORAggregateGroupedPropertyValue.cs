/*
 * Holds one value of an aggregate grouped property, mapped through attributes to the
 * AggregateGroupedPropertyValues table, and serves it through the IPropertyValue getters and
 * setters. CopyRecord fills the object from a data record through the property setters, so loading
 * runs the same side effects as editing: old values go to MarkForUpdation, changes go to
 * SetDirtyFlag, and some setters call the AggregateGroupPropertyValueValidator singleton and raise
 * change events. SetData writes the fields back into command parameters. PropertyValue keeps two
 * forms of the value: the raw text in ActualPropertyValue and a display form, which the validator
 * rounds unless the value is overridden. ProxyPropertyValue and GetUOMID read shared lookup state
 * from the static BELLATORModel.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("AggregateGroupedPropertyValues")]
    public class BELLATORAggregateGroupedPropertyValue : BaseObject, IPropertyValue
    {
        #region Private Data Members

        /// <summary>
        /// Starts as an empty string, so the first PropertyValue assignment finds no earlier value
        /// to pass to MarkForUpdation.
        /// </summary>
        private string _propertyValue = "";
       
        
        /// <summary>
        /// Key of the row. The constructor fills it with a new GUID string, and CopyRecord replaces
        /// it only when the record's key column is not null.
        /// </summary>
        private string _AggregateGroupedPropertyValueID;
        private string _actualPropertyValue;
        /// <summary>
        /// Changing ModelUOM calls neither SetDirtyFlag nor MarkForUpdation, and SetData has no
        /// case for it, so this value is never written back.
        /// </summary>
        private string _modelUom;
        private string _modeID;
        private string _formulaID = "";
        /// <summary>
        /// Created in the constructor, and FormulaObj's setter ignores null, so after construction
        /// this field is never null.
        /// </summary>
        private BELLATORFormula _formulaObj = null;
        private string _derivation;
        private string _direction;
        private string _hisTagID;
        private string _userID;
        private string _tid;
        private DateTime _effectivePlantTime;
        private string _groupPropertyID;
        private string _lookUpPropertiesID = "";
        private string _lookUpQualifierID;
        private string _propertyID;
        private string _qualifierID;
        private int _borderThickness;
        private string _qualifierName;
        private string _bellatorDataType;
        private string _overridedValue;
        private string _actualOverridedValue;
        /// <summary>
        /// Decides whether the PropertyValue setter rounds the display value and whether
        /// ProxyPropertyValue skips rounding on the matching value for the derived mode.
        /// </summary>
        private bool _isOverrided;
        /// <summary>
        /// CopyRecord sets this to true when the stored ActualPropertyValue column is null.
        /// </summary>
        private bool _isEditable;
        private string _dataConfidenceLevelID;
        private Color _backColor;
        private Color _foreColor;
        private Color _borderColor;
        private Color _graphicsBackgroundColor;
        private ErrorCode _errCode;
        private string _masterPropertyID = "";
        private string _aggregatePropertyID;
        private string _trustedState;
        private bool _underLine;

        #endregion
        #region Constructors

        /// <summary>
        /// Builds a new, unsaved value with its own key and a blank formula object that is already
        /// wired to update FormulaID.
        /// </summary>
        public BELLATORAggregateGroupedPropertyValue()
        {
            // Assigning through the property rather than the field means the new key is passed to
            // SetDirtyFlag right away.
            AggregateGroupedPropertyValueID = Guid.NewGuid().ToString();
            _formulaObj = new BELLATORFormula();
            // Removing the handler before adding it keeps it attached at most once, because an
            // equal delegate (same target and method) is removed, and removing one that is not
            // attached does nothing.
            FormulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
            FormulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);
        }

        #endregion
        #region Public Properties

        [SymKeyField("AggregateGroupedPropertyValueID")]
        [SymDataField("AggregateGroupedPropertyValueID", "AggregateGroupedPropertyValueID", "AggregateGroupedPropertyValueID", false, 0, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Text)]
        public string AggregateGroupedPropertyValueID
        {
            get { return _AggregateGroupedPropertyValueID; }
            // Unlike most setters here, this calls SetDirtyFlag on every assignment, even when the
            // value is unchanged.
            set { _AggregateGroupedPropertyValueID = value; SetDirtyFlag("AggregateGroupedPropertyValueID"); }
        }

        [SymDataField("AggregateGroupPropertyID", "AggregateGroupPropertyID", "AggregateGroupProperty  ", false, 0, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.2)]
        [SymForeignKeyField("AggregateGroupPropertyID", typeof(BELLATORAggregateGroupedProperties), "AttributeName", "AggregateGroupPropertyID")]
        public string AggregateGroupPropertyID
        {
            get { return _groupPropertyID; }
            // Like most setters here, this compares before assigning and calls SetDirtyFlag only
            // on a real change. Reassigning the same value, as a reload does, leaves no dirty
            // mark. The flag name passed is "GroupPropertyID".
            set { bool modified = false; if (_groupPropertyID != value) modified = true; _groupPropertyID = value; if (modified) SetDirtyFlag("GroupPropertyID"); }
        }

        [SymDataField("LookUpQualifierID", "LookUpQualifierID", "LookUp Qualifiers", false, 1, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.2)]
        [SymForeignKeyField("LookUpQualifierID", typeof(BELLATORLookUpQualifiers), "LookUpQualifierID", "LookUpQualifierID")]
        public string LookUpQualifierID
        {
            get { return _lookUpQualifierID; }
            set { bool modified = false; if (_lookUpQualifierID != value) modified = true; _lookUpQualifierID = value; if (modified) SetDirtyFlag("LookUpQualifierID"); }
        }

        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 11, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.2)]
        public string LookUpPropertiesID
        {
            get { return _lookUpPropertiesID; }
            set { bool modified = false; if (_lookUpPropertiesID != value) modified = true; _lookUpPropertiesID = value; if (modified) SetDirtyFlag("LookUpPropertiesID"); }
        }
        [SymDataField("PropertyID", "PropertyID", "PropertyID", false, 2, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.5)]
        public string PropertyID
        {
            get { return _propertyID; }
            set { bool modified = false; if (_propertyID != value) modified = true; _propertyID = value; if (modified) SetDirtyFlag("PropertyID"); }
        }

        [SymDataField("QualifierID", "QualifierID", "QualifierID", false, 2, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.5)]
        public string QualifierID
        {
            get { return _qualifierID; }
            set { bool modified = false; if (_qualifierID != value) modified = true; _qualifierID = value; if (modified) SetDirtyFlag("QualifierID"); }
        }

        /// <summary>
        /// The value shown to users. Both accessors are Synchronized, so each call locks this
        /// instance, and a read can't overlap a running assignment.
        /// </summary>
        [SymDataField("PropertyValue", "PropertyValue", "SID_PROPERTYVALUE", true, 2, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.5)]
        public string PropertyValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _propertyValue;  }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                try
                {
                    // Assigning the text already held returns at once, with no validation,
                    // rounding or event.
                    if (_propertyValue != value)
                    {
                        #region OnSite


                        bool modified = false;
                        // The change test compares against the raw ActualPropertyValue, not the
                        // rounded text in _propertyValue. For example, if the raw value "3.14159"
                        // is shown as "3.14", assigning "3.14159" again passes the check above, is
                        // revalidated, rounded and announced, but is not flagged dirty.
                        if (ActualPropertyValue != value) modified = true;
                        // Only a non-blank previous display value is passed to MarkForUpdation,
                        // with the current tick count.
                        if (_propertyValue != null && _propertyValue != String.Empty)
                            MarkForUpdation("PropertyValue", "PropertyValue", DateTime.Now.Ticks, _propertyValue);
                        // The raw value is stored in both fields before the validator runs, so
                        // AssignIsEditableFlag and Validate both see the unrounded input. The
                        // ActualPropertyValue setter also raises its own change event here.
                        _propertyValue = value;
                        ActualPropertyValue = value;
                        AggregateGroupPropertyValueValidator.GetInstance().AssignIsEditableFlag(this);
                        AggregateGroupPropertyValueValidator.GetInstance().Validate(this);
                        // An overridden value is shown exactly as entered; only a non-overridden
                        // value is rounded to the display precision of BELLATORDataType.
                        if (!IsOverrided)
                            _propertyValue = AggregateGroupPropertyValueValidator.GetInstance().SetUIPrecision(this, this.BELLATORDataType);
                        // Raised after rounding, so handlers that read PropertyValue get the
                        // display form.
                        if (PropertyValueChanged != null) PropertyValueChanged(this, "PropertyValue");
                        
                        if (modified) SetDirtyFlag("PropertyValue");

                        #endregion
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Write-only route for setting the value. It finds the mode ID for the current Derivation
        /// and fetches, from the shared model, the grouped value with the same group property,
        /// lookup property and qualifier in that mode. If that value is overridden, the input is
        /// stored raw. Otherwise it goes through PropertyValue with its rounding and dirty flag.
        /// When the mode ID is null or empty, the assignment is dropped.
        /// </summary>
        public string ProxyPropertyValue
        {
            set
            {
                if (_propertyValue != value)
                {
                    String modeId = BELLATORModel.ModeCodes.GetModeIDFromDerivation(Derivation);
                    if ( modeId != null && modeId != "")
                    {
                        BELLATORAggregateGroupedPropertyValue proxyValue = BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValueObjectForPropertyMode(AggregateGroupPropertyID, LookUpPropertiesID, QualifierID, modeId);
                        if ( proxyValue.IsOverrided == true )
                        {
                            // Unlike the PropertyValue setter, this branch records history under
                            // the name "ProxyPropertyValue", never rounds, and never calls
                            // SetDirtyFlag.
                            MarkForUpdation("ProxyPropertyValue", "ProxyPropertyValue", DateTime.Now.Ticks, _propertyValue);
                            _propertyValue = value;
                            ActualPropertyValue = value;
                            AggregateGroupPropertyValueValidator.GetInstance().AssignIsEditableFlag(this);
                            AggregateGroupPropertyValueValidator.GetInstance().Validate(this);
                            if (PropertyValueChanged != null) PropertyValueChanged(this, "PropertyValue");
                        }
                        else
                            PropertyValue = value;
                    }
                }
               
            }
        }

        [SymDataField("ActualPropertyValue", "ActualPropertyValue", "ActualPropertyValue", false, 2, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.5)]
        public string ActualPropertyValue
        {
            get { return _actualPropertyValue; }
            // ActualPropertyValueChanged fires on every assignment, even an unchanged one, while
            // SetDirtyFlag is called only on a real change.
            set { bool modified = false; if (_actualPropertyValue != value) modified = true; _actualPropertyValue = value; if (ActualPropertyValueChanged != null) ActualPropertyValueChanged(this, "ActualPropertyValue"); if (modified) SetDirtyFlag("ActualPropertyValue"); }
        }
        

        [SymForeignKeyField("ModeID", typeof(BELLATORDefinedModes), "ModeName", "ModeId")]
        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 3, Globals.Enums.DisplayTypes.Bold, Globals.Enums.DisplayEditTypes.Text, 0.9)]
        public string ModeID
        {
            get { return _modeID; }
            // A non-blank previous mode is passed to MarkForUpdation on every assignment,
            // including one that repeats the same value. Only the dirty flag depends on an actual
            // change. Direction, Derivation and HistTagID follow the same pattern.
            set { bool modified = false; if (_modeID != value) modified = true; if ((_modeID != "") && (_modeID != null)) MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID); _modeID = value; if (modified) SetDirtyFlag("ModeID"); }
        }

        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        [SymViewField("ModelUOM", "ModelUOM", "SID_MODELUOM", true, 2, Globals.Enums.DisplayTypes.Bold, Globals.Enums.DisplayEditTypes.Text, 0.4, typeof(LRRUOMs))]
        public string ModelUOM
        {
            get { return _modelUom; }
            // Plain storage: no dirty flag, no history and no event.
            set { if (_modelUom != value) _modelUom = value; }
        }

        [SymDataField("DirectionType", "Direction", "SID_I/O", true, 4, Globals.Enums.DisplayTypes.Bold, Globals.Enums.DisplayEditTypes.Numeric, 0.4)]
        [SymForeignKeyField("DirectionType", typeof(BELLATORPropertyDirections), "Direction", "ID")]
        public string Direction
        {
            get { return _direction; }
            // On a real change this setter also reruns AssignIsEditableFlag and Validate. Changing
            // ModeID or Derivation does not revalidate.
            set{ bool modified = false; if(_direction != value) modified = true; if((_direction != "") && (_direction != null)) MarkForUpdation("DirectionType", "Direction", DateTime.Now.Ticks, _direction); _direction = value; if(modified)
                {  SetDirtyFlag("DirectionType"); AggregateGroupPropertyValueValidator.GetInstance().AssignIsEditableFlag(this); AggregateGroupPropertyValueValidator.GetInstance().Validate(this);}}
        }

        [SymDataField("Derivation", "Derivation", "SID_INPUTSOURCE", true, 5, Globals.Enums.DisplayTypes.Bold, Globals.Enums.DisplayEditTypes.Numeric, 0.4)]
        [SymForeignKeyField("Derivation", typeof(BELLATORPropertyDerivationTypes), "DerivationType", "ID")]
        public string Derivation
        {
            get { return _derivation; }
            // Read by ProxyPropertyValue to pick the mode and by SetOverrideState. Changing it
            // triggers no validation.
            set{ bool modified = false; if(_derivation != value) modified = true; if((_derivation != "") && (_derivation != null)) MarkForUpdation("Derivation", "Derivation", DateTime.Now.Ticks, _derivation); _derivation = value; if(modified)SetDirtyFlag("Derivation");}
        }

        [SymDataField("Formula", "Formula", "Formula", false, 7, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.8, typeof(BELLATORFormula))]
        [SymComplexField("Formula", typeof(BELLATORFormula), "ID", "FormulaID", "FormulaObj")]
        public string FormulaID
        {
            get { return _formulaID; }
            set
            {
                // A null ID is ignored, so the FormulaObj setter and the FormulaChanged handler
                // can't clear the current ID. The dirty flag uses the column name "Formula".
                if (value != null)
                {
                    bool modified = false;
                    if (_formulaID != value) modified = true;
                    if ((_formulaID != "") && (_formulaID != null))
                        MarkForUpdation("Formula", "Formula", DateTime.Now.Ticks, _formulaID);
                    _formulaID = value;
                    if (modified) SetDirtyFlag("Formula");

                }
            }
        }

        [SymDataField("HistTagID", "HistTagID", "SID_HISTTAG", true, 8, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Text, 0.2)]
        public string HistTagID
        {
            get { return _hisTagID; }
            set{ bool modified = false; if(_hisTagID != value) modified = true; if((_hisTagID != "") && (_hisTagID != null)) MarkForUpdation("HistTagID", "HistTagID", DateTime.Now.Ticks, _hisTagID); _hisTagID = value; if(modified)SetDirtyFlag("HistTagID");}
        }

        [SymUserField("UID")]
        [SymDataField("UID", "UID", "UID", false, 9, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.5)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; SetDirtyFlag(UserID); }
        }

        [SymTimeField("TID")]
        [SymDataField("TID", "TID", "TID", false, 10, Globals.Enums.DisplayTypes.Timestamp, Globals.Enums.DisplayEditTypes.Numeric)]
        public string TID
        {
            get { return _tid; }
            set { _tid = value; SetDirtyFlag(TID); }

        }

        [SymViewField("FormulaObj", "FormulaObj", "Formula", true, 11, Globals.Enums.DisplayTypes.Image, Globals.Enums.DisplayEditTypes.Numeric, 0.8, typeof(BELLATORFormula))]
        public BELLATORFormula FormulaObj
        {
            get { return _formulaObj; }
            // Assigning a new formula object also copies its ID into FormulaID and attaches
            // FormulaObj_FormulaChanged to it, so later edits inside the object keep FormulaID in
            // step.
            set
            {
                // A null value is ignored and the current formula object kept.
                if (value != null)
                {
                    bool modified = false;
                    if (_formulaObj != value) modified = true;
                    _formulaObj = value;
                    // This goes through the FormulaID setter, so an object whose ID is null leaves
                    // the previous FormulaID in place.
                    FormulaID = _formulaObj.ID;

                    _formulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
                    _formulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);

                    if (modified) SetDirtyFlag("FormulaObj");
                }
            }
        }

        [SymDataField("MasterPropID", "MasterPropID", "MasterPropID", false, 14, Globals.Enums.DisplayTypes.Bold, Globals.Enums.DisplayEditTypes.Numeric, 0.4)]
        public string MasterPropID
        {
            get { return _masterPropertyID; }
            set { bool modified = false; if (_masterPropertyID != value) modified = true; _masterPropertyID = value; if (modified) SetDirtyFlag("MasterPropID"); }
        }

        /// <summary>
        /// Qualifier Name
        /// </summary>
        [SymViewField("QualifierName", "QualifierName", "QualifierName", false, 15, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.4, typeof(string))]
        public string QualifierName
        {
            get { return _qualifierName; }
            // Display-only text. It is not loaded by CopyRecord or written by SetData.
            set { _qualifierName = value; }
        }

        [SymDataField("BELLATORDataType", "BELLATORDataType", "BELLATORDataType", false, 0, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Text)]
        public string BELLATORDataType
        {
            get { return _bellatorDataType; }
            set { bool modified = false; if (_bellatorDataType != value) modified = true; _bellatorDataType = value; if (modified) SetDirtyFlag("BELLATORDataType"); }
        }

        [SymDataField("TrustedState", "TrustedState", "TrustedState", false, 0, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Text)]
        public string TrustedState
        {
            get { return _trustedState; }
            set { bool modified = false; if (_trustedState != value) modified = true; _trustedState = value; if (modified) SetDirtyFlag("TrustedState"); }
        }

        [SymDataField("AggregatePropertyID", "AggregatePropertyID", "AggregatePropertyID", false, 16, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Numeric, 0.4)]
        public string AggregatePropertyID
        {
            get { return _aggregatePropertyID; }
            set { bool modified = false; if (_aggregatePropertyID != value) modified = true; _aggregatePropertyID = value; if (modified) SetDirtyFlag("AggregatePropertyID"); }
        }

        /// <summary>
        /// Holds the override text. It is not flagged dirty and not included in SetData.
        /// </summary>
        public string OverridedValue
        {
            get { return _overridedValue; }
            set
            {
                if (_overridedValue != null && _overridedValue != String.Empty)
                    MarkForUpdation("OverridedValue", "OverridedValue", DateTime.Now.Ticks, _overridedValue);
                // Both the actual and display fields hold the raw input when
                // SetOverridedValueUIPrecision runs. Its result then replaces only
                // _overridedValue, the same raw/display split used for PropertyValue.
                ActualOverridedValue = value;
                _overridedValue = value;
                _overridedValue = AggregateGroupPropertyValueValidator.GetInstance().SetOverridedValueUIPrecision(this, this.BELLATORDataType);
            }

        }

        public string ActualOverridedValue
        {
            get { return _actualOverridedValue; }
            // A non-blank previous value is passed to MarkForUpdation on every assignment, whether
            // or not it changed.
            set { if (_actualOverridedValue != null && _actualOverridedValue != String.Empty) MarkForUpdation("ActualOverridedValue", "ActualOverridedValue", DateTime.Now.Ticks, _actualOverridedValue); _actualOverridedValue = value; }

        }

        public bool UnderLine
        {
            get { return _underLine; }
            set
            {
                // History is recorded only when the flag actually changes. The value is assigned
                // either way.
                if (_underLine != value)
                    MarkForUpdation("UnderLine", "UnderLine", DateTime.Now.Ticks, _underLine);
                _underLine = value;
            }
        }

        public bool IsOverrided
        {
            get { return _isOverrided; }
            // Each assignment passes the old flag to MarkForUpdation, even when the new flag is
            // the same. No dirty flag is set.
            set { MarkForUpdation("IsOverrided", "IsOverrided", DateTime.Now.Ticks, _isOverrided); _isOverrided = value; }
        }

        public string DataConfidenceLevelID
        {
            get { return _dataConfidenceLevelID; }
            set
            {
                // A real change reruns Validate and then raises DataConfidenceValueChanged. No
                // history or dirty flag is recorded for it.
                if (_dataConfidenceLevelID != value)
                {
                    _dataConfidenceLevelID = value;
                    AggregateGroupPropertyValueValidator.GetInstance().Validate(this);
                    if (DataConfidenceValueChanged != null)
                        DataConfidenceValueChanged(this, new EventArgs());
                }
            }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set
            {
                // The old color goes to MarkForUpdation and BackColorChanged fires only on a real
                // change. ForeColor works the same way with ForeColorChanged.
                if (_backColor != value)
                {
                    MarkForUpdation("BackColor", "BackColor", DateTime.Now.Ticks, _backColor);
                    _backColor = value;
                    if (BackColorChanged != null)
                        BackColorChanged(this, new EventArgs());
                }
            }

        }
        
        public Color ForeColor
        {
            get { return _foreColor; }
            set
            {
                if (_foreColor != value)
                {
                    MarkForUpdation("ForeColor", "ForeColor", DateTime.Now.Ticks, _foreColor);
                    _foreColor = value;
                    if (ForeColorChanged != null)
                        ForeColorChanged(this, new EventArgs());
                }
            }

        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                // History is kept only on change, and no event is raised. GetBorderColor does not
                // read this value.
                if (_borderColor != value)
                    MarkForUpdation("BorderColor", "BorderColor", DateTime.Now.Ticks, _borderColor);
                _borderColor = value;
            }

        }

        public Color GraphicsBackGroundColor
        {
            get { return _graphicsBackgroundColor; }
            set
            {
                if (_graphicsBackgroundColor != value)
                    MarkForUpdation("GraphicsBackGroundColor", "GraphicsBackGroundColor", DateTime.Now.Ticks, _graphicsBackgroundColor);
                _graphicsBackgroundColor = value;
            }

        }

        public int BorderThickness
        {
            get { return _borderThickness; }
            // Plain storage, returned by GetBorderThickness.
            set { _borderThickness = value; }
        }

        public ErrorCode ErrCode
        {
            get { return _errCode; }
            set
            {
                // ErrCodeChanged fires only when the code really changes.
                if (_errCode != value)
                {
                    _errCode = value;
                    if (ErrCodeChanged != null)
                        ErrCodeChanged(this, "ErrCode");
                }
            }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            set { _isEditable = value; }
        }
        #endregion
        #region Public Methods
        #region IPropertyValue Members

        /// <summary>
        /// Copies the given IDataRecord object to the class member variables.
        /// </summary>
        /// <param name="drec"></param>
        public override void CopyRecord(IDataRecord drec)
        {
            // Each column is copied only when it is not DBNull, so a null column keeps the
            // object's current value, such as the constructor's GUID key. Every copy goes through
            // the public setter, so loading runs the same history, dirty-flag, validation and
            // event side effects as user edits. A non-string value in a non-null column makes the
            // string cast throw InvalidCastException.
            if (drec["AggregateGroupedPropertyValueID"] != DBNull.Value) this.AggregateGroupedPropertyValueID = (string)drec["AggregateGroupedPropertyValueID"];
            if (drec["LookUpPropertiesID"] != DBNull.Value) this.LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
            if (drec["PropertyID"] != DBNull.Value) this.PropertyID = (string)drec["PropertyID"];    
            if (drec["AggregateGroupPropertyID"] != DBNull.Value) this.AggregateGroupPropertyID = (string)drec["AggregateGroupPropertyID"];
            // BELLATORDataType must be set before PropertyValue, since the precision rounding in that
            // setter depends on the data type.
            if (drec["BELLATORDataType"] != DBNull.Value) this.BELLATORDataType = (string)drec["BELLATORDataType"];
            if (drec["LookUpQualifierID"] != DBNull.Value) this.LookUpQualifierID = (string)drec["LookUpQualifierID"];
            if (drec["QualifierID"] != DBNull.Value) this.QualifierID = (string)drec["QualifierID"];
            if (drec["TrustedState"] != DBNull.Value) this.TrustedState = (string)drec["TrustedState"];
            // ModeID, Direction and Derivation are loaded before PropertyValue. The Direction
            // setter validates at this point, before the value itself is loaded.
            if (drec["ModeID"] != DBNull.Value) this.ModeID = (string)drec["ModeID"];
            if (drec["DirectionType"] != DBNull.Value) this.Direction = (string)drec["DirectionType"];
            if (drec["Derivation"] != DBNull.Value) this.Derivation = (string)drec["Derivation"];
            if (drec["Formula"] != DBNull.Value) this.FormulaID = (string)drec["Formula"];
            if (drec["HistTagID"] != DBNull.Value) this.HistTagID = (string)drec["HistTagID"];
            if (drec["UID"] != DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) this.TID = (string)drec["TID"];
            if (drec["MasterPropID"] != DBNull.Value) this.MasterPropID = (string)drec["MasterPropID"];
            // The PropertyValue setter also copies this raw value into ActualPropertyValue. The
            // next lines then load the stored ActualPropertyValue over it when that column is not
            // null.
            if (drec["PropertyValue"] != DBNull.Value) { PropertyValue = (string)drec["PropertyValue"]; }
            if (drec["AggregatePropertyID"] != DBNull.Value) this.AggregatePropertyID = (string)drec["AggregatePropertyID"];
            // When the stored ActualPropertyValue is null, the else branch forces IsEditable to
            // true, overriding whatever AssignIsEditableFlag set while PropertyValue was loaded.
            if (drec["ActualPropertyValue"] != DBNull.Value) this.ActualPropertyValue = (string)drec["ActualPropertyValue"];
            else this.IsEditable = true;
        }

        /// <summary>
        /// Sets the values in the @containers in the IDataParameterCollection instance based on the variables of this object.
        /// </summary>
        /// <param name="IParams"></param>
        public override void SetData(IDataParameterCollection IParams)
        {

            // Fills each parameter whose name matches a field. A parameter with no matching case
            // keeps its existing value. Any parameter still null afterwards, matched or not, is
            // changed to DBNull.Value, which providers send as a database NULL.
            foreach (IDataParameter parameter in IParams)
            {
                // Every "@" is removed before matching, so "@ModeID" matches the case "ModeID".
                switch (parameter.ParameterName.Replace("@", ""))
                {

                    case "AggregateGroupedPropertyValueID":
                        parameter.Value = this.AggregateGroupedPropertyValueID;
                        break;
                    case "LookUpPropertiesID":
                        parameter.Value = this.LookUpPropertiesID;
                        break;
                    
                    case "PropertyID":
                        parameter.Value = this.PropertyID;
                        break;
    	            case "AggregateGroupPropertyID":
                        parameter.Value = this.AggregateGroupPropertyID;
                        break;
                    case "LookUpQualifierID":
                        parameter.Value = this.LookUpQualifierID;
                        break;
                    case "QualifierID":
                        parameter.Value = this.QualifierID;
                        break;
                    case "ModeID":
                        parameter.Value = this.ModeID;
                        break;
                    case "DirectionType":
                        parameter.Value = this.Direction;
                        break;
                    case "Derivation":
                        parameter.Value = this.Derivation;
                        break;
                    case "HistTagID":
                        parameter.Value = this.HistTagID;
                        break;
                    case "Formula":
                        parameter.Value = this.FormulaID;
                        break;
                    case "MasterPropID":
                        parameter.Value = this.MasterPropID;
                        break;
                    case "BELLATORDataType":
                        parameter.Value = this.BELLATORDataType;
                        break;
                    case "TrustedState":
                        parameter.Value = this.TrustedState;
                        break;
                    case "PropertyValue":
                        // This sends the display text, possibly rounded, while the
                        // ActualPropertyValue case below sends the raw input.
                        parameter.Value = this.PropertyValue;
                        break;
                    case "ActualPropertyValue":
                        parameter.Value = this.ActualPropertyValue;
                        break;
                    case "AggregatePropertyID":
                        parameter.Value = this.AggregatePropertyID;
                        break;
                    case "TID":
                        // The stored TID is ignored. The local time at save is sent as text, month
                        // first with a 24-hour clock, and is formatted with the current culture's
                        // date separator.
                        DateTime dt = DateTime.Now;
                        string Str = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        parameter.Value = Str;
                        break;
                }

                if (parameter.Value == null)
                    parameter.Value = DBNull.Value;
            }
        }

        /// <summary>
        /// Raised with this object and the name "PropertyValue" after each accepted change from
        /// PropertyValue or ProxyPropertyValue.
        /// </summary>
        public event PropertyChanged PropertyValueChanged;

        public event PropertyChanged ActualPropertyValueChanged;

        public event PropertyChanged ErrCodeChanged;
        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs when the attached formula object raises FormulaChanged, and copies that object's ID
        /// into FormulaID, which does nothing when the ID is null.
        /// </summary>
        private void FormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            BELLATORFormula formulaObj = sender as BELLATORFormula;
            FormulaID = formulaObj.ID;
        }

        #region IPropertyValue Members

        public string GetPropertyValue()
        {
            return this.PropertyValue;
        }

        public void SetPropertyValue(string propertyValue)
        {
            this.PropertyValue = propertyValue;
        }

        /// <summary>
        /// Returns early when the state is unchanged. Otherwise it sets the state and revalidates.
        /// Assigning TrustedState directly skips validation.
        /// </summary>
        public void SetTrustedState(string trustedState)
        {
            if (_trustedState == trustedState)
                return;
            this.TrustedState = trustedState;
            AggregateGroupPropertyValueValidator.GetInstance().Validate(this);
            
        }
        public bool GetOverrideState()
        {
            return this.IsOverrided;
        }

        public bool GetEditableState()
        {
            return this.IsEditable;
        }

        public string GetOverridedValue()
        {
            return this.OverridedValue;
        }

        public string GetActualPropertyValue()
        {
            return this.ActualPropertyValue;
        }

        public string GetActualOverridedValue()
        {
            return this.ActualOverridedValue;
        }

        public string GetModeID()
        {
            return this.ModeID;
        }

        /// <summary>
        /// Returns the UOM ID for this value under the project's measurement system. It finds the
        /// locale UOM of this value's property type first, then a second UOM from the lookup
        /// qualifier when LookUpQualifierID is set, or else from the property type of the aggregate
        /// group property. If PropertyID has no property type, it returns null without looking
        /// further.
        /// </summary>
        public string GetUOMID()
        {
            String propId = this.PropertyID;
            String uomCEID = null;
            BELLATORPropertyType propertyTypeObj =  BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propId);
            if (propertyTypeObj != null)
            {
                string msCEID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                uomCEID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(msCEID, propertyTypeObj.UOMTypeID);
                string lookupUOM = null;
                BELLATORProjectConfiguration projConfigObj = BELLATORModel.ChildModel.BELLATORProjConfigObj;

                if (this.LookUpQualifierID != null)
                {
                    BELLATORLookUpQualifier luObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(this.LookUpQualifierID);
                    msCEID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                    lookupUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(msCEID, luObj.UOMTypeID);
                }
                else
                {
                    BELLATORAggregateGroupedProperty agfObj = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(this.AggregateGroupPropertyID);
                    if (agfObj != null)
                    {
                        String apropId = agfObj.PropertyID;
                        BELLATORPropertyType apropertyTypeObj = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(apropId);
                        if (apropertyTypeObj != null)
                        {
                            msCEID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                            lookupUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(msCEID, apropertyTypeObj.UOMTypeID);
                        }
                    }
                }
                // Both branches reduce to "the property-type UOM if not null, else the lookup
                // UOM". For example, uomCEID null and lookupUOM "U1" gives "U1", while uomCEID
                // "U2" gives "U2" whatever the lookup found.
                if (uomCEID == lookupUOM)
                    return uomCEID;
                else
                {
                    return ((uomCEID != null) ? uomCEID : lookupUOM);
                }
            }
            return null;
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
      

        /// <summary>
        /// Always reports black, independent of the BorderColor property.
        /// </summary>
        public Color GetBorderColor()
        {
            return Color.Black;
        }

        public int GetBorderThickness()
        {
            return this.BorderThickness;
        }

        public bool GetUnderLine()
        {
            return this.UnderLine;
        }

        public ErrorCode GetErrorCode()
        {
            return this.ErrCode;
        }

        public string GetDataConfidenceLevelID()
        {
            return this.DataConfidenceLevelID;
        }
        /// <summary>
        /// Gets the property id.
        /// </summary>
        /// <returns></returns>
        public string GetPropertyID()
        {
            return _propertyID;
        }
        /// <summary>
        /// Sets the flag directly. The string overload below works it out from the values instead.
        /// </summary>
        public void SetOverrideState(bool overrideState)
        {
            this.IsOverrided = overrideState;
        }

        public void SetOverrideValue(string propertyValue)
        {
            this.OverridedValue = propertyValue;
        }

        /// <summary>
        /// Works out the override flag from the current input and PropertyValue. Every
        /// mode/derivation branch yields false only when PropertyValue is blank, and the check
        /// below also forces false when either value is blank. So the result is true exactly when
        /// both are non-blank after Trim. For example, PropertyValue "5.0" with input "" gives
        /// false, and with input "7" gives true.
        /// </summary>
        public void SetOverrideState(string currentPropertyValue)
        {
            bool overideState = false;
            if (this.ModeID == "1" && this.Derivation == "1" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
                overideState = false;
            else if (this.ModeID != "1" && this.Derivation == "4" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
                overideState = false;
            else if (this.ModeID != "1" && this.Derivation == "5" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
                overideState = false;
            else if (this.Derivation == "7" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))//If the Derivation == 7(Not Available) and the property value is null
                overideState = false;
            else
                overideState = true;
            // Whitespace-only text counts as blank because of Trim, so "  " turns the override
            // off.
            if ((currentPropertyValue == null || currentPropertyValue.Trim() == "") || 
               (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
                overideState = false;
            // Goes through the IsOverrided setter, so the previous flag is always passed to
            // MarkForUpdation.
            this.IsOverrided = overideState;
        }
        
        public void SetDataConfidenceLevelID(string dataConfidenceLevelID)
        {
            this.DataConfidenceLevelID = dataConfidenceLevelID;
        }

        /// <summary>
        /// This type reports no validator code.
        /// </summary>
        public string GetVaidatorCode()
        {
            return null;
        }

        public string GetDataType()
        {
            return this.BELLATORDataType;
        }
        /// <summary>
        /// Values of this type always accept overrides, unlike GetIsRecorded and GetIsTrended,
        /// which always answer false.
        /// </summary>
        public bool SupportsOverride()
        {
            return true;
        }

        public string GetID()
        {
            return this.AggregateGroupedPropertyValueID;
        }

        public string GetDerivation()
        {
            return this.Derivation;
        }
        /// <summary>
        /// Lets callers rerun the shared validator on demand, for example after changing fields
        /// whose setters do not validate.
        /// </summary>
        public void Validate()
        {
            AggregateGroupPropertyValueValidator.GetInstance().Validate(this);
        }
        #endregion

        #region IPropertyValue Members

        public event EventHandler DataConfidenceValueChanged;

        public event EventHandler ForeColorChanged;

        public event EventHandler BackColorChanged;

        #endregion

        public bool GetIsRecorded()
        {
            return false;
        }

        #endregion
        #region IPropertyValue Members


        /// <summary>
        /// Returns the runtime type, so a subclass reports its own type, not this one.
        /// </summary>
        public Type GetObjectType()
        {
            return this.GetType();
        }

        #endregion

        #region IPropertyValue Members


        /// <summary>
        /// Converts a value between two UOM IDs using this value's data type. Equal IDs, including
        /// both null, return the input unchanged. A null or empty value, or differing IDs where
        /// either one is null or empty, returns "". For example, from null to "U2" gives "".
        /// </summary>
        public string GetPropertyValueForUOM(string fromUOMID, string newUOMID, string propertyValue)
        {
            string strconvertedUOMValue = "";

            if(propertyValue != null && propertyValue != "")
            {
                if (fromUOMID == newUOMID) // the same unit: no conversion
                {
                    strconvertedUOMValue = propertyValue;
                }
                else
                {
                    if (fromUOMID != null && fromUOMID != "" && newUOMID != null && newUOMID != "")
                    {
                        strconvertedUOMValue = UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, propertyValue, this.BELLATORDataType);
                    }
                }
            }

            return strconvertedUOMValue;
        }

        #endregion

        #region IPropertyValue Members

        /// <summary>
        /// This type never reports itself as trended.
        /// </summary>
        public bool GetIsTrended()
        {
            return false;
        }

        #endregion
    }
}
