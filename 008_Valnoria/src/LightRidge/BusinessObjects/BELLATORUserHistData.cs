/*
 * Holds one row of the UserHistData table as a change-tracked business object, with string
 * properties backed by fields and setters that mark their column dirty through the base object.
 * CopyRecord fills the properties from a data record and skips DBNull columns. SetData writes them
 * back into command parameters matched by name, and stamps the time column with the current time.
 * InterfaceValue, ModelUOM, InterfaceUnits and PostFilterUserOverride together drive a derived
 * display value through UOMConversionUtility, and a non-blank post-filter override replaces the
 * stored interface value. Three formula objects are created with the record and kept in step with
 * their ID columns by FormulaChanged handlers; the main formula's handler also gives an unowned
 * formula this record's HistTagUID.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

using Valnoria.LightRidge.BusinessObjects.TypeEditors;
using Valnoria.LightRidge.BusinessObjects.Utilities;


namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Each setter calls SetDirtyFlag with the column name given first in its SymDataField or
    /// SymViewField attribute. For FormulaID ("Formula") and UOMTypeID ("UOMType") that name
    /// differs from the property name, so searches for dirty columns must use the attribute name.
    /// </summary>
    [SymDataTable("UserHistData")]
    public class BELLATORUserHistData : BaseObject
    {
        /// <summary>
        /// Backing fields for the persisted columns. Every value is held as text, including limits,
        /// readings and factors, and this class never parses any of them.
        /// </summary>
        private string _histTagUID;
        private string _histTag;
        private string _generalDesc;
        private string _equipTag;
        private string _propertyID;
        private string _finalValueWithoutOverrides;
        private string _interfaceValue;
        private string _serverID;
        private string _histDesc;
        private string _histUnits;
        private string _measType;
        private string _filterSelection;
        private string _validRangeLowerLimit;
        private string _validRangeUpperLimit;
        private string _onOffThresholdLowerLimit;
        private string _onOffThresholdUpperLimit;
        private string _offConditionSubstituteValue;
        private string _startOfPeriodValue;
        private string _endOfPeriodValue;
        private string _spotValue;
        private string _averageValueForPeriodEntered;
        private string _lastValidAverageValue;
        private string _historyValue;
        private string _dataQuality;
        private string _activeFilterReturnValue;
        private string _meterOnOffStatusFlag;
        private string _complexEquipOnOff;
        private string _calibrationFactor;
        private string _preFilterUserOverride;
        private string _interfaceUnits;
        private string _postFilterUserOverride;
        private string _comments;
        
        /// <summary>
        /// The formula IDs start as empty strings rather than null, and their setters ignore null,
        /// so they read as "" until an ID is assigned.
        /// </summary>
        private string _formulaID = "";
        /// <summary>
        /// Replaced in the constructor by a fresh formula object, so FormulaObj is never null after
        /// construction; the setter below also refuses null.
        /// </summary>
        private BELLATORFormula _formulaObj = null;
        private string _conversionFormulaID ="";
        private BELLATORFormula _conversionFormulaObj = null;
        private string _customFormulaID = "";
        private BELLATORFormula _customFormulaObj = null;

        private string _name;
        private string _id;
        
        private string _modelUOM;
        private string _uomTypeID;
        /// <summary>
        /// Copies of the last non-empty InterfaceValue and the InterfaceUnits in force when it was
        /// set. Only the InterfaceValue setter writes them, before any override substitution, so
        /// they keep the value as it was given.
        /// </summary>
        private string _underlyingInterfaceUnits;
        private string _underlyingInterfaceValue;
        private string _tagImportance;
        private string _status;
        private string _condition;
        private string _actions;
        private string _histUnitStringFromDH;
        private string _displayInterfaceValue;
        /// <summary>
        /// UserID and TimeID start as "" and, unlike most fields, are not dirty-tracked by their
        /// setters.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        private string _errorStatus;
        /// <summary>
        /// Backing field for PlantUnit, despite its name.
        /// </summary>
        private string _unit;
        private string _systemStatus;
        private string _scenario;
        private string _measurement;
        private string _modeID;

        /// <summary>
        /// Builds a record that is distinct before it is saved, then gives each of the three
        /// formula slots its own empty formula with the matching change handler. The -= before +=
        /// mirrors the property setters, where it keeps a single subscription; on a fresh object it
        /// removes nothing.
        /// </summary>
        public BELLATORUserHistData()
        {
            // Goes through the setter, so HistTagUID is already marked dirty on a new object.
            // CopyRecord overwrites it with the stored key when a row is loaded.
            HistTagUID = Guid.NewGuid().ToString();

            _formulaObj = new BELLATORFormula();
            FormulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
            FormulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);

            _conversionFormulaObj = new BELLATORFormula();
            ConversionFormulaObj.FormulaChanged -= new EventHandler(ConversionFormulaObj_FormulaChanged);
            ConversionFormulaObj.FormulaChanged += new EventHandler(ConversionFormulaObj_FormulaChanged);

            _customFormulaObj = new BELLATORFormula();
            CustomFormulaObj.FormulaChanged -= new EventHandler(CustomFormulaObj_FormulaChanged);
            CustomFormulaObj.FormulaChanged += new EventHandler(CustomFormulaObj_FormulaChanged);
        }

        /// <summary>
        /// HistTagUID is the key column. The formula handler copies it into a formula's
        /// SourceObjectID only while that ID is blank, so changing the key later leaves formulas
        /// stamped earlier with the old value.
        /// </summary>
        [SymDataField("HistTagUID", "HistTagUID", "HistTag UID", false, 0, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        [SymKeyField("HistTagUID")]
        public string HistTagUID
        {
            get { return _histTagUID; }
            set 
            {
                _histTagUID = value;
                this.SetDirtyFlag("HistTagUID");
            }
        }

        [SymDataField("HistTag", "HistTag", "SID_HISTTAG", true, 0, DisplayTypes.Text, DisplayEditTypes.Button, 0.2, true)]
        public string HistTag
        {
            get { return _histTag; }
            set
            {
                _histTag = value;
                this.SetDirtyFlag("HistTag");
            }
        }

        /// <summary>
        /// Unlike most setters here, this one compares first, so assigning the current value again
        /// leaves the dirty state unchanged. The foreign key links the stored value to
        /// BELLATORLevels.
        /// </summary>
        [SymDataField("PlantUnit", "PlantUnit", "SID_LEVEL", true, 1, DisplayTypes.ComboBoxData, DisplayEditTypes.Button)]       
        [SymForeignKeyField("PlantUnit", typeof(BELLATORLevels), "Name", "LevelID")]
        public string PlantUnit
        {
            get { return _unit; }
            set {   if (value != _unit) 
                    {
                        _unit = value;
                        this.SetDirtyFlag("PlantUnit");
                    }
            }
        }

        [SymDataField("GeneralDesc", "GeneralDesc", "SID_GENERAL_DESC", true, 2, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string GeneralDesc
        {
            get { return _generalDesc; }
            set
            {
                _generalDesc = value;
                this.SetDirtyFlag("GeneralDesc");
            }
        }

        [SymDataField("EquipTag", "EquipTag", "SID_EQUIPTAG", true, 3, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string EquipTag
        {
            get { return _equipTag; }
            set
            {
                _equipTag = value;
                this.SetDirtyFlag("EquipTag");
            }
        }

        [SymDataField("PropertyID", "PropertyID", "Property ID", false, 5, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string PropertyID
        {
            get { return _propertyID; }
            set
            {
                _propertyID = value;
                this.SetDirtyFlag("PropertyID");
            }
        }

        [SymDataField("FinalValueWithoutOverrides", "FinalValueWithoutOverrides", "SID_FINALOVERRIDES", true, 23, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        public string FinalValueWithoutOverrides
        {
            get { return _finalValueWithoutOverrides; }
            set
            {
                _finalValueWithoutOverrides = value;
                this.SetDirtyFlag("FinalValueWithoutOverrides");
            }
        }


        /// <summary>
        /// Setting the units does not recompute DisplayInterfaceValue. The display only follows a
        /// new unit when InterfaceValue or ModelUOM is next assigned. InterfaceValue also reads
        /// these units to fill UnderlyingInterfaceUnits, so units must be set first, as CopyRecord
        /// does.
        /// </summary>
        [SymDataField("InterfaceUnits", "InterfaceUnits", "SID_INTERFACEUOM", true, 34, DisplayTypes.LongString, DisplayEditTypes.Button, 0.4)]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        public string InterfaceUnits
        {
            get { return _interfaceUnits; }
            set
            {
                _interfaceUnits = value;
                this.SetDirtyFlag("InterfaceUnits");
            }
        }

        /// <summary>
        /// ModelUOM carries no data attribute and is neither loaded by CopyRecord nor written by
        /// SetData, yet its setter still raises a "ModelUOM" dirty flag. Assigning it recomputes
        /// the display from the current InterfaceValue. After an override that value already holds
        /// the converted override.
        /// </summary>
        public string ModelUOM
        {
            get { return _modelUOM; }
            set 
            { 
                _modelUOM = value;
                this.SetDirtyFlag("ModelUOM");

                // The comparison is an ordinal, case-sensitive string test. With ModelUOM "bar"
                // and InterfaceUnits "bar", the display is a plain copy. With "bar" and "psi",
                // ConvertUOM("bar", "psi", value, null) supplies it. "BAR" against "bar" also
                // takes the conversion path, and two nulls count as equal.
                if (ModelUOM != InterfaceUnits)
                {
                    this.DisplayInterfaceValue = UOMConversionUtility.ConvertUOM(ModelUOM, InterfaceUnits, this.InterfaceValue, null);
                }
                else
                {
                    this.DisplayInterfaceValue = this.InterfaceValue;
                }
            }
        }

        /// <summary>
        /// Raised by the InterfaceValue setter with the property name, while that setter still
        /// holds the instance lock and before any override is applied.
        /// </summary>
        public event PropertyChanged InterfaceValueChanged;

        [SymDataField("InterfaceValue", "InterfaceValue", "SID_INTERFACEVALUE", false, 35, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        public string InterfaceValue
        {
            // Synchronized on an instance accessor locks on the object itself. A reader on another
            // thread therefore waits until a running setter finishes, including its unit
            // conversion and event handlers. The same thread can re-enter, so handlers may read
            // the value.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _interfaceValue; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {                
                _interfaceValue = value;

                // Only a non-empty value updates the underlying copy. With InterfaceUnits "kg",
                // setting "5" records "5" and "kg". A later "" or null clears InterfaceValue but
                // leaves "5" and "kg" in the underlying pair.
                if ((value != null)&&(value!=""))
                {
                    _underlyingInterfaceValue = value;
                    _underlyingInterfaceUnits = this._interfaceUnits;
                }

                // The dirty flag and the event both fire for the value as passed in, even when a
                // post-filter override replaces the stored text below.
                this.SetDirtyFlag("InterfaceValue");

                // Subscribers that read InterfaceValue during this call see the incoming value,
                // because the override substitution runs after the event.
                if (InterfaceValueChanged != null)
                {
                    InterfaceValueChanged( this, "InterfaceValue");
                }

                // A post-filter override wins whenever it has any non-whitespace text. The display
                // shows the override verbatim, and the stored value is rewritten from the override
                // instead of the incoming value.
                if ((this.PostFilterUserOverride != null) && (this.PostFilterUserOverride.Trim() != ""))
                {
                    this.DisplayInterfaceValue = this.PostFilterUserOverride;

                    // This path passes the units in the opposite order from the display path. The
                    // override is treated as being in the display's units and is converted the
                    // other way for storage.
                    if (ModelUOM != InterfaceUnits)
                    {
                        // Example: InterfaceUnits "psi", ModelUOM "bar", override "30". The
                        // display shows "30", and _interfaceValue becomes ConvertUOM("psi", "bar",
                        // "30", null). UnderlyingInterfaceValue still holds the value passed in.
                        _interfaceValue = UOMConversionUtility.ConvertUOM(InterfaceUnits, ModelUOM, this.PostFilterUserOverride, null);
                    }
                    else
                    {
                        _interfaceValue = this.PostFilterUserOverride;
                    }
                }
                else
                {
                    // No usable override: the display comes from the incoming value, converted
                    // when the two unit strings differ and copied as-is when they match.
                    if (ModelUOM != InterfaceUnits)
                    {
                        this.DisplayInterfaceValue = UOMConversionUtility.ConvertUOM(ModelUOM, InterfaceUnits, value, null);
                    }
                    else
                    {
                        this.DisplayInterfaceValue = value;
                    }
                }                
            }
        }

        /// <summary>
        /// Derived value only. It has no data attribute and no dirty flag, and SetData never writes
        /// it. A direct assignment survives only until the next InterfaceValue or ModelUOM
        /// assignment recomputes it.
        /// </summary>
        public string DisplayInterfaceValue
        {
            get { return _displayInterfaceValue;}
            set { _displayInterfaceValue = value; }
        }


        [SymDataField("ServerID", "ServerID", "SID_SERVERID", true, 4, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string ServerID
        {
            get { return _serverID; }
            set
            {
                _serverID = value;
                this.SetDirtyFlag("ServerID");
            }
        }

        [SymDataField("HistDesc", "HistDesc", "SID_HISTDESC", true, 6, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string HistDesc
        {
            get { return _histDesc; }
            set
            {
                _histDesc = value;
                this.SetDirtyFlag("HistDesc");
            }
        }

        [SymDataField("HistUnits", "HistUnits", "SID_HISTUOM", true, 31, DisplayTypes.LongString, DisplayEditTypes.Button, 0.2)]
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]

        public string HistUnits
        {
            get { return _histUnits; }
            set
            {
                _histUnits = value;
                this.SetDirtyFlag("HistUnits");
            }
        }

        [SymDataField("MeasType", "MeasType", "SID_MEASTYPE", true, 8, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string MeasType
        {
            get { return _measType; }
            set
            {
                _measType = value;
                this.SetDirtyFlag("MeasType");
            }
        }

        [SymDataField("FilterSelection", "FilterSelection", "SID_FILTERSELECTION", true, 11, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string FilterSelection
        {
            get { return _filterSelection; }
            set
            {
                _filterSelection = value;
                this.SetDirtyFlag("FilterSelection");
            }
        }

        [SymDataField("ValidRangeLowerLimit", "ValidRangeLowerLimit", "SID_VALIDRANGELOWERLIMIT", true, 19, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string ValidRangeLowerLimit
        {
            get { return _validRangeLowerLimit; }
            set
            {
                _validRangeLowerLimit = value;
                this.SetDirtyFlag("ValidRangeLowerLimit");
            }
        }

        [SymDataField("ValidRangeUpperLimit", "ValidRangeUpperLimit", "SID_VALIDRANGEUPPERLIMIT", true, 20, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string ValidRangeUpperLimit
        {
            get { return _validRangeUpperLimit; }
            set
            {
                _validRangeUpperLimit = value;
                this.SetDirtyFlag("ValidRangeUpperLimit");
            }
        }

        [SymDataField("OnOffThresholdLowerLimit", "OnOffThresholdLowerLimit", "SID_ONOFFTHRESHOLDLOWERLIMIT", true, 21, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string OnOffThresholdLowerLimit
        {
            get { return _onOffThresholdLowerLimit; }
            set
            {
                _onOffThresholdLowerLimit = value;
                this.SetDirtyFlag("OnOffThresholdLowerLimit");
            }
        }

        [SymDataField("OnOffThresholdUpperLimit", "OnOffThresholdUpperLimit", "SID_ONOFFTHRESHOLDUPPERLIMIT", true, 26, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string OnOffThresholdUpperLimit
        {
            get { return _onOffThresholdUpperLimit; }
            set
            {
                _onOffThresholdUpperLimit = value;
                this.SetDirtyFlag("OnOffThresholdUpperLimit");
            }
        }

        [SymDataField("OffConditionSubstituteValue", "OffConditionSubstituteValue", "SID_OFFCONDITIONSUBSTITUTEVALUE", true, 22, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string OffConditionSubstituteValue
        {
            get { return _offConditionSubstituteValue; }
            set
            {
                _offConditionSubstituteValue = value;
                this.SetDirtyFlag("OffConditionSubstituteValue");
            }
        }

        /// <summary>
        /// Raised with the property name on every assignment, including a repeat of the same value,
        /// after the dirty flag is set and while the instance lock is held.
        /// </summary>
        public event PropertyChanged StartOfPeriodValueChanged;

        [SymDataField("StartOfPeriodValue", "StartOfPeriodValue", "SID_STARTOFPERIODVALUE", true, 16, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string StartOfPeriodValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _startOfPeriodValue; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _startOfPeriodValue = value;
                this.SetDirtyFlag("StartOfPeriodValue");

                if (StartOfPeriodValueChanged != null)
                {
                    StartOfPeriodValueChanged(this, "StartOfPeriodValue");
                }
            }
        }

        /// <summary>
        /// Locked like the other period values but, unlike them, raises no change event.
        /// </summary>
        [SymDataField("EndOfPeriodValue", "EndOfPeriodValue", "SID_ENDOFPERIODVALUE", true, 17, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string EndOfPeriodValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _endOfPeriodValue; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _endOfPeriodValue = value;
                this.SetDirtyFlag("EndOfPeriodValue");
            }
        }

        /// <summary>
        /// Raised on every SpotValue assignment, from inside the synchronized setter.
        /// </summary>
        public event PropertyChanged SpotValueChanged;

        [SymDataField("SpotValue", "SpotValue", "SID_SPOTVALUE", true, 18, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string SpotValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _spotValue; }
                        
            [MethodImpl(MethodImplOptions.Synchronized)]
            set 
            { 
                _spotValue = value;
                this.SetDirtyFlag("SpotValue");

                if (SpotValueChanged != null)
                {
                    SpotValueChanged(this, "SpotValue");
                }
            }
        }

        [SymDataField("AverageValueForPeriodEntered", "AverageValueForPeriodEntered", "SID_AVERAGEVALEFORPERIODENTERD", true, 13, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string AverageValueForPeriodEntered
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _averageValueForPeriodEntered; }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            set 
            {
                // Same-value assignments are skipped, so loading an unchanged average does not
                // mark the column dirty.
                if (value != _averageValueForPeriodEntered)
                {
                    _averageValueForPeriodEntered = value;
                    this.SetDirtyFlag("AverageValueForPeriodEntered");
                }
            }
        }

        [SymDataField("LastValidAverageValue", "LastValidAverageValue", "SID_LASTVALIDAVERAGEVALUE", true, 14, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        public string LastValidAverageValue
        {
            get { return _lastValidAverageValue; }
            set
            {
                _lastValidAverageValue = value;
                this.SetDirtyFlag("LastValidAverageValue");
            }
        }

        [SymDataField("HistoryValue", "HistoryValue", "SID_HISTORYVALUE", false, 5, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        public string HistoryValue
        {
            get { return _historyValue; }
            set
            {
                _historyValue = value;
                this.SetDirtyFlag("HistoryValue");
            }
        }

        [SymDataField("DataQuality", "DataQuality", "SID_DATAQUALITY", true, 7, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        public string DataQuality
        {
            get { return _dataQuality; }
            set
            {
                _dataQuality = value;
                this.SetDirtyFlag("DataQuality");
            }
        }

        [SymDataField("ActiveFilterReturnValue", "ActiveFilterReturnValue", "SID_ACTIVERETURNFILTERVALUE", true, 12, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string ActiveFilterReturnValue
        {
            get { return _activeFilterReturnValue; }
            set
            {
                _activeFilterReturnValue = value;
                this.SetDirtyFlag("ActiveFilterReturnValue");
            }
        }

        [SymDataField("MeterOnOffStatusFlag", "MeterOnOffStatusFlag", "SID_METERONOFFSTATUSFLAG", true, 9, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string MeterOnOffStatusFlag
        {
            get { return _meterOnOffStatusFlag; }
            set
            {
                _meterOnOffStatusFlag = value;
                this.SetDirtyFlag("MeterOnOffStatusFlag");
            }
        }

        [SymDataField("ComplexEquipOnOff", "ComplexEquipOnOff", "SID_COMPLEXEQUIPONOFF", true, 10, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string ComplexEquipOnOff
        {
            get { return _complexEquipOnOff; }
            set
            {
                _complexEquipOnOff = value;
                this.SetDirtyFlag("ComplexEquipOnOff");
            }
        }

        [SymDataField("CalibrationFactor", "CalibrationFactor", "SID_CALIBRATIONFACTOR", true, 15, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string CalibrationFactor
        {
            get { return _calibrationFactor; }
            set
            {
                _calibrationFactor = value;
                this.SetDirtyFlag("CalibrationFactor");
            }
        }

        /// <summary>
        /// The pre-filter override is only stored and saved; nothing in this class reads it.
        /// </summary>
        [SymDataField("PreFilterUserOverride", "PreFilterUserOverride", "SID_PREFILTERUSEROVERRIDE", true, 30, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string PreFilterUserOverride
        {
            get { return _preFilterUserOverride; }
            set
            {
                _preFilterUserOverride = value;
                this.SetDirtyFlag("PreFilterUserOverride");
            }
        }

        /// <summary>
        /// The dirty flag uses "UOMType", the column name that CopyRecord and SetData also use, not
        /// the property name.
        /// </summary>
        [SymDataField("UOMType", "UOMTypeID", "SID_UOMTYPE", true, 32, DisplayTypes.ComboBoxData, DisplayEditTypes.Button, 0.4)]
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        public string UOMTypeID
        {
            get { return _uomTypeID; }
            set
            {
                _uomTypeID = value;
                this.SetDirtyFlag("UOMType");
            }
        }            
        
        /// <summary>
        /// Setting the override does not touch InterfaceValue or the display. It takes effect on
        /// the next InterfaceValue assignment, which then substitutes it.
        /// </summary>
        [SymDataField("PostFilterUserOverride", "PostFilterUserOverride", "SID_POSTFILTEROVERRIDEVALUE", true, 36, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string PostFilterUserOverride
        {
            get { return _postFilterUserOverride; }
            set
            {
                _postFilterUserOverride = value;
                this.SetDirtyFlag("PostFilterUserOverride");
            }
        }

        [SymDataField("Comments", "Comments", "SID_COMMENTS", true, 29, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string Comments
        {
            get { return _comments; }
            set
            {
                _comments = value;
                this.SetDirtyFlag("Comments");
            }
        }

        [SymComplexField("Formula", typeof(BELLATORFormula), "ID", "FormulaID", "FormulaObj")]
        [SymDataField("Formula", "Formula", "Formula", false, 96, DisplayTypes.Text, DisplayEditTypes.Button, 0.8, typeof(BELLATORFormula))]
        public string FormulaID
        {
            get { return _formulaID; }
            set
            {
                if (value != null)
                {
                    _formulaID = value;
                    this.SetDirtyFlag("Formula");
                }
            }
        }

        [SymViewField("FormulaObj", "FormulaObj", "SID_FORMULA", true, 24, DisplayTypes.LinkEx, DisplayEditTypes.Button, 0.8, typeof(BELLATORFormula))]
        public BELLATORFormula FormulaObj
        {
            get { return _formulaObj; }
            set 
            {
                // The check is on the incoming value. A null formula is ignored and the current
                // one is kept, the same as FormulaID ignores null.
                if (value != null)
                {
                    _formulaObj = value;
                    // Keeps the stored ID column in step with the object just attached.
                    this.FormulaID = _formulaObj.ID;

                    // Removing before adding leaves exactly one handler on this object, even when
                    // the same formula object is assigned twice.
                    _formulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
                    _formulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);
                    
                    this.SetDirtyFlag("FormulaObj");
                }
            }
        }

        [SymDataField("ConversionFormulaID", "ConversionFormulaID", "ConversionFormula", false, 97, DisplayTypes.Text, DisplayEditTypes.Button, 0.8, typeof(BELLATORFormula))]
        [SymComplexField("ConversionFormulaID", typeof(BELLATORFormula), "ID", "ConversionFormulaID", "ConversionFormulaObj")]
        public string ConversionFormulaID
        {
            // Ignores null like FormulaID. The ConversionFormulaObj setter and its change handler
            // both route the object's ID through here.
            get { return _conversionFormulaID; }
            set
            {
                if (value != null)
                {
                    _conversionFormulaID = value;
                    this.SetDirtyFlag("ConversionFormulaID");
                }
            }
        }

        [SymViewField("ConversionFormulaObj", "ConversionFormulaObj", "SID_CONVERSIONFORMULA", true, 33, DisplayTypes.LinkEx, DisplayEditTypes.Button, 0.8, typeof(BELLATORFormula))]
        [System.ComponentModel.Editor(typeof(BELLATORConversionFormulaEditor), typeof(UITypeEditor))]
        public BELLATORFormula ConversionFormulaObj
        {
            get { return _conversionFormulaObj; }
            set 
            {
                // The guard tests the incoming value, the same as FormulaObj.
                if (value != null)
                {
                    _conversionFormulaObj = value;
                    // Copies the new object's ID into the column before the handler is attached.
                    this.ConversionFormulaID = _conversionFormulaObj.ID;

                    // The remove-then-add pair stops a repeated assignment of the same object from
                    // attaching the handler twice.
                    _conversionFormulaObj.FormulaChanged -= new EventHandler(ConversionFormulaObj_FormulaChanged);
                    _conversionFormulaObj.FormulaChanged += new EventHandler(ConversionFormulaObj_FormulaChanged);
                    
                    this.SetDirtyFlag("ConversionFormulaObj");
                }
            }
        }



        /// <summary>
        /// Stored and loaded like the other text columns; no other member of this class reads it.
        /// </summary>
        [SymDataField("HistUnitStringFromDH", "HistUnitStringFromDH", "SID_HISTUNITSTRING", true, 32, DisplayTypes.Text, DisplayEditTypes.Button, 0.2)]
        public string HistUnitStringFromDH
        {
            get { return _histUnitStringFromDH; }
            set
            {
                _histUnitStringFromDH = value;
                this.SetDirtyFlag("HistUnitStringFromDH");
            }
        }
       
        /// <summary>
        /// This and the three ID properties below hold keys only. The foreign-key attributes link
        /// each key to its lookup type and the Type and Description columns there.
        /// </summary>
        [SymForeignKeyField("TagImportanceID", typeof(BELLATORTagImportances), new string[] { "Type", "Description" }, "ID", true)]
        [SymDataField("TagImportanceID", "TagImportanceID", "SID_TAGIMPORTANCE", true, 26, DisplayTypes.LongString, DisplayEditTypes.Button, 0.2)]
        public string TagImportanceID
        {
            get { return _tagImportance; }
            set
            {
                _tagImportance = value;
                this.SetDirtyFlag("TagImportanceID");
            }
        }

        [SymForeignKeyField("StatusID", typeof(BELLATORStatuss), new string[] { "Type", "Description" }, "ID")]
        [SymDataField("StatusID", "StatusID", "SID_STATUS", true, 27, DisplayTypes.LongString, DisplayEditTypes.Button, 0.2)]
        public string StatusID
        {
            get { return _status; }
            set
            {
                _status = value;
                this.SetDirtyFlag("StatusID");
            }
        }

        [SymDataField("ConditionID", "ConditionID", "SID_CONDITION", true, 28, DisplayTypes.LongString, DisplayEditTypes.Button, 0.2)]
        [SymForeignKeyField("ConditionID", typeof(BELLATORConditions), new string[] { "Type", "Description" }, "ID")]
        public string ConditionID
        {
            get { return _condition; }
            set
            {
                _condition = value;
                this.SetDirtyFlag("ConditionID");
            }
        }

        [SymForeignKeyField("ActionsID", typeof(BELLATORActions), new string[] { "Type", "Description" }, "ID")]
        [SymDataField("ActionsID", "ActionsID", "SID_ACTION", true, 29, DisplayTypes.LongString, DisplayEditTypes.Button, 0.2)]
        public string ActionsID
        {
            get { return _actions; }
            set
            {
                _actions = value;
                this.SetDirtyFlag("ActionsID");
            }
        }

        [SymDataField("CustomFormulaID", "CustomFormulaID", "CustomFormulaID", false, 97, DisplayTypes.Text, DisplayEditTypes.Button, 0.8, typeof(BELLATORFormula))]
        [SymComplexField("CustomFormulaID", typeof(BELLATORFormula), "ID", "CustomFormulaID", "CustomFormulaObj")]
        public string CustomFormulaID
        {
            // Null is ignored, so this stays "" until an ID arrives from CopyRecord, the
            // CustomFormulaObj setter or its change handler.
            get { return _customFormulaID; }
            set
            {
                if (value != null)
                {
                    _customFormulaID = value;
                    this.SetDirtyFlag("CustomFormulaID");
                }
            }
        }

        [SymViewField("CustomFormulaObj", "CustomFormulaObj", "SID_CUSTOMFORMULA", true, 33, DisplayTypes.LinkEx, DisplayEditTypes.Button, 0.8, typeof(BELLATORFormula))]
        [System.ComponentModel.Editor(typeof(BELLATORCustomFormulaEditor), typeof(UITypeEditor))]
        public BELLATORFormula CustomFormulaObj
        {
            get { return _customFormulaObj; }
            set 
            {
                // The guard tests the incoming value. Unlike the other two formula
                // setters, this one does not set a dirty flag for the object itself; only
                // CustomFormulaID is marked.
                if (value != null)
                {
                    _customFormulaObj = value;
                    // This assignment is the only path by which replacing the custom formula
                    // object reaches the dirty state, through the "CustomFormulaID" flag.
                    this.CustomFormulaID = _customFormulaObj.ID;

                    // Removing before adding keeps one subscription on the new object even if it
                    // is assigned again.
                    _customFormulaObj.FormulaChanged -= new EventHandler(CustomFormulaObj_FormulaChanged);
                    _customFormulaObj.FormulaChanged += new EventHandler(CustomFormulaObj_FormulaChanged);                    
                }
            }
        }              


        /// <summary>
        /// Read-only view of the units captured alongside UnderlyingInterfaceValue. It is not
        /// persisted and only changes when InterfaceValue receives non-empty text.
        /// </summary>
        public string UnderlyingInterfaceUnits
        {
            get
            {
                return this._underlyingInterfaceUnits;
            }
        }

        /// <summary>
        /// Read-only. Returns the last non-empty InterfaceValue as passed in, before any override
        /// substitution, and is null until one arrives.
        /// </summary>
        public string UnderlyingInterfaceValue
        {
            get
            {
                return this._underlyingInterfaceValue;
            }
        }

        #region change log

        /// <summary>
        /// No dirty flag is raised. SetData has no UID case, so this value is never copied into a
        /// parameter by this class.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        /// <summary>
        /// Loaded from the TID column, but SetData ignores it and writes the time of the save
        /// instead.
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        /// <summary>
        /// Stored and dirty-tracked like the other text columns, and loaded and saved through the
        /// "ErrorStatus" column.
        /// </summary>
        [SymDataField("ErrorStatus", "ErrorStatus", "SID_ERRORSTATUS", true, 29, DisplayTypes.LongString, DisplayEditTypes.Button, 0.2)]
        public string ErrorStatus
        {
            get { return _errorStatus; }
            set
            {
                _errorStatus = value;
                
                this.SetDirtyFlag("ErrorStatus");
            }
        }  

        #endregion

        /// <summary>
        /// The foreign key links the stored mode ID to BELLATORDefinedModes by its ModeName and
        /// ModeId columns.
        /// </summary>
        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 0, DisplayTypes.ComboBoxData, DisplayEditTypes.Button)]
        [SymForeignKeyField("ModeID", typeof(BELLATORDefinedModes), "ModeName", "ModeId")]
        public string ModeID
        {
            get { return _modeID; }
            set
            {
                _modeID = value;

                this.SetDirtyFlag("ModeID");
            }
        }

        /// <summary>
        /// SystemStatus, Measurement and Scenario are plain in-memory values. They have no
        /// attributes or dirty flags, and CopyRecord and SetData never touch them.
        /// </summary>
        public string SystemStatus
        {
            get { return _systemStatus; }
            set { _systemStatus = value; }
        }

        public string Measurement
        {
            get { return _measurement; }
            set { _measurement = value; }
        }

        public string Scenario
        {
            get { return _scenario; }
            set { _scenario = value; }
        }        


        #region BaseObject Members

        /// <summary>
        /// Copies each named column through its property setter, so loading raises dirty flags and
        /// change events just as user edits would. A DBNull column leaves the property at its
        /// current or default value. Every non-null column must hold a string, because the cast
        /// throws for any other type.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["HistTagUID"] != DBNull.Value) this.HistTagUID = (string)drec["HistTagUID"];
            if (drec["HistTag"] != DBNull.Value) this.HistTag = (string)drec["HistTag"];
            if (drec["GeneralDesc"] != DBNull.Value) this.GeneralDesc = (string)drec["GeneralDesc"];
            if (drec["EquipTag"] != DBNull.Value) this.EquipTag = (string)drec["EquipTag"];
            if (drec["PropertyID"] != DBNull.Value) this.PropertyID = (string)drec["PropertyID"];
            
            if (drec["FinalValueWithoutOverrides"] != DBNull.Value) this.FinalValueWithoutOverrides = (string)drec["FinalValueWithoutOverrides"];
            // Units are loaded before the value so that the InterfaceValue setter captures the
            // loaded units in UnderlyingInterfaceUnits and compares them with ModelUOM.
            if (drec["InterfaceUnits"] != DBNull.Value) this.InterfaceUnits = (string)drec["InterfaceUnits"];
            // On a fresh object, PostFilterUserOverride is still null at this point because it is
            // loaded later. The stored value is therefore kept as read and not replaced by the
            // override.
            if (drec["InterfaceValue"] != DBNull.Value) this.InterfaceValue = (string)drec["InterfaceValue"];
            
            if (drec["ServerID"] != DBNull.Value) this.ServerID = (string)drec["ServerID"];
            if (drec["HistDesc"] != DBNull.Value) this.HistDesc = (string)drec["HistDesc"];
            if (drec["HistUnits"] != DBNull.Value) this.HistUnits = (string)drec["HistUnits"];
            if (drec["MeasType"] != DBNull.Value) this.MeasType = (string)drec["MeasType"];
            if (drec["FilterSelection"] != DBNull.Value) this.FilterSelection = (string)drec["FilterSelection"];
            if (drec["ValidRangeLowerLimit"] != DBNull.Value) this.ValidRangeLowerLimit = (string)drec["ValidRangeLowerLimit"];
            if (drec["ValidRangeUpperLimit"] != DBNull.Value) this.ValidRangeUpperLimit = (string)drec["ValidRangeUpperLimit"];
            if (drec["OnOffThresholdLowerLimit"] != DBNull.Value) this.OnOffThresholdLowerLimit = (string)drec["OnOffThresholdLowerLimit"];
            if (drec["OnOffThresholdUpperLimit"] != DBNull.Value) this.OnOffThresholdUpperLimit = (string)drec["OnOffThresholdUpperLimit"];
            if (drec["OffConditionSubstituteValue"] != DBNull.Value) this.OffConditionSubstituteValue = (string)drec["OffConditionSubstituteValue"];
            // Any handler already attached to StartOfPeriodValueChanged or SpotValueChanged is
            // called during loading.
            if (drec["StartOfPeriodValue"] != DBNull.Value) this.StartOfPeriodValue = (string)drec["StartOfPeriodValue"];
            if (drec["EndOfPeriodValue"] != DBNull.Value) this.EndOfPeriodValue = (string)drec["EndOfPeriodValue"];
            if (drec["SpotValue"] != DBNull.Value) this.SpotValue = (string)drec["SpotValue"];
            if (drec["AverageValueForPeriodEntered"] != DBNull.Value) this.AverageValueForPeriodEntered = (string)drec["AverageValueForPeriodEntered"];
            if (drec["LastValidAverageValue"] != DBNull.Value) this.LastValidAverageValue = (string)drec["LastValidAverageValue"];
            if (drec["DataQuality"] != DBNull.Value) this.DataQuality = (string)drec["DataQuality"];
            if (drec["ActiveFilterReturnValue"] != DBNull.Value) this.ActiveFilterReturnValue = (string)drec["ActiveFilterReturnValue"];
            if (drec["MeterOnOffStatusFlag"] != DBNull.Value) this.MeterOnOffStatusFlag = (string)drec["MeterOnOffStatusFlag"];
            if (drec["ComplexEquipOnOff"] != DBNull.Value) this.ComplexEquipOnOff = (string)drec["ComplexEquipOnOff"];
            if (drec["CalibrationFactor"] != DBNull.Value) this.CalibrationFactor = (string)drec["CalibrationFactor"];            
            if (drec["PreFilterUserOverride"] != DBNull.Value) this.PreFilterUserOverride = (string)drec["PreFilterUserOverride"];
            // Loaded after InterfaceValue. It takes effect only on a later InterfaceValue
            // assignment.
            if (drec["PostFilterUserOverride"] != DBNull.Value) this.PostFilterUserOverride = (string)drec["PostFilterUserOverride"];
            if (drec["Comments"] != DBNull.Value) this.Comments = (string)drec["Comments"];
            
            // Only the IDs are loaded. FormulaObj, ConversionFormulaObj and CustomFormulaObj
            // remain the objects created in the constructor and keep their own IDs.
            if (drec["Formula"] != DBNull.Value) this.FormulaID = (string)drec["Formula"];
            if (drec["ConversionFormulaID"] != DBNull.Value) this.ConversionFormulaID = (string)drec["ConversionFormulaID"];
            if (drec["CustomFormulaID"] != DBNull.Value) this.CustomFormulaID = (string)drec["CustomFormulaID"];
            
            if (drec["UOMType"] != DBNull.Value) this.UOMTypeID = (string)drec["UOMType"];
            if (drec["TagImportanceID"] != DBNull.Value) this.TagImportanceID = (string)drec["TagImportanceID"];
            if (drec["StatusID"] != DBNull.Value) this.StatusID = (string)drec["StatusID"];
            if (drec["ConditionID"] != DBNull.Value) this.ConditionID = (string)drec["ConditionID"];
            if (drec["ActionsID"] != DBNull.Value) this.ActionsID = (string)drec["ActionsID"];
            if (drec["HistUnitStringFromDH"] != DBNull.Value) this.HistUnitStringFromDH = (string)drec["HistUnitStringFromDH"];
            
            if (drec["PlantUnit"] != DBNull.Value) this.PlantUnit = (string)drec["PlantUnit"];

            // UserID and TimeID setters raise no dirty flag, so these two columns load without
            // marking the record changed.
            if (drec["UID"] != DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) this.TimeID = (string)drec["TID"];

            if (drec["ErrorStatus"] != DBNull.Value) this.ErrorStatus = (string)drec["ErrorStatus"];

            if (drec["ModeID"] != DBNull.Value) this.ModeID = (string)drec["ModeID"];

        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Replace removes all "@" characters, not only a leading one.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "HistTagUID":
                        param.Value = this.HistTagUID;
                        break;
                    case "HistTag":
                        param.Value = this.HistTag;
                        break;
                    case "GeneralDesc":
                        param.Value = this.GeneralDesc;
                        break;
                    case "EquipTag":
                        param.Value = this.EquipTag;
                        break;
                    case "PropertyID":
                        param.Value = this.PropertyID;
                        break;

                    case "FinalValueWithoutOverrides":
                        param.Value = this.FinalValueWithoutOverrides;
                        break;
                    case "InterfaceUnits":
                        param.Value = this.InterfaceUnits;
                        break;
                    case "InterfaceValue":
                        param.Value = this.InterfaceValue;
                        break;

                    case "ServerID":
                        param.Value = this.ServerID;
                        break;
                    case "HistDesc":
                        param.Value = this.HistDesc;
                        break;
                    case "HistUnits":
                        param.Value = this.HistUnits;
                        break;
                    case "MeasType":
                        param.Value = this.MeasType;
                        break;
                    case "FilterSelection":
                        param.Value = this.FilterSelection;
                        break;
                    case "ValidRangeLowerLimit":
                        param.Value = this.ValidRangeLowerLimit;
                        break;
                    case "ValidRangeUpperLimit":
                        param.Value = this.ValidRangeUpperLimit;
                        break;
                    case "OnOffThresholdLowerLimit":
                        param.Value = this.OnOffThresholdLowerLimit;
                        break;
                    case "OnOffThresholdUpperLimit":
                        param.Value = this.OnOffThresholdUpperLimit;
                        break;
                    case "OffConditionSubstituteValue":
                        param.Value = this.OffConditionSubstituteValue;
                        break;
                    case "StartOfPeriodValue":
                        param.Value = this.StartOfPeriodValue;
                        break;
                    case "EndOfPeriodValue":
                        param.Value = this.EndOfPeriodValue;
                        break;
                    case "SpotValue":
                        param.Value = this.SpotValue;
                        break;
                    case "AverageValueForPeriodEntered":
                        param.Value = this.AverageValueForPeriodEntered;
                        break;
                    case "LastValidAverageValue":
                        param.Value = this.LastValidAverageValue;
                        break;
                    case "HistoryValue":
                        param.Value = this.HistoryValue;
                        break;
                    case "DataQuality":
                        param.Value = this.DataQuality;
                        break;
                    case "ActiveFilterReturnValue":
                        param.Value = this.ActiveFilterReturnValue;
                        break;
                    case "MeterOnOffStatusFlag":
                        param.Value = this.MeterOnOffStatusFlag;
                        break;
                    case "ComplexEquipOnOff":
                        param.Value = this.ComplexEquipOnOff;
                        break;
                    case "CalibrationFactor":
                        param.Value = this.CalibrationFactor;
                        break;
                    case "PreFilterUserOverride":
                        param.Value = this.PreFilterUserOverride;
                        break;
                    case "PostFilterUserOverride":
                        param.Value = this.PostFilterUserOverride;
                        break;
                    case "Comments":
                        param.Value = this.Comments;
                        break;

                    case "Formula":
                        param.Value = this.FormulaID;
                        break; 
                    case "ConversionFormulaID":
                        param.Value = this.ConversionFormulaID;
                        break;
                    case "CustomFormulaID":
                        param.Value = this.CustomFormulaID;
                        break;

                    case "UOMType":
                        param.Value = this.UOMTypeID;
                        break;
                    case "TagImportanceID":
                        param.Value = this.TagImportanceID;
                        break;
                    case "StatusID":
                        param.Value = this.StatusID;
                        break;
                    case "ConditionID":
                        param.Value = this.ConditionID;
                        break;
                    case "ActionsID":
                        param.Value = this.ActionsID;
                        break;
                    case "HistUnitStringFromDH":
                        param.Value = this.HistUnitStringFromDH;
                        break;

                    case "PlantUnit":
                        param.Value = this.PlantUnit;
                        break;
                    

                    // The stored TimeID is never used; each save writes the local time of the call
                    // as month-day-year with a 24-hour clock, as text rather than a DateTime.
                    case "TID":
                        DateTime dtime = DateTime.Now;
                        string dbDate = dtime.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = dbDate;
                        break;

                    case "ErrorStatus":
                        param.Value = this.ErrorStatus;
                        break;

                    case "ModeID":
                        param.Value = this.ModeID;
                        break;
                }

                // Null becomes DBNull so the provider sends a database null. This also applies to
                // unmatched parameters whose value was null.
                if (param.Value == null) param.Value = System.DBNull.Value;
            }
        }

        #endregion    
    
        /// <summary>
        /// Gives a formula with a null or blank SourceObjectID this record's HistTagUID, on both
        /// the sender and the copy registered under the same ID in BELLATORModel.FormulasObj. It
        /// then copies the formula's ID into FormulaID, which marks "Formula" dirty on every change
        /// event. A formula that already has a source keeps it.
        /// </summary>
        private void FormulaObj_FormulaChanged(object sender, EventArgs e)
        {            
            // The cast leaves formula null if the sender is not an BELLATORFormula, and the next line
            // then throws.
            BELLATORFormula formula = sender as BELLATORFormula;

            // Null is tested before the blank check, so Trim is never called on a null ID; both
            // branches do the same work.
            if (formula.SourceObjectID == null)
            {
                formula.SourceObjectID = this.HistTagUID;

                // The model lookup may return no formula, in which case only the sender is
                // stamped.
                BELLATORFormula objFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(formula.ID);
                if (objFormula != null)
                {
                    objFormula.SourceObjectID = this.HistTagUID;
                }
            }
            else if (formula.SourceObjectID.Trim() == "")
            {
                formula.SourceObjectID = this.HistTagUID;

                BELLATORFormula objFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(formula.ID);
                if (objFormula != null)
                {
                    objFormula.SourceObjectID = this.HistTagUID;
                }
            }

            this.FormulaID = formula.ID;
        }

        /// <summary>
        /// Unlike the main formula handler, this one does no SourceObjectID stamping. It only
        /// copies the sender's ID back into ConversionFormulaID.
        /// </summary>
        private void ConversionFormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            BELLATORFormula formula = sender as BELLATORFormula;
            
            this.ConversionFormulaID = formula.ID;
        }

        /// <summary>
        /// Keeps CustomFormulaID equal to the changed formula's ID. A null ID from the sender is
        /// ignored by the setter.
        /// </summary>
        private void CustomFormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            BELLATORFormula formula = sender as BELLATORFormula;
            this.CustomFormulaID = formula.ID;
        }
    }
}
