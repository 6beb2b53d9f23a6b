/*
 * Holds one qualifier value of a site group property as a data-bound business object. CopyRecord
 * fills it from a data record, its setters mark changed columns dirty through BaseObject, and
 * SetData writes the values back into command parameters by name. PropertyValue is the central
 * value: its setter passes the previous non-empty value to MarkForUpdation, mirrors the new value
 * into ActualPropertyValue and raises change events. ProxyPropertyValue routes a write according
 * to the override state of the BELLATORSiteGroupPropertyQualifierValue found for the mode tied to
 * Derivation. Display state (colors, border, error code, override, editability, confidence level)
 * is neither loaded nor saved; it is exposed through the IPropertyValue getters and setters. UOM
 * lookups and validation go through BELLATORModel collections and the GroupPropertyValueValidator
 * singleton.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Drawing;
using Valnoria.LightRidge.BusinessObjects.Utilities;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Most persisted setters follow one pattern: compare the incoming value with the field, store
    /// it, then call SetDirtyFlag with the column name only if it differed, so assigning an equal
    /// value leaves that column clean. The column name given to SetDirtyFlag is the one CopyRecord
    /// reads and SetData matches, which is not always the property name: Direction uses
    /// "DirectionType" and FormulaID uses "Formula".
    /// </summary>
    [Valnoria.BusinessObjects.SymDataTable("DynamicSiteGroupPropertyQualifierValue")]
    public class BELLATORDynamicSiteGroupPropertyQualifierValue : BaseObject, IPropertyValue
    {
        #region Private Variables
        /// <summary>
        /// Key of the row; the constructor gives it a fresh GUID string, and GetID returns it.
        /// </summary>
        private string _siteGroupPropertyQualifierValueID;
        /// <summary>
        /// Starts as the empty string rather than null, so the first assignment to PropertyValue
        /// skips MarkForUpdation, which only runs when a previous non-empty value exists.
        /// </summary>
        private string _propertyValue = "";
        /// <summary>
        /// Overwritten by every PropertyValue write, but also loaded from its own column by
        /// CopyRecord, so it can differ from _propertyValue after a load.
        /// </summary>
        private string _actualPropertyValue;
        private string _modeID;
        private string _derivation;
        private string _direction;
        private string _hisTagID;
        private string _userID;
        private string _tid;
        /// <summary>
        /// Holds DateTime.MinValue until a record or caller sets it.
        /// </summary>
        private DateTime _effectivePlantTime;
        /// <summary>
        /// Never becomes null through the FormulaID setter, which ignores null, so it stays ""
        /// until a real ID arrives.
        /// </summary>
        private string _formulaID = "";
        /// <summary>
        /// Kept in step with _formulaID: assigning FormulaObj copies its ID into FormulaID and
        /// subscribes to its FormulaChanged event.
        /// </summary>
        private BELLATORFormula _formulaObj = null;
        private string _groupPropertyID;
        private string _lookUpQualifierID;
        private string _lookUpPropertiesID = "";
        private string _propertyID;
        private string _qualifierID;
        private int _borderThickness;
        private string _qualifierName;
        private string _bellatorDataType;
        private string _masterPropertyID = "";
        /// <summary>
        /// Override pair: assigning OverridedValue also writes _actualOverridedValue, while
        /// ActualOverridedValue can be set on its own.
        /// </summary>
        private string _overridedValue;
        private string _actualOverridedValue;
        private bool _isOverrided;
        private bool _isEditable;
        /// <summary>
        /// In-memory only; neither CopyRecord nor SetData touches it.
        /// </summary>
        private string _dataConfidenceLevelID;
        private Color _backColor;
        private Color _foreColor;
        private Color _graphicsBackgroundColor;
        private ErrorCode _errCode;
        private string _siteComponentPropID;
        private string _trustedState;
        private bool _underLine;
        private string _dynamicCaseID;
        #endregion
        #region Public Variables
        /// <summary>
        /// The key is assigned through its setter, so a new object starts with that column dirty;
        /// CopyRecord replaces the GUID when the record's key column is not null.
        /// </summary>
        public BELLATORDynamicSiteGroupPropertyQualifierValue() {
            SiteGroupPropertyQualifierValueID = Guid.NewGuid().ToString();
        }
        [SymDataField("SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID", false, 0, DisplayTypes.Label, DisplayEditTypes.Label)]
        [SymKeyField("SiteGroupPropertyQualifierValueID")]
        public string SiteGroupPropertyQualifierValueID
        {
            get { return _siteGroupPropertyQualifierValueID; }
            // Unlike most setters here, this one flags the column dirty on every assignment, even
            // when the value is equal.
            set { _siteGroupPropertyQualifierValueID = value; SetDirtyFlag("SiteGroupPropertyQualifierValueID"); }
        }
        [SymForeignKeyField("GroupPropertyID",typeof(BELLATORDynamicSiteComponentGroupProperties),"AttributeName","GroupPropertyID")]
        [SymDataField("GroupPropertyID", "GroupPropertyID", "GroupProperty ", false, 0, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.2)]
        public string GroupPropertyID
        {
            get { return _groupPropertyID; }
            set
            {
                bool dirtyState = false;

                // String != compares content, and null and "" count as different, e.g. a null
                // field assigned "" is flagged dirty.
                if (_groupPropertyID != value)
                {
                    dirtyState = true;
                }

                _groupPropertyID = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("GroupPropertyID");
                }
            }
        }

        [SymForeignKeyField("LookUpQualifierID", typeof(BELLATORLookUpQualifiers), "LookUpQualifierID", "LookUpQualifierID")]
        [SymDataField("LookUpQualifierID", "LookUpQualifierID", "LookUp Qualifiers", false, 1, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.2)]
        public string LookUpQualifierID
        {
            get { return _lookUpQualifierID; }
            set
            {
                bool dirtyState = false;

                if (_lookUpQualifierID != value)
                {
                    dirtyState = true;
                }

                _lookUpQualifierID = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("LookUpQualifierID");
                }
            }
        }
        /// <summary>
        /// Initialised to "" and passed as one of the four lookup keys in ProxyPropertyValue.
        /// </summary>
        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 11, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.2)]

        public string LookUpPropertiesID
        {
            get { return _lookUpPropertiesID; }
            set
            {
                bool dirtyState = false;

                if (_lookUpPropertiesID != value)
                {
                    dirtyState = true;
                }

                _lookUpPropertiesID = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("LookUpPropertiesID");
                }
            }
        }
        [SymDataField("PropertyID", "PropertyID", "PropertyID", false, 2, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.5)]
        public string PropertyID
        {
            get { return _propertyID; }
            set
            {
                bool dirtyState = false;

                if (_propertyID != value)
                {
                    dirtyState = true;
                }

                _propertyID = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("PropertyID");
                }
            }
        }
        [SymDataField("QualifierID", "QualifierID", "QualifierID", false, 2, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.5)]
        public string QualifierID
        {
            get { return _qualifierID; }
            set
            {
                bool dirtyState = false;

                if (_qualifierID != value)
                {
                    dirtyState = true;
                }

                _qualifierID = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("QualifierID");
                }
            }
        }

        [SymDataField("PropertyValue", "PropertyValue", "SID_PROPERTYVALUE", true, 2, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.5)]
        public string PropertyValue
        {
            // Synchronized on both accessors takes a lock on this instance, so concurrent gets and
            // sets of PropertyValue run one at a time, and everything the setter calls
            // (ActualPropertyValue, event handlers, SetDirtyFlag) runs while that lock is held.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _propertyValue; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Any exception thrown inside this block, from MarkForUpdation, a handler or
                // SetDirtyFlag, is discarded: the setter returns normally and the steps after the
                // throwing one do not run.
                try
                {
                    bool dirtyState = false;

                    // The change test is made against ActualPropertyValue, not _propertyValue. The
                    // two stay equal through this setter, so they differ only after
                    // ActualPropertyValue was set on its own, e.g. PropertyValue "5" with a loaded
                    // ActualPropertyValue "7": assigning "5" then still flags PropertyValue dirty.
                    if (this.ActualPropertyValue != value)
                    {
                        dirtyState = true;
                    }
                    // The outgoing value is handed to MarkForUpdation with the current tick count
                    // before it is overwritten; a null or empty previous value is not recorded.
                    if ((_propertyValue != null) && (_propertyValue != ""))
                    {
                        MarkForUpdation("PropertyValue", "PropertyValue", DateTime.Now.Ticks, _propertyValue);
                    }

                    _propertyValue = value;
                    // Goes through the ActualPropertyValue setter, so ActualPropertyValueChanged
                    // is raised before PropertyValueChanged below.
                    ActualPropertyValue = value;
                    // Raised on every assignment, whether or not the value changed; only the dirty
                    // flag depends on dirtyState.
                    if (PropertyValueChanged != null)
                        PropertyValueChanged(this, "PropertyValue");
                    // The dirty flag is set last, after all handlers have run.
                    if (dirtyState)
                    {
                        base.SetDirtyFlag("PropertyValue");
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Write-only. Whether the write goes through the full PropertyValue setter depends on the
        /// override state of the matching value for the mode derived from Derivation.
        /// </summary>
        public string ProxyPropertyValue
        {
            set
            {
                // If Derivation yields no mode ID (null or ""), the assigned value is dropped and
                // nothing on this object changes.
                string proxyModeID = BELLATORModel.ModeCodes.GetModeIDFromDerivation(this.Derivation);
                if (proxyModeID != null && proxyModeID != "")
                {
                    // Looks up the BELLATORSiteGroupPropertyQualifierValue with the same
                    // GroupPropertyID, LookUpPropertiesID and QualifierID, and the mode found
                    // above.
                    BELLATORSiteGroupPropertyQualifierValue siteGroupPropQualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(this.GroupPropertyID, this.LookUpPropertiesID, this.QualifierID, proxyModeID);
                    // When that value is overridden, the fields are written directly:
                    // PropertyValueChanged is raised, but MarkForUpdation is not called and the
                    // PropertyValue column is not flagged. The ActualPropertyValue setter can
                    // still flag its own column.
                    if (siteGroupPropQualifierValueObj.IsOverrided)
                    {
                        _propertyValue = value;
                        ActualPropertyValue = value;
                        if (PropertyValueChanged != null)
                            PropertyValueChanged(this, "PropertyValue");
                    }
                    else
                    {
                        // Otherwise the full setter runs: previous value recorded, events raised,
                        // dirty flag set on change.
                        PropertyValue = value;
                    }
                }
            }
        }

        [SymDataField("ActualPropertyValue", "ActualPropertyValue", "ActualPropertyValue", false, 2, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.5)]
        public string ActualPropertyValue
        {
            get { return _actualPropertyValue; }
            set
            {
                bool dirtyState = false;

                if (_actualPropertyValue != value)
                {
                    dirtyState = true;
                }

                _actualPropertyValue = value;
                // Raised on every assignment, before the dirty flag, even when the value is
                // unchanged.
                if (ActualPropertyValueChanged != null)
                    ActualPropertyValueChanged(this, "ActualPropertyValue");
                if (dirtyState)
                {
                    base.SetDirtyFlag("ActualPropertyValue");
                }
            }
        }
        [SymForeignKeyField("ModeID", typeof(BELLATORDefinedModes), "ModeName", "ModeId")]
        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 3, DisplayTypes.ComboBox, DisplayEditTypes.Label, 0.9)]
        public string ModeID
        {
            get { return _modeID; }
            set
            {
                bool dirtyState = false;

                if (_modeID != value)
                {
                    dirtyState = true;
                }

                _modeID = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("ModeID");
                }
            }
        }
        [SymForeignKeyField("DirectionType", typeof(BELLATORPropertyDirections), "Direction", "ID")]
        [SymDataField("DirectionType", "Direction", "SID_I/O", true, 4, DisplayTypes.ComboBox, DisplayEditTypes.StringEdit, 0.4)]
        public string Direction
        {
            get { return _direction; }
            set
            {
                bool dirtyState = false;

                if (_direction != value)
                {
                    dirtyState = true;
                }

                _direction = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("DirectionType");
                }
            }
        }

        
        [SymDataField("Derivation", "Derivation", "SID_INPUTSOURCE", true, 5, DisplayTypes.ComboBox, DisplayEditTypes.StringEdit, 0.4)]
        [SymForeignKeyField("Derivation", typeof(BELLATORPropertyDerivationTypes), "DerivationType", "ID")]
        public string Derivation
        {
            get { return _derivation; }
            set
            {
                bool dirtyState = false;

                if (_derivation != value)
                {
                    dirtyState = true;
                }

                _derivation = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("Derivation");
                }
            }
        }
        /// <summary>
        /// DateTime inequality compares the tick values, so times that differ only by a fraction of
        /// a second still count as a change.
        /// </summary>
        [SymDataField("EffectivePlantTime", "EffectivePlantTime", "Effective Plant Time", true, 6, DisplayTypes.DateTimePicker, DisplayEditTypes.StringEdit, 0.2)]
        public DateTime EffectivePlantTime
        {

            get { return _effectivePlantTime; }
            set
            {
                bool dirtyState = false;

                if (_effectivePlantTime != value)
                {
                    dirtyState = true;
                }

                _effectivePlantTime = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("EffectivePlantTime");
                }
            }
        }
        [SymDataField("DynamicCaseID", "DynamicCaseID", "Dynamic Case ID", false, 6, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.2)]
        public string DynamicCaseID
        {
            get { return _dynamicCaseID; }
            // Always flags the column dirty, even when the same case ID is assigned again.
            set
            {
                _dynamicCaseID = value;
                base.SetDirtyFlag("DynamicCaseID");
            }
        }

        /// <summary>
        /// Holds the formula's ID and is what CopyRecord and SetData exchange with the "Formula"
        /// column; FormulaObj is the in-memory object behind it.
        /// </summary>
        [SymComplexField("Formula", typeof(BELLATORFormula), "ID", "FormulaID", "FormulaObj")]
        [SymDataField("Formula", "Formula", "Formula", false, 7, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.8, typeof(BELLATORFormula))]
        public string FormulaID
        {
            get { return _formulaID; }
            set
            {
                // A null assignment is ignored, so the field keeps "" or the earlier ID.
                if (value != null)
                {
                    bool dirtyState = false;

                    if (_formulaID != value)
                    {
                        dirtyState = true;
                    }

                    _formulaID = value;

                    if (dirtyState)
                    {
                        base.SetDirtyFlag("Formula");
                    }
                }
            }
        }
        [SymDataField("HistTagID", "HistTagID", "SID_HISTTAGID", true, 8, DisplayTypes.Label, DisplayEditTypes.Label, 0.2)]
        public string HistTagID
        {
            get { return _hisTagID; }
            set
            {
                bool dirtyState = false;

                if (_hisTagID != value)
                {
                    dirtyState = true;
                }

                _hisTagID = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("HistTagID");
                }
            }
        }
        [SymUserField("UID")]
        [SymDataField("UID", "UID", "UID", false, 9, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.5)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; base.SetDirtyFlag(this.UserID); }
        }

        [SymDataField("TID", "TID", "TID", false, 10, DisplayTypes.TimeCtrl, DisplayEditTypes.StringEdit)]
        [SymTimeField("TID")]
        public string TID
        {
            get { return _tid; }
            set { _tid = value; base.SetDirtyFlag(this.TID); }
        }

        /// <summary>
        /// Not read by CopyRecord or written by SetData; only FormulaID reaches the database.
        /// </summary>
        [SymViewField("FormulaObj", "FormulaObj", "SID_FORMULA", false, 11, DisplayTypes.Picker, DisplayEditTypes.StringEdit, 0.8, typeof(BELLATORFormula))]
        public BELLATORFormula FormulaObj
        {
            set
            {
                // A null object is ignored: the previous formula object and FormulaID stay as they
                // were.
                if (value != null)
                {

                    bool dirtyState = false;

                    if (_formulaObj != value)
                    {
                        dirtyState = true;
                    }

                    _formulaObj = value;
                    // Copying the ID goes through the FormulaID setter, so a different ID also
                    // flags the "Formula" column, besides "FormulaObj" below.
                    this.FormulaID = _formulaObj.ID;
                    // Removing before adding keeps at most one subscription of this handler on the
                    // same formula object, even when the same object is assigned several times.
                    _formulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
                    _formulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);
                    if (dirtyState)
                    {
                        base.SetDirtyFlag("FormulaObj");
                    }
                }
            }
            get
            {
                return _formulaObj;
            }
        }

        [SymDataField("MasterPropID", "MasterPropID", "MasterPropID", false, 14, DisplayTypes.ComboBox, DisplayEditTypes.StringEdit, 0.4)]
        public string MasterPropID
        {
            get { return _masterPropertyID; }
            set
            {
                bool dirtyState = false;

                if (_masterPropertyID != value)
                {
                    dirtyState = true;
                }

                _masterPropertyID = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("MasterPropID");
                }
            }
        }

        /// <summary>
        /// Display-only: the setter flags nothing and CopyRecord does not load it.
        /// </summary>
        [SymViewField("QualifierName", "QualifierName", "QualifierName", false, 15, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.4, typeof(string))]
        public string QualifierName
        {
            get { return _qualifierName; }
            set { _qualifierName = value; }
        }

        [SymDataField("BELLATORDataType", "BELLATORDataType", "BELLATORDataType", false, 0, DisplayTypes.Label, DisplayEditTypes.Label)]
        public string BELLATORDataType
        {
            get { return _bellatorDataType; }
            set
            {
                bool dirtyState = false;

                if (_bellatorDataType != value)
                {
                    dirtyState = true;
                }

                _bellatorDataType = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("BELLATORDataType");
                }
            }
        }

        [SymDataField("TrustedState", "TrustedState", "TrustedState", false, 0, DisplayTypes.Label, DisplayEditTypes.Label)]
        public string TrustedState
        {
            get { return _trustedState; }
            set
            {
                bool dirtyState = false;

                if (_trustedState != value)
                {
                    dirtyState = true;
                }

                _trustedState = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("TrustedState");
                }
            }
        }

        [SymDataField("SiteComponentPropID", "SiteComponentPropID", "SiteComponentPropID", false, 16, DisplayTypes.Label, DisplayEditTypes.StringEdit, 0.4)]
        public string SiteComponentPropID
        {
            get { return _siteComponentPropID; }
            set
            {
                bool dirtyState = false;

                if (_siteComponentPropID != value)
                {
                    dirtyState = true;
                }

                _siteComponentPropID = value;

                if (dirtyState)
                {
                    base.SetDirtyFlag("SiteComponentPropID");
                }
            }
        }

        #endregion
        #region IPropertyValue Members

        /// <summary>
        /// The setter writes both the overridden value and ActualOverridedValue.
        /// </summary>
        public string OverridedValue
        {
            set { _overridedValue = value; this.ActualOverridedValue = value; }
            get { return _overridedValue; }
        }

        public string ActualOverridedValue
        {
            set { _actualOverridedValue = value; }
            get { return _actualOverridedValue; }
        }

        public bool UnderLine
        {
            get { return _underLine; }
            set { _underLine = value; }
        }

        /// <summary>
        /// Plain flag; SetOverrideState(string) derives it from ModeID, Derivation and the values,
        /// and SetOverrideState(bool) sets it directly.
        /// </summary>
        public bool IsOverrided
        {
            set { _isOverrided = value; }
            get { return _isOverrided; }
        }


        public event EventHandler DataConfidenceValueChanged;
        /// <summary>
        /// Stored as given; this setter raises no event.
        /// </summary>
        public string DataConfidenceLevelID
        {
            get
            {
                return this._dataConfidenceLevelID;
            }
            set
            {
                this._dataConfidenceLevelID = value;
            }
        }

        public event EventHandler ForeColorChanged;
        public Color BackColor
        {
            set
            {
                // BackColorChanged is raised only when the color actually changes. Color equality
                // also compares the named-color state, so a named color and an ARGB color with the
                // same channels count as different and raise it.
                if (_backColor != value)
                {
                    _backColor = value;
                    if (BackColorChanged != null)
                        BackColorChanged(this, new EventArgs());
                }
            }
            get
            {
                return _backColor;
            }
        }
        public event EventHandler BackColorChanged;
        public Color ForeColor
        {
            set
            {
                // Same rule as BackColor: ForeColorChanged is raised only when the color actually
                // changes.
                if (_foreColor != value)
                {
                    _foreColor = value;

                    if (ForeColorChanged != null)
                        ForeColorChanged(this, new EventArgs());
                }
            }
            get { return _foreColor; }
        }

        /// <summary>
        /// Unlike BackColor and ForeColor, this setter and BorderThickness raise no event.
        /// </summary>
        public Color GraphicsBackGroundColor
        {
            set
            {
                _graphicsBackgroundColor = value;
            }
            get
            {
                return _graphicsBackgroundColor;
            }
        }

        public int BorderThickness
        {
            set
            {
                _borderThickness = value;
            }
            get
            {
                return _borderThickness;
            }
        }

        public ErrorCode ErrCode
        {
            set
            {
                // ErrCodeChanged is raised only on an actual change, with "ErrCode" as the
                // property name.
                if (_errCode != value)
                {
                    _errCode = value;
                    if (ErrCodeChanged != null)
                        ErrCodeChanged(this, "ErrCode");
                }
            }
            get
            {
                return _errCode;
            }
        }

        /// <summary>
        /// CopyRecord sets this to true when the record's ActualPropertyValue column is null;
        /// nothing here sets it back to false.
        /// </summary>
        public bool IsEditable
        {
            set { _isEditable = value; }
            get { return _isEditable; }
        }

        /// <summary>
        /// A DBNull column leaves the current value untouched. Every assignment goes through the
        /// public setter, so loading into an object whose values differ marks those columns dirty,
        /// and the PropertyValue assignment also raises its events and may call MarkForUpdation.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["SiteGroupPropertyQualifierValueID"] != System.DBNull.Value)
                this.SiteGroupPropertyQualifierValueID = (string)drec["SiteGroupPropertyQualifierValueID"];
            if (drec["LookUpPropertiesID"] != System.DBNull.Value)
                this.LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
            if (drec["PropertyID"] != System.DBNull.Value)
                this.PropertyID = (string)drec["PropertyID"];
            if (drec["GroupPropertyID"] != System.DBNull.Value)
                this.GroupPropertyID = (string)drec["GroupPropertyID"];
            if (drec["BELLATORDataType"] != System.DBNull.Value)
                this.BELLATORDataType = (string)drec["BELLATORDataType"];
            if (drec["LookUpQualifierID"] != System.DBNull.Value)
                this.LookUpQualifierID = (string)drec["LookUpQualifierID"];
            if (drec["QualifierID"] != System.DBNull.Value)
                this.QualifierID = (string)drec["QualifierID"];
            if (drec["TrustedState"] != System.DBNull.Value)
                this.TrustedState = (string)drec["TrustedState"];
            // The PropertyValue setter also overwrites ActualPropertyValue. The stored
            // ActualPropertyValue column is applied last, so it wins: PropertyValue "10" with
            // ActualPropertyValue "12" ends with 10 and 12.
            if (drec["PropertyValue"] != System.DBNull.Value)
                this.PropertyValue = (string)drec["PropertyValue"];
            if (drec["ModeID"] != System.DBNull.Value)
                this.ModeID = (string)drec["ModeID"];
            if (drec["DirectionType"] != System.DBNull.Value)
                this.Direction = (string)drec["DirectionType"];
            if (drec["Derivation"] != System.DBNull.Value)
                this.Derivation = (string)drec["Derivation"];
            if (drec["Formula"] != System.DBNull.Value)
                this.FormulaID = (string)drec["Formula"];
            if (drec["HistTagID"] != System.DBNull.Value)
                this.HistTagID = (string)drec["HistTagID"];
            if (drec["UID"] != System.DBNull.Value)
                this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                this.TID = (string)drec["TID"];
            if (drec["MasterPropID"] != System.DBNull.Value)
                this.MasterPropID = (string)drec["MasterPropID"];
            if (drec["PropertyValue"] != System.DBNull.Value)
                this.PropertyValue = (string)drec["PropertyValue"];
            if (drec["SiteComponentPropID"] != System.DBNull.Value)
                this.SiteComponentPropID = (string)drec["SiteComponentPropID"];
            if (drec["DynamicCaseID"] != System.DBNull.Value)
                this.DynamicCaseID = (string)drec["DynamicCaseID"];
            // Convert.ToDateTime accepts either a DateTime column or a string it can parse.
            if (drec["EffectivePlantTime"] != System.DBNull.Value)
                this.EffectivePlantTime = Convert.ToDateTime(drec["EffectivePlantTime"]);
            // When this column is null, ActualPropertyValue keeps the copy made by the
            // PropertyValue setter, and the row is marked editable.
            if (drec["ActualPropertyValue"] != System.DBNull.Value)
                this.ActualPropertyValue = (string)drec["ActualPropertyValue"];
            else
                IsEditable = true;
        }

        /// <summary>
        /// Each parameter's name, stripped of "@", is matched against the column names. Matching
        /// parameters take the current property value, and any parameter left holding null, matched
        /// or not, is given DBNull.
        /// </summary>
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (System.Data.IDataParameter param in IParams)
            {
                // Replace removes every "@" in the name, e.g. "@ModeID" becomes "ModeID"; names
                // that match no case keep whatever value they already had.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "SiteGroupPropertyQualifierValueID":
                        param.Value = this.SiteGroupPropertyQualifierValueID;
                        break;
                    case "LookUpPropertiesID":
                        param.Value = this.LookUpPropertiesID;
                        break;
                    case "PropertyID":
                        param.Value = this.PropertyID;
                        break;
                    case "GroupPropertyID":
                        param.Value = this.GroupPropertyID;
                        break;
                    case "LookUpQualifierID":
                        param.Value = this.LookUpQualifierID;
                        break;
                    case "QualifierID":
                        param.Value = this.QualifierID;
                        break;
                    case "ModeID":
                        param.Value = this.ModeID;
                        break;
                    case "DirectionType":
                        param.Value = this.Direction;
                        break;
                    case "Derivation":
                        param.Value = this.Derivation;
                        break;
                    case "HistTagID":
                        param.Value = this.HistTagID;
                        break;
                    case "Formula":
                        param.Value = this.FormulaID;
                        break;
                    case "MasterPropID":
                        param.Value = this.MasterPropID;
                        break;
                    case "BELLATORDataType":
                        param.Value = this.BELLATORDataType;
                        break;
                    case "TrustedState":
                        param.Value = this.TrustedState;
                        break;
                    case "EffectivePlantTime":
                        // EffectivePlantTime is passed as a string produced by SymConverter, not
                        // as a DateTime.
                        param.Value = SymConverter.Convert(typeof(DateTime), this.EffectivePlantTime, typeof(string));
                        break;
                    case "DynamicCaseID":
                        param.Value = this.DynamicCaseID;
                        break;
                    case "PropertyValue":
                        param.Value = this.PropertyValue;
                        break;
                    case "ActualPropertyValue":
                        param.Value = this.ActualPropertyValue;
                        break;
                    case "SiteComponentPropID":
                        param.Value = this.SiteComponentPropID;
                        break;
                    // The stored _tid is not used: each save stamps the local current time in
                    // month-day-year, 24-hour form.
                    case "TID":
                        DateTime dt = System.DateTime.Now;
                        string s = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = s;
                        break;
                }
                // Runs for every parameter, so a null property value reaches the provider as
                // DBNull rather than null.
                if (param.Value == null)
                    param.Value = System.DBNull.Value;
            }
        }

        /// <summary>
        /// PropertyChanged handlers receive the sender and the property name as a string, e.g.
        /// "PropertyValue".
        /// </summary>
        public event PropertyChanged PropertyValueChanged;
        public event PropertyChanged ActualPropertyValueChanged;
        public event PropertyChanged ErrCodeChanged;

        #endregion
        #region private methods

        /// <summary>
        /// Keeps FormulaID in step when the subscribed formula object changes its ID. The sender is
        /// cast with "as", so the handler fails if the sender is not an BELLATORFormula.
        /// </summary>
        void FormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            BELLATORFormula formulaObj = sender as BELLATORFormula;
            this.FormulaID = formulaObj.ID;
        }

        #endregion
        #region IPropertyValue Members


        public string GetPropertyValue()
        {
            return this.PropertyValue;
        }

        /// <summary>
        /// Returns "" for a null or empty input. Equal UOM IDs return the input unchanged, even
        /// when both IDs are null. Otherwise both IDs must be non-empty for UOMConversionUtility to
        /// convert using BELLATORDataType; if either is missing the result is "". Example: "A" to
        /// "A" with value "3" returns "3", while null to "B" returns "".
        /// </summary>
        public string GetPropertyValueForUOM(string fromUOMID, string newUOMID, string propertyValue)
        {
            string updatedUOMPropVal = "";
            if (propertyValue != null && propertyValue != "")
            {
                if (fromUOMID == newUOMID)
                {
                    updatedUOMPropVal = propertyValue;
                }
                else if (fromUOMID != null && fromUOMID != "" && newUOMID != null && newUOMID != "")
                {
                    updatedUOMPropVal = UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, propertyValue, this.BELLATORDataType);
                }
            }
            return updatedUOMPropVal;
        }


        public void SetPropertyValue(string propertyValue)
        {
            this.PropertyValue = propertyValue;
        }

        /// <summary>
        /// Does nothing when the state is unchanged; only a real change stores the value through
        /// the TrustedState setter (flagging the column) and then revalidates.
        /// </summary>
        public void SetTrustedState(string trustedState)
        {

            if (_trustedState == trustedState)
                return;
            else
                this.TrustedState = trustedState;
            // Validation runs after the new state is stored, so the validator sees it.
            GroupPropertyValueValidator.GetInstance().Validate(this);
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
        /// With a LookUpQualifierID, the UOM is the locale UOM for the qualifier's UOM type in the
        /// project's measurement system. Without one, it is the UOM of the site component group
        /// property named by GroupPropertyID, or null when none is found.
        /// </summary>
        public string GetUOMID()
        {
            string uomID = null;
            if (this.LookUpQualifierID != null)
            {
                BELLATORLookUpQualifier lookUpQualifierObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(this.LookUpQualifierID);
                // The measurement system comes from the project configuration, so the same
                // qualifier can resolve to different UOMs under different project settings.
                string measSysID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
                uomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, lookUpQualifierObj.UOMTypeID);
            }
            else
            {
                BELLATORSiteComponentGroupProperty siteCompGroupPropObj = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(this.GroupPropertyID);
                if (siteCompGroupPropObj != null)
                    uomID = siteCompGroupPropObj.UOM;
            }
            return uomID;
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
        /// Constant: every value reports a black border regardless of its state.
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

        public string GetPropertyID()
        {
            return null;
        }
        /// <summary>
        /// Sets the flag as given, with none of the checks that the string overload applies.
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
        /// Decides whether this value counts as overridden. currentPropertyValue is only tested for
        /// blankness, never compared with PropertyValue.
        /// </summary>
        public void SetOverrideState(string currentPropertyValue)
        {
            bool overrideState = false;
            // The ModeID "1" test applies only with Derivation "1"; Derivations "4", "5" and "7"
            // give false for a blank PropertyValue whatever the mode.
            if (this.ModeID == "1" && this.Derivation == "1" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
            {
                overrideState = false;
            }
            else if (this.Derivation == "4" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
            {
                overrideState = false;
            }
            else if (this.Derivation == "5" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
            {
                overrideState = false;
            }
            else if (this.Derivation == "7" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
            {
                overrideState = false;
            }
            else
            {
                overrideState = true;
            }
            // This check runs after the chain above and can only turn the result to false. Every
            // false branch above also needs a blank PropertyValue, so the net result is true
            // exactly when both currentPropertyValue and PropertyValue are non-blank after
            // trimming. Example: PropertyValue "3" with current "3" gives true; the same with
            // current " " gives false.
            if (currentPropertyValue == null || currentPropertyValue.Trim() == "" || this.PropertyValue == null || this.PropertyValue.Trim() == "")
            {
                overrideState = false;
            }
            this.IsOverrided = overrideState;
        }
        public void SetDataConfidenceLevelID(string dataConfidenceLevelID)
        {
           
            DataConfidenceLevelID = dataConfidenceLevelID;
        }

        public string GetVaidatorCode()
        {
            return null;
        }

        public string GetDataType()
        {
            return this.BELLATORDataType;
        }

        /// <summary>
        /// Constant true, so callers treat every instance as able to hold an override.
        /// </summary>
        public bool SupportsOverride()
        {
            return true;
        }

        public string GetID()
        {
            return this.SiteGroupPropertyQualifierValueID;
        }

        public string GetDerivation()
        {
            return this.Derivation;
        }

        #endregion

        #region IPropertyValue Members


        /// <summary>
        /// Unlike SetTrustedState, this runs the validator on every call, whether or not anything
        /// changed.
        /// </summary>
        public void Validate()
        {            
            GroupPropertyValueValidator.GetInstance().Validate(this);
        }

        /// <summary>
        /// GetType returns the runtime type, so a subclass instance reports the subclass.
        /// </summary>
        public Type GetObjectType()
        {
            return this.GetType();
        }

        /// <summary>
        /// Constant false, like GetIsTrended below.
        /// </summary>
        public bool GetIsRecorded()
        {
            return false;
        }

        public bool GetIsTrended()
        {
            return false;
        }

        #endregion
    }
}
