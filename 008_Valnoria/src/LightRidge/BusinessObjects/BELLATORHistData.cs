/*
 * Holds one historian tag record of the HistData table as string properties and moves it between a
 * data record, the object and a parameter collection. CopyRecord fills the properties through
 * their setters, so loading goes through the same change tracking as user edits: most setters hand
 * the previous non-empty value to MarkForUpdation and then call SetDirtyFlag with the column name.
 * SetData copies the current values into parameters matched by name and turns nulls into DBNull.
 * InterfaceValue, ModelUOM and PostFilterUserOverride together decide DisplayInterfaceValue,
 * converting between the two unit strings when they differ. Three formula objects carry change
 * handlers that keep their ID properties in step, and the main handler also writes this record's
 * HistTagUID onto a formula whose source object is unset.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using System.Data;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Bound to the HistData table. Most column names match the property names. The exceptions are
    /// Formula (FormulaID), UOMType (UOMTypeID), HistorianUOMType (HistUOMTypeID), UID (UserID) and
    /// TID (TimeID), and CopyRecord and SetData use these same column names.
    /// </summary>
    [SymDataTable("HistData")]
    public class BELLATORHistData : BaseObject
    {
        #region Private member declaration

        /// <summary>
        /// Backing fields for every string column plus several values that are only held in memory.
        /// Most start as null. The three formula IDs and the audit fields start as "". A null or
        /// empty value counts as "no previous value", so its first assignment is not passed to
        /// MarkForUpdation.
        /// </summary>
        private string _formulaID = "", _conversionFormulaID = "", _histTagUID, _histTag, _generalDesc, 
            _equipTag, _propertyID, _finalValueWithoutOverrides, _interfaceUnits, _interfaceValue, _serverID, 
            _histDesc, _histUnits, _measType, _filterSelection, _validRangeLowerLimit, _validRangeUpperLimit, 
            _onOffThresholdLowerLimit, _onOffThresholdUpperLimit, _offConditionSubstituteValue, _startOfPeriodValue,
            _endOfPeriodValue, _spotValue, _averageValueForPeriodEntered, _lastValidAverageValue, _historyValue,
            _dataQuality, _activeFilterReturnValue, _meterOnOffStatusFlag, _complexEquipOnOff, _calibrationFactor,
            _preFilterUserOverride, _postFilterUserOverride, _comments, _name, _id, _modelUOM,
            _customFormulaID = "", _uomTypeID, _histUomTypeID, _underlyingInterfaceUnits, _underlyingInterfaceValue,
            _tagImportance, _status, _condition, _actions, _histUnitStringFromDH, _displayInterfaceValue,
            _errorStatus, _unit, _sourceType, _userID = "", _timeID = "", _timeStamp = "";
        /// <summary>
        /// The constructor replaces these nulls with fresh formulas, and the matching setters
        /// ignore null. After construction all three hold an object.
        /// </summary>
        private BELLATORFormula _formulaObj = null, _conversionFormulaObj = null, _customFormulaObj = null;

        #endregion

        /// <summary>
        /// Gives each new instance its own key and three empty formulas, each with its change
        /// handler attached.
        /// </summary>
        public BELLATORHistData()
        {
            // A random GUID string, so records that are never loaded still have distinct keys.
            // CopyRecord overwrites it when the record has a non-null HistTagUID column.
            this.HistTagUID = Guid.NewGuid().ToString();

            #region Fix for 3368
            // Initialize the BELLATORFormula variable
            this._formulaObj = new BELLATORFormula();
            // Removing the handler before adding it keeps it attached once. On a brand-new formula
            // the removal finds nothing and does nothing. The same pair is used for the other two
            // formulas and in the setters.
            this.FormulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
            this.FormulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);

            this._conversionFormulaObj = new BELLATORFormula();
            this.ConversionFormulaObj.FormulaChanged -= new EventHandler(ConversionFormulaObj_FormulaChanged);
            this.ConversionFormulaObj.FormulaChanged += new EventHandler(ConversionFormulaObj_FormulaChanged);

            this._customFormulaObj = new BELLATORFormula();
            this.CustomFormulaObj.FormulaChanged -= new EventHandler(CustomFormulaObj_FormulaChanged);
            this.CustomFormulaObj.FormulaChanged += new EventHandler(CustomFormulaObj_FormulaChanged);
            #endregion
        }

        #region Public fields

        /// <summary>
        /// This is the key field. Its setter only marks the property dirty and never calls
        /// MarkForUpdation, so replacing the key leaves no record of the old value.
        /// </summary>
        [SymKeyField("HistTagUID"), SymDataField("HistTagUID", Header = "HistTag UID", XmlIgnore = false, EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2)]
        public string HistTagUID
        {
            get { return _histTagUID; }
            set { _histTagUID = value; SetDirtyFlag("HistTagUID"); }
        }

        /// <summary>
        /// This setter shows the pattern most tracked properties here use: pass the old value to
        /// MarkForUpdation only if it was non-empty, then assign, then call SetDirtyFlag. There is
        /// no equality check, so assigning the current value again still records and dirties it.
        /// </summary>
        [SymDataField("HistTag", Header = "SID_HISTTAG", Trackable = true, DefaultSortField = true, EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2)]
        public string HistTag
        {
            get {                
                return _histTag;
            }
            set
            {
                // Example: going from null to "T-100" records nothing. Going from "T-100" to
                // "T-200" records "T-100" with the current tick count before the field changes.
                if (_histTag != null && _histTag != "")
                    MarkForUpdation("HistTag", "HistTag", DateTime.Now.Ticks, _histTag);
                _histTag = value;
                SetDirtyFlag("HistTag");
            }
        }

        /// <summary>
        /// Backed by _unit. SetData and CopyRecord use the PlantUnit column for it.
        /// </summary>
        [SymDataField("PlantUnit", Trackable = true, Header = "SID_LEVEL", EditType = DisplayEditTypes.ReadOnly),
        SymForeignKeyField(typeof(BELLATORLevels), new String[] { "Name" }, "LevelID")]
        public string PlantUnit
        {
            get
            {
                return _unit;
            }
            set
            {
                // The old value is recorded before the equality test, so setting PlantUnit to the
                // value it already holds still calls MarkForUpdation.
                if (_unit != null && _unit != "")
                    MarkForUpdation("PlantUnit", "PlantUnit", DateTime.Now.Ticks, _unit);
                // Only a real change dirties the column. For example, "U1" to "U1" records "U1"
                // but does not call SetDirtyFlag.
                if (value != _unit)
                {
                    _unit = value;
                    SetDirtyFlag("PlantUnit");
                }
            }
        }

        [SymDataField("GeneralDesc", XmlIgnore = false, Trackable = true, Header = "SID_GENERAL_DESC", DisplayWidth=0.2)]
        public string GeneralDesc
        {
            get { return _generalDesc; }
            set
            {
                if (_generalDesc != null && _generalDesc != "")
                    MarkForUpdation("GeneralDesc", "GeneralDesc", DateTime.Now.Ticks, _generalDesc);
                _generalDesc = value;
                SetDirtyFlag("GeneralDesc");
            }
        }

        [SymDataField("EquipTag", XmlIgnore = false, Trackable = true, Header = "SID_EQUIPTAG", DisplayWidth=0.2)]
        public string EquipTag
        {
            get { return _equipTag; }
            set
            {
                if (_equipTag != null && _equipTag != "")
                    MarkForUpdation("EquipTag", "EquipTag", DateTime.Now.Ticks, _equipTag);
                _equipTag = value;
                SetDirtyFlag("EquipTag");
            }
        }

        /// <summary>
        /// Untracked, like HistTagUID: the setter only dirties the column.
        /// </summary>
        [SymDataField("PropertyID", Header = "Property ID", XmlIgnore = false, EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2)]
        public string PropertyID
        {
            get { return _propertyID; }
            set { _propertyID = value; SetDirtyFlag("PropertyID"); }
        }

        [SymDataField("FinalValueWithoutOverrides", Header = "SID_FINALOVERRIDES", XmlIgnore = false, Trackable = true, EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2)]
        public string FinalValueWithoutOverrides
        {
            get { return _finalValueWithoutOverrides; }
            set
            {
                if (_finalValueWithoutOverrides != null && _finalValueWithoutOverrides != "")
                                    MarkForUpdation("FinalValueWithoutOverrides", "FinalValueWithoutOverrides", DateTime.Now.Ticks, _finalValueWithoutOverrides);
                _finalValueWithoutOverrides = value; 
                SetDirtyFlag("FinalValueWithoutOverrides");
            }
        }

        /// <summary>
        /// Changing the units does not recompute DisplayInterfaceValue. CopyRecord loads this
        /// column before InterfaceValue, so the InterfaceValue setter snapshots the loaded units
        /// into the underlying pair.
        /// </summary>
        [SymDataField("InterfaceUnits", Trackable = true, Header = "SID_INTERFACEUOM", DisplayWidth=0.4),
        SymForeignKeyField("UOM", typeof(LRRUOMs), new String[] { "Name" }, "ID", "UOMTypeID", true),
        SymRelativeData("UOMTypeID", typeof(LRRUOMs), new String[] { "Name" }, "ID")]
        public string InterfaceUnits
        {
            get { return _interfaceUnits; }
            set
            {
                if (_interfaceUnits != null && _interfaceUnits != "")
                    MarkForUpdation("InterfaceUnits", "InterfaceUnits", DateTime.Now.Ticks, _interfaceUnits);
                _interfaceUnits = value; 
                SetDirtyFlag("InterfaceUnits"); 
            }
        }

        /// <summary>
        /// Not tied to a column, and neither CopyRecord nor SetData touches it, so it must be set
        /// in memory. Each assignment recomputes DisplayInterfaceValue from the current
        /// InterfaceValue. This path does not consult PostFilterUserOverride.
        /// </summary>
        public string ModelUOM
        {
            get { return _modelUOM; }
            set 
            { 
                _modelUOM = value;
                SetDirtyFlag("ModelUOM");
                // ConvertUOM receives ModelUOM first and InterfaceUnits second, the same order as
                // the non-override path of the InterfaceValue setter. Here null and "" are not
                // normalised, so an empty unit and a null unit count as different and take the
                // conversion path.
                if (ModelUOM != InterfaceUnits)
                    DisplayInterfaceValue = Utilities.UOMConversionUtility.ConvertUOM(ModelUOM, InterfaceUnits, InterfaceValue);
                else
                    DisplayInterfaceValue = InterfaceValue;
            }
        }

        /// <summary>
        /// The central value of the record. Besides storing and tracking it, the setter refreshes
        /// the underlying snapshot and DisplayInterfaceValue and then raises InterfaceValueChanged.
        /// </summary>
        [SymDataField("InterfaceValue", Header = "SID_INTERFACEVALUE", XmlIgnore = false, EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2)]
        public string InterfaceValue
        {
            // Synchronized locks on this instance around each accessor, so reads and writes of
            // this value from different threads are serialised per record.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _interfaceValue; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_interfaceValue != null && _interfaceValue != "")
                    MarkForUpdation("InterfaceValue", "InterfaceValue", DateTime.Now.Ticks, _interfaceValue);
                _interfaceValue = value;
                // Only a non-empty value refreshes the underlying pair. This runs before any
                // override replaces _interfaceValue, so UnderlyingInterfaceValue always keeps the
                // value the caller passed in.
                if (value != null && value!="")
                {
                    // Example: with InterfaceUnits "kPa", assigning "12" stores "12" and "kPa"
                    // here. A later assignment of "" leaves both as they were.
                    _underlyingInterfaceValue = value;
                    _underlyingInterfaceUnits = _interfaceUnits;
                }

                // Ensure PostFilterUserOverride stays on display
                if (PostFilterUserOverride != null && PostFilterUserOverride.Trim() != "")
                {
                    // While a non-blank post-filter override exists, the display shows the
                    // override as entered. The stored _interfaceValue is then replaced by the
                    // override, which discards the value just assigned.
                    DisplayInterfaceValue = PostFilterUserOverride;
                    if (ModelUOM != InterfaceUnits)
                    {
                        // In this branch the arguments of ConvertUOM come in the reverse order of
                        // the display conversion: InterfaceUnits first, then ModelUOM.
                        _interfaceValue = Utilities.UOMConversionUtility.ConvertUOM(InterfaceUnits, ModelUOM, PostFilterUserOverride);
                    }
                    else
                    {
                        _interfaceValue = PostFilterUserOverride;
                    }
                }
                else
                {
                
                // Empty units become null first, so that an empty and a missing unit compare equal
                // at the next test and no conversion runs. Both assignments go through the
                // setters. Setting ModelUOM recomputes the display once by itself, and setting
                // InterfaceUnits dirties that column. Monitor locks are re-entrant, so the nested
                // read of InterfaceValue on this thread does not block.
                if (ModelUOM == "")
                    ModelUOM = null;
                if (InterfaceUnits == "")
                    InterfaceUnits = null;
                // Example: ModelUOM "degC" and InterfaceUnits "degF" send the value through
                // ConvertUOM. Two nulls copy it straight into the display.
                if (ModelUOM != InterfaceUnits)
                    DisplayInterfaceValue = Utilities.UOMConversionUtility.ConvertUOM(ModelUOM, InterfaceUnits, value);
                else
                    DisplayInterfaceValue = value;
                }
                // The event is raised while the instance lock is still held, so handlers run
                // inside the synchronized setter.
                SetDirtyFlag("InterfaceValue");
                if (this.InterfaceValueChanged != null)
                    this.InterfaceValueChanged(this, "InterfaceValue");
            }
        }

        /// <summary>
        /// Only held in memory: it has no data-field attribute, no dirty flag, and is absent from
        /// CopyRecord and SetData. The ModelUOM and InterfaceValue setters write it, and any direct
        /// assignment lasts until one of them runs again.
        /// </summary>
        public string DisplayInterfaceValue
        {
            get { return _displayInterfaceValue; }
            set { _displayInterfaceValue = value; }
        }

        [SymDataField("ServerID", Trackable = true, Header = "SID_SERVERID", DisplayWidth=0.2)]
        public string ServerID
        {
            get { return _serverID; }
            set
            {
                if (_serverID != null && _serverID != "")
                    MarkForUpdation("ServerID", "ServerID", DateTime.Now.Ticks, _serverID);
                _serverID = value; 
                SetDirtyFlag("ServerID");
            }
        }

        [SymDataField("HistDesc", Trackable = true, Header = "SID_HISTDESC", DisplayWidth=0.2)]
        public string HistDesc
        {
            get { return _histDesc; }
            set
            {
                if (_histDesc != null && _histDesc != "")
                    MarkForUpdation("HistDesc", "HistDesc", DateTime.Now.Ticks, _histDesc);
                _histDesc = value;
                SetDirtyFlag("HistDesc");
            }
        }

        [SymDataField("HistUnits", Trackable = true, Header = "SID_HISTUOM", DisplayWidth=0.2),
        SymForeignKeyField("UOM", typeof(LRRUOMs), new String[] { "Name" }, "ID", "UOMTypeID", true),
        SymRelativeData("UOMTypeID", typeof(LRRUOMs), new String[] { "Name" }, "ID")]
        public string HistUnits
        {
            get { return _histUnits; }
            set
            {
                if (_histUnits != null && _histUnits != "")
                    MarkForUpdation("HistUnits", "HistUnits", DateTime.Now.Ticks, _histUnits);
                _histUnits = value; 
                SetDirtyFlag("HistUnits"); 
            }
        }

        [SymDataField("MeasType", Trackable = true, Header = "SID_MEASTYPE", DisplayWidth=0.2)]
        public string MeasType
        {
            get { return _measType; }
            set
            {
                if (_measType != null && _measType != "")
                    MarkForUpdation("MeasType", "MeasType", DateTime.Now.Ticks, _measType);
                _measType = value;
                SetDirtyFlag("MeasType");
            }
        }

        [SymDataField("FilterSelection", Trackable = true, Header = "SID_FILTERSELECTION", DisplayWidth=0.2)]
        public string FilterSelection
        {
            get { return _filterSelection; }
            set
            {
                if (_filterSelection != null && _filterSelection != "")
                    MarkForUpdation("FilterSelection", "FilterSelection", DateTime.Now.Ticks, _filterSelection);
                _filterSelection = value;
                SetDirtyFlag("FilterSelection");
            }
        }

        [SymDataField("ValidRangeLowerLimit", Trackable = true, Header = "SID_VALIDRANGELOWERLIMIT", DisplayWidth=0.2)]
        public string ValidRangeLowerLimit
        {
            get { return _validRangeLowerLimit; }
            set
            {
                if (_validRangeLowerLimit != null && _validRangeLowerLimit != "")
                    MarkForUpdation("ValidRangeLowerLimit", "ValidRangeLowerLimit", DateTime.Now.Ticks, _validRangeLowerLimit);
                _validRangeLowerLimit = value;
                SetDirtyFlag("ValidRangeLowerLimit");
            }
        }

        [SymDataField("ValidRangeUpperLimit", Trackable = true, Header = "SID_VALIDRANGEUPPERLIMIT", DisplayWidth=0.2)]
        public string ValidRangeUpperLimit
        {
            get { return _validRangeUpperLimit; }
            set
            {
                if (_validRangeUpperLimit != null && _validRangeUpperLimit != "")
                    MarkForUpdation("ValidRangeUpperLimit", "ValidRangeUpperLimit", DateTime.Now.Ticks, _validRangeUpperLimit);
                _validRangeUpperLimit = value;
                SetDirtyFlag("ValidRangeUpperLimit");
            }
        }

        [SymDataField("OnOffThresholdLowerLimit", Trackable = true, Header = "SID_ONOFFTHRESHOLDLOWERLIMIT", DisplayWidth=0.2)]
        public string OnOffThresholdLowerLimit
        {
            get { return _onOffThresholdLowerLimit; }
            set
            {
                if (_onOffThresholdLowerLimit != null && _onOffThresholdLowerLimit != "")
                    MarkForUpdation("OnOffThresholdLowerLimit", "OnOffThresholdLowerLimit", DateTime.Now.Ticks, _onOffThresholdLowerLimit);
                _onOffThresholdLowerLimit = value;
                SetDirtyFlag("OnOffThresholdLowerLimit");
            }
        }

        [SymDataField("OnOffThresholdUpperLimit", Trackable = true, Header = "SID_ONOFFTHRESHOLDUPPERLIMIT", DisplayWidth=0.2)]
        public string OnOffThresholdUpperLimit
        {
            get { return _onOffThresholdUpperLimit; }
            set
            {
                if (_onOffThresholdUpperLimit != null && _onOffThresholdUpperLimit != "")
                    MarkForUpdation("OnOffThresholdUpperLimit", "OnOffThresholdUpperLimit", DateTime.Now.Ticks, _onOffThresholdUpperLimit);
                _onOffThresholdUpperLimit = value;
                SetDirtyFlag("OnOffThresholdUpperLimit");
            }
        }

        [SymDataField("OffConditionSubstituteValue", Trackable = true, Header = "SID_OFFCONDITIONSUBSTITUTEVALUE", DisplayWidth=0.2)]
        public string OffConditionSubstituteValue
        {
            get { return _offConditionSubstituteValue; }
            set 
            {
                if (_offConditionSubstituteValue != null && _offConditionSubstituteValue != "")
                    MarkForUpdation("OffConditionSubstituteValue", "OffConditionSubstituteValue", DateTime.Now.Ticks, _offConditionSubstituteValue);
                _offConditionSubstituteValue = value; 
                SetDirtyFlag("OffConditionSubstituteValue"); 
            }
        }

        /// <summary>
        /// Synchronized like InterfaceValue. The setter raises StartOfPeriodValueChanged after
        /// tracking, while the instance lock is still held.
        /// </summary>
        [SymDataField("StartOfPeriodValue", Trackable = true, Header = "SID_STARTOFPERIODVALUE", DisplayWidth=0.2)]
        public string StartOfPeriodValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _startOfPeriodValue; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set 
            {
                if (_startOfPeriodValue != null && _startOfPeriodValue != "")
                    MarkForUpdation("StartOfPeriodValue", "StartOfPeriodValue", DateTime.Now.Ticks, _startOfPeriodValue);
                _startOfPeriodValue = value; 
                SetDirtyFlag("StartOfPeriodValue"); 
                if (this.StartOfPeriodValueChanged != null) 
                    this.StartOfPeriodValueChanged(this, "StartOfPeriodValue"); 
            }
        }

        /// <summary>
        /// Synchronized, but unlike the start and spot values it raises no change event.
        /// </summary>
        [SymDataField("EndOfPeriodValue", Trackable = true, Header = "SID_ENDOFPERIODVALUE", DisplayWidth=0.2)]
        public string EndOfPeriodValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _endOfPeriodValue; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set 
            {
                if (_endOfPeriodValue != null && _endOfPeriodValue != "")
                    MarkForUpdation("EndOfPeriodValue", "EndOfPeriodValue", DateTime.Now.Ticks, _endOfPeriodValue);
                _endOfPeriodValue = value; 
                SetDirtyFlag("EndOfPeriodValue"); 
            }
        }

        /// <summary>
        /// Synchronized. The setter raises SpotValueChanged under the instance lock after marking
        /// the column dirty.
        /// </summary>
        [SymDataField("SpotValue", Trackable = true, Header = "SID_SPOTVALUE", DisplayWidth=0.2)]
        public string SpotValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _spotValue; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set 
            {
                if (_spotValue != null && _spotValue != "")
                    MarkForUpdation("SpotValue", "SpotValue", DateTime.Now.Ticks, _spotValue);
                _spotValue = value;
                SetDirtyFlag("SpotValue"); 
                if (this.SpotValueChanged != null) 
                    this.SpotValueChanged(this, "SpotValue"); 
            }

        }

        /// <summary>
        /// Synchronized, and the only setter here that skips both tracking and dirtying when the
        /// value does not change.
        /// </summary>
        [SymDataField("AverageValueForPeriodEntered", Trackable = true, Header = "SID_AVERAGEVALEFORPERIODENTERD", DisplayWidth=0.2)]
        public string AverageValueForPeriodEntered
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _averageValueForPeriodEntered; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Example: "5.0" to "5.0" does nothing. "5.0" to "6.0" records "5.0" and dirties
                // the column. From null to "" this counts as a change, but nothing is recorded
                // because the old value was null.
                if (value != _averageValueForPeriodEntered)
                {
                    if (_averageValueForPeriodEntered != null && _averageValueForPeriodEntered != "")
                        MarkForUpdation("AverageValueForPeriodEntered", "AverageValueForPeriodEntered", DateTime.Now.Ticks, _averageValueForPeriodEntered);
                    _averageValueForPeriodEntered = value;
                    SetDirtyFlag("AverageValueForPeriodEntered");
                }
            }
        }

        [SymDataField("LastValidAverageValue", Trackable = true, Header = "SID_LASTVALIDAVERAGEVALUE", DisplayWidth=0.2)]
        public string LastValidAverageValue
        {
            get { return _lastValidAverageValue; }
            set
            {
                if (_lastValidAverageValue != null && _lastValidAverageValue != "")
                    MarkForUpdation("LastValidAverageValue", "LastValidAverageValue", DateTime.Now.Ticks, _lastValidAverageValue);
                _lastValidAverageValue = value;
                SetDirtyFlag("LastValidAverageValue");
            }
        }

        /// <summary>
        /// Untracked. SetData writes it, but the setter neither records old values nor raises
        /// events.
        /// </summary>
        [SymDataField("HistoryValue", XmlIgnore = false, Header = "SID_HISTORYVALUE", EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2)]
        public string HistoryValue
        {
            get { return _historyValue; }
            set { _historyValue = value; SetDirtyFlag("HistoryValue"); }
        }

        [SymDataField("DataQuality", Header = "SID_DATAQUALITY", Trackable = true, EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2)]
        public string DataQuality
        {
            get { return _dataQuality; }
            set
            {
                if (_dataQuality != null && _dataQuality != "")
                    MarkForUpdation("DataQuality", "DataQuality", DateTime.Now.Ticks, _dataQuality);
                _dataQuality = value;
                SetDirtyFlag("DataQuality");
            }
        }

        [SymDataField("ActiveFilterReturnValue", Trackable = true, Header = "SID_ACTIVERETURNFILTERVALUE", DisplayWidth=0.2)]
        public string ActiveFilterReturnValue
        {
            get { return _activeFilterReturnValue; }
            set
            {
                if (_activeFilterReturnValue != null && _activeFilterReturnValue != "")
                    MarkForUpdation("ActiveFilterReturnValue", "ActiveFilterReturnValue", DateTime.Now.Ticks, _activeFilterReturnValue);
                _activeFilterReturnValue = value;
                SetDirtyFlag("ActiveFilterReturnValue");
            }
        }

        [SymDataField("MeterOnOffStatusFlag", Trackable = true, Header = "SID_METERONOFFSTATUSFLAG", DisplayWidth=0.2)]
        public string MeterOnOffStatusFlag
        {
            get { return _meterOnOffStatusFlag; }
            set
            {
                if (_meterOnOffStatusFlag != null && _meterOnOffStatusFlag != "")
                    MarkForUpdation("MeterOnOffStatusFlag", "MeterOnOffStatusFlag", DateTime.Now.Ticks, _meterOnOffStatusFlag);
                _meterOnOffStatusFlag = value;
                SetDirtyFlag("MeterOnOffStatusFlag");
            }
        }

        [SymDataField("ComplexEquipOnOff", Trackable = true, Header = "SID_COMPLEXEQUIPONOFF", DisplayWidth=0.2)]
        public string ComplexEquipOnOff
        {
            get { return _complexEquipOnOff; }
            set
            {
                if (_complexEquipOnOff != null && _complexEquipOnOff != "")
                    MarkForUpdation("ComplexEquipOnOff", "ComplexEquipOnOff", DateTime.Now.Ticks, _complexEquipOnOff);
                _complexEquipOnOff = value;
                SetDirtyFlag("ComplexEquipOnOff");
            }
        }

        [SymDataField("CalibrationFactor", Trackable = true, Header = "SID_CALIBRATIONFACTOR", DisplayWidth=0.2)]
        public string CalibrationFactor
        {
            get { return _calibrationFactor; }
            set
            {
                if (_calibrationFactor != null && _calibrationFactor != "")
                    MarkForUpdation("CalibrationFactor", "CalibrationFactor", DateTime.Now.Ticks, _calibrationFactor);
                _calibrationFactor = value;
                SetDirtyFlag("CalibrationFactor");
            }
        }

        [SymDataField("PreFilterUserOverride", Trackable = true, Header = "SID_PREFILTERUSEROVERRIDE", DisplayWidth=0.2)]
        public string PreFilterUserOverride
        {
            get { return _preFilterUserOverride; }
            set
            {
                if (_preFilterUserOverride != null && _preFilterUserOverride != "")
                    MarkForUpdation("PreFilterUserOverride", "PreFilterUserOverride", DateTime.Now.Ticks, _preFilterUserOverride);
                _preFilterUserOverride = value;
                SetDirtyFlag("PreFilterUserOverride");
            }
        }

        /// <summary>
        /// The property is named UOMTypeID, but it dirties the column name UOMType, which is the
        /// name CopyRecord and SetData use for it.
        /// </summary>
        [SymDataField("UOMType", Trackable = true, Header = "SID_UOMTYPE", EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.4),
        SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), new String[] { "Name" }, "UOMTypeID")]
        public string UOMTypeID
        {
            get { return _uomTypeID; }
            set 
            {
                if (_uomTypeID != null && _uomTypeID != "")
                    MarkForUpdation("UOMType", "UOMTypeID", DateTime.Now.Ticks, _uomTypeID);
                _uomTypeID = value; 
                // The flag uses the column name, not the property name, so it matches the
                // SymDataField name.
                SetDirtyFlag("UOMType"); 
            }
        }

        /// <summary>
        /// Stored in the HistorianUOMType column. CopyRecord and SetData map that column to this
        /// property.
        /// </summary>
        [SymDataField("HistorianUOMType",Trackable=true, Header = "SID_HIST_UOM_TYPE", EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.4),
        SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), new String[] { "Name" }, "UOMTypeID")]
        public string HistUOMTypeID
        {
            get { return _histUomTypeID; }
            set 
            {
                if (_histUomTypeID != null && _histUomTypeID != "")
                    MarkForUpdation("HistUOMTypeID", "HistUOMTypeID", DateTime.Now.Ticks, _histUomTypeID);
                _histUomTypeID = value; 
                // As with UOMTypeID, the dirty flag uses the column name HistorianUOMType.
                SetDirtyFlag("HistorianUOMType"); 
            }
        }

        /// <summary>
        /// Setting the override does not refresh DisplayInterfaceValue or InterfaceValue by itself.
        /// It takes effect at the next InterfaceValue assignment, which then replaces both with the
        /// override.
        /// </summary>
        [SymDataField("PostFilterUserOverride", XmlIgnore = false, Trackable = true, Header = "SID_POSTFILTEROVERRIDEVALUE", DisplayWidth=0.2)]
        public string PostFilterUserOverride
        {
            get { return _postFilterUserOverride; }
            set
            {
                if (_postFilterUserOverride != null && _postFilterUserOverride != "")
                    MarkForUpdation("PostFilterUserOverride", "PostFilterUserOverride", DateTime.Now.Ticks, _postFilterUserOverride);
                _postFilterUserOverride = value;
                SetDirtyFlag("PostFilterUserOverride");
            }
        }

        [SymDataField("Comments", Trackable = true, Header = "SID_COMMENTS", DisplayWidth=0.2)]
        public string Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != null && _comments != "")
                    MarkForUpdation("Comments", "Comments", DateTime.Now.Ticks, _comments);
                _comments = value;
                SetDirtyFlag("Comments");
            }
        }

        /// <summary>
        /// Persisted in the Formula column. The setter ignores null, so the ID can be cleared only
        /// with "". The SymComplexField attribute links it to FormulaObj through the formula's ID.
        /// </summary>
        [SymDataField("Formula", XmlIgnore = false, Header = "Formula", EditType = DisplayEditTypes.ReadOnly, DynamicEditor = typeof(BELLATORFormula), DisplayWidth=0.8),
        SymComplexField("Formula", typeof(BELLATORFormula), "ID", "FormulaID", "FormulaObj")]
        public string FormulaID
        {
            get 
            {
                return _formulaID;
            }
            set
            {
                // A null value leaves the ID, the update record and the dirty flag untouched. An
                // empty string is accepted and tracked like any other value.
                if (value != null)
                {
                    if (_formulaID != null && _formulaID != "")
                        MarkForUpdation("Formula", "Formula", DateTime.Now.Ticks, _formulaID);
                    _formulaID = value;
                    SetDirtyFlag("Formula");
                }
            }
        }

        [SymViewField("FormulaObj", Header = "SID_FORMULA", Trackable = true, EditType = DisplayEditTypes.ReadOnly, DynamicEditor = typeof(BELLATORFormula), DisplayWidth=0.8)]        
        public BELLATORFormula FormulaObj
        {
            get { return _formulaObj; }
            // A null value is ignored and the current object kept. Otherwise FormulaID follows
            // the new object's ID and the change handler is attached to the new object. The
            // handler is not detached from the object being replaced.
            set 
            {
                if (value != null)
                {
                    _formulaObj = value;
                    // Going through the FormulaID setter records the previous ID and dirties the
                    // Formula column as well as FormulaObj.
                    this.FormulaID = _formulaObj.ID;
                    _formulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
                    _formulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);
                    SetDirtyFlag("FormulaObj"); 
                }
            }
        }

        private void FormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            // The sender is assumed to be an BELLATORFormula. Any other sender makes sendFormula null,
            // and the next line would then throw.
            BELLATORFormula sendFormula = sender as BELLATORFormula;

            // Keep a liason between old and new value
            // When we save an BELLATORFormula object, it's source object ID is set to null. This needs to be handled here by both
            // setting the source object ID value to the current object and updating the Formulas collection with the current id.
            if (sendFormula.SourceObjectID == null)
            {
                // The source object is set both on the formula that raised the event and on the
                // entry the model's formula collection returns for the same ID. If the collection
                // has no such entry, only the sender is updated.
                sendFormula.SourceObjectID = this.HistTagUID;
                BELLATORFormula tempFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(sendFormula.ID);
                if(tempFormula != null)
                {
                    tempFormula.SourceObjectID = this.HistTagUID;
                }
            }
            else if (sendFormula.SourceObjectID.Trim() == "")
            {
                // A whitespace-only source object ID is handled the same way as null. Any other
                // non-blank value is left alone, whatever object it names.
                sendFormula.SourceObjectID = this.HistTagUID;
                BELLATORFormula tempFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(sendFormula.ID);
                if (tempFormula != null)
                {
                    tempFormula.SourceObjectID = this.HistTagUID;
                }
            }
            // Runs in every case, so FormulaID always follows the sender's current ID, and a
            // changed ID records the previous one.
            this.FormulaID = sendFormula.ID;
        }

        //For conversion formula
        [SymComplexField("ConversionFormulaID", typeof(BELLATORFormula), "ID", "ConversionFormulaID", "ConversionFormulaObj")]
        [SymDataField("ConversionFormulaID", XmlIgnore = false, Header = "ConversionFormula", EditType = DisplayEditTypes.ReadOnly, DynamicEditor = typeof(BELLATORFormula), DisplayWidth=0.8)]
        public string ConversionFormulaID
        {
            // Persisted in the ConversionFormulaID column and linked to ConversionFormulaObj by
            // the SymComplexField attribute.
            get
            {
                return _conversionFormulaID;
            }
            set
            {
                // Same rule as FormulaID: null is ignored, while "" is stored and tracked.
                if (value != null)
                {
                    if (_conversionFormulaID != null && _conversionFormulaID != "")
                        MarkForUpdation("ConversionFormulaID", "ConversionFormulaID", DateTime.Now.Ticks, _conversionFormulaID);
                    _conversionFormulaID = value;
                    SetDirtyFlag("ConversionFormulaID");
                }
            }
        }

        [SymViewField("ConversionFormulaObj", Header = "SID_CONVERSIONFORMULA", Trackable = true, EditType = DisplayEditTypes.ReadOnly, DynamicEditor = typeof(BELLATORFormula), DisplayWidth=0.8),
        Editor(typeof(Valnoria.LightRidge.BusinessObjects.TypeEditors.BELLATORConversionFormulaEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public BELLATORFormula ConversionFormulaObj
        {
            get { return _conversionFormulaObj; }
            // This follows the same rules as FormulaObj: a null value is ignored, the ID is synced
            // from the new object, and the handler is attached exactly once.
            set 
            {
                if (value != null)
                {
                    _conversionFormulaObj = value;
                    this.ConversionFormulaID = _conversionFormulaObj.ID;
                    _conversionFormulaObj.FormulaChanged -= new EventHandler(ConversionFormulaObj_FormulaChanged);
                    _conversionFormulaObj.FormulaChanged += new EventHandler(ConversionFormulaObj_FormulaChanged);
                    SetDirtyFlag("ConversionFormulaObj"); 
                }
            }
        }

        private void ConversionFormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            // Unlike the main formula handler, this one only copies the sender's ID and never
            // touches its source object ID.
            BELLATORFormula sendFormula = sender as BELLATORFormula;
            this.ConversionFormulaID = sendFormula.ID;
        }

        [SymDataField("HistUnitStringFromDH", Trackable = true, Header = "SID_HISTUNITSTRING", DisplayWidth=0.2)]
        public string HistUnitStringFromDH
        {
            get { return _histUnitStringFromDH; }
            set
            {
                if (_histUnitStringFromDH != null && _histUnitStringFromDH != "")
                    MarkForUpdation("HistUnitStringFromDH", "HistUnitStringFromDH", DateTime.Now.Ticks, _histUnitStringFromDH);
                _histUnitStringFromDH = value;
                SetDirtyFlag("HistUnitStringFromDH");
            }
        }

        //For TagImportance
        [SymDataField("TagImportanceID", Trackable = true, Header = "SID_TAGIMPORTANCE", EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2),
        SymForeignKeyField(typeof(BELLATORTagImportances), new String[] { "Type", "Description" }, "ID", true)]
        public string TagImportanceID
        {
            // Backed by _tagImportance and stored in the TagImportanceID column. It follows the
            // usual record-then-dirty pattern.
            get { return _tagImportance; }
            set
            {
                if (_tagImportance != null && _tagImportance != "")
                    MarkForUpdation("TagImportanceID", "TagImportanceID", DateTime.Now.Ticks, _tagImportance);
                _tagImportance = value;
                SetDirtyFlag("TagImportanceID");
            }
        }

        //For Status
        [SymDataField("StatusID", Trackable = true, Header = "SID_STATUS", EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2),
        SymForeignKeyField(typeof(BELLATORStatuss), new String[] { "Type", "Description" }, "ID")]
        public string StatusID
        {
            get { return _status; }
            set
            {
                if (_status != null && _status != "")
                    MarkForUpdation("StatusID", "StatusID", DateTime.Now.Ticks, _status);
                _status = value;
                SetDirtyFlag("StatusID");
            }
        }

        //For Condition
        [SymDataField("ConditionID", Trackable = true, Header = "SID_CONDITION", EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2),
        SymForeignKeyField(typeof(BELLATORConditions), new String[] { "Type", "Description" }, "ID")]
        public string ConditionID
        {
            get { return _condition; }
            set
            {
                if (_condition != null && _condition != "")
                    MarkForUpdation("ConditionID", "ConditionID", DateTime.Now.Ticks, _condition);
                _condition = value;
                SetDirtyFlag("ConditionID");
            }
        }

        //For Actions
        [SymDataField("ActionsID", Trackable = true, Header = "SID_ACTION", EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2),
        SymForeignKeyField(typeof(BELLATORActions), new String[] { "Type", "Description" }, "ID")]
        public string ActionsID
        {
            get { return _actions; }
            set
            {
                if (_actions != null && _actions != "")
                    MarkForUpdation("ActionsID", "ActionsID", DateTime.Now.Ticks, _actions);
                _actions = value;
                SetDirtyFlag("ActionsID");
            }
        }

        //For CustomFormula
        [SymComplexField("CustomFormulaID", typeof(BELLATORFormula), "ID", "CustomFormulaID", "CustomFormulaObj")]
        [SymDataField("CustomFormulaID", XmlIgnore = false, Header = "CustomFormulaID", EditType = DisplayEditTypes.ReadOnly, DynamicEditor = typeof(BELLATORFormula), DisplayWidth=0.8)]
        public string CustomFormulaID
        {
            // Persisted in the CustomFormulaID column and tied to CustomFormulaObj through its ID.
            get
            {
                return _customFormulaID;
            }
            set
            {
                // Null is ignored here as well, so a cleared custom formula must be given as "".
                if (value != null)
                {
                    if (_customFormulaID != null && _customFormulaID != "")
                        MarkForUpdation("CustomFormulaID", "CustomFormulaID", DateTime.Now.Ticks, _customFormulaID);
                    _customFormulaID = value;
                    SetDirtyFlag("CustomFormulaID");
                }
            }
        }

        [SymViewField("CustomFormulaObj", Header = "SID_CUSTOMFORMULA", Trackable = true, EditType = DisplayEditTypes.ReadOnly, DynamicEditor = typeof(BELLATORFormula), DisplayWidth=0.8),
        Editor(typeof(Valnoria.LightRidge.BusinessObjects.TypeEditors.BELLATORCustomFormulaEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public BELLATORFormula CustomFormulaObj
        {
            get { return _customFormulaObj; }
            // This follows the same rules as FormulaObj: a null value is ignored, and otherwise
            // the ID is synced and the handler is attached once.
            set
            {
                if (value != null)
                {
                    _customFormulaObj = value;
                    this.CustomFormulaID = _customFormulaObj.ID;
                    _customFormulaObj.FormulaChanged -= new EventHandler(CustomFormulaObj_FormulaChanged);
                    _customFormulaObj.FormulaChanged += new EventHandler(CustomFormulaObj_FormulaChanged);
                    SetDirtyFlag("CustomFormulaObj");
                }
            }
        }

        private void CustomFormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            // Copies the sender's ID only. Example: if the custom formula's ID changes from "A" to
            // "B", CustomFormulaID becomes "B" and "A" is recorded as the previous value.
            BELLATORFormula sendFormula = sender as BELLATORFormula;
            this.CustomFormulaID = sendFormula.ID;
        }

        [SymDataField("SourceType", Trackable = true, Header = "SID_SOURCETYPE", EditType = DisplayEditTypes.ReadOnly, DisplayWidth=0.2)]
        [SymForeignKeyField(typeof(BELLATOROnlineAdaptorConnections), new String[] { "AdaptorName" }, "ConnectID")]
        public string SourceType
        {
            get { return _sourceType; }
            set
            {
                if (_sourceType != null && _sourceType != "")
                    MarkForUpdation("SourceType", "SourceType", DateTime.Now.Ticks, _sourceType);
                _sourceType = value;
                SetDirtyFlag("SourceType");
            }
        }


        #endregion

        #region Public readonly fields

        /// <summary>
        /// Read-only snapshots that only the InterfaceValue setter writes, and only when it
        /// receives a non-empty value. They hold the raw value and the units that were current at
        /// that moment, whatever override later replaced the stored value.
        /// </summary>
        public string UnderlyingInterfaceUnits
        {
            get { return _underlyingInterfaceUnits; }

        }
        public string UnderlyingInterfaceValue
        {
            get { return _underlyingInterfaceValue; }
        }

        #endregion

        #region Audit trail

        /// <summary>
        /// Read from the UID column in CopyRecord. The setter neither dirties nor tracks the value.
        /// </summary>
        [SymDataField("UID", Header = "User ID")]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        /// <summary>
        /// The setter stores whatever value it is given, but SetData ignores it and fills the TID
        /// parameter with the current time.
        /// </summary>
        [SymTimeField("TID"), SymDataField("TID", Header = "Time ID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        /// <summary>
        /// Not tracked: no MarkForUpdation call. Each assignment dirties the column and raises
        /// TimeStampChanged, and CopyRecord also raises it when loading.
        /// </summary>
        [SymDataField("TimeStamp", Trackable = false, XmlIgnore = false, Header = "SID_TimeStamp", EditType = DisplayEditTypes.ReadOnly)]
        public string TimeStamp
        {
            get { return _timeStamp; }
            set 
            { 
                _timeStamp = value;
                SetDirtyFlag("TimeStamp");
                if (this.TimeStampChanged != null)
                    this.TimeStampChanged(this, "TimeStamp");
           }
        }

        [SymDataField("ErrorStatus", Trackable = true, Header = "SID_ERRORSTATUS",DisplayWidth=0.2)]
        public string ErrorStatus
        {
            get { return _errorStatus; }
            set
            {
                // Same record-then-dirty pattern as the other tracked properties.
                if (_errorStatus != null && _errorStatus != "")
                    MarkForUpdation("ErrorStatus", "ErrorStatus", DateTime.Now.Ticks, _errorStatus);
                _errorStatus = value;
                SetDirtyFlag("ErrorStatus");
            }
        }
        #endregion

        #region Method overrides

        /// <summary>
        /// Copies each non-null column through its property setter, so loading runs the full setter
        /// logic: tracking, dirty flags, display recomputation and change events. DBNull columns
        /// leave the current value in place. Each listed column must exist in the record and hold a
        /// string, otherwise the indexer or the cast throws.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            // Replaces the GUID the constructor generated. Because this setter does not track, the
            // generated key leaves no record.
            if (drec["HistTagUID"] != System.DBNull.Value)
                this.HistTagUID = (string)drec["HistTagUID"];
            if (drec["HistTag"] != System.DBNull.Value)
                this.HistTag = (string)drec["HistTag"];
            if (drec["GeneralDesc"] != System.DBNull.Value)
                this.GeneralDesc = (string)drec["GeneralDesc"];
            if (drec["EquipTag"] != System.DBNull.Value)
                this.EquipTag = (string)drec["EquipTag"];
            if (drec["PropertyID"] != System.DBNull.Value)
                this.PropertyID = (string)drec["PropertyID"];
            if (drec["FinalValueWithoutOverrides"] != System.DBNull.Value)
                this.FinalValueWithoutOverrides = (string)drec["FinalValueWithoutOverrides"];
            // InterfaceUnits is loaded before InterfaceValue so that the value's setter captures
            // the loaded units in the underlying snapshot and compares against them. ModelUOM is
            // never loaded, so the display computed now uses whatever ModelUOM holds at this
            // point.
            if (drec["InterfaceUnits"] != System.DBNull.Value)
                this.InterfaceUnits = (string)drec["InterfaceUnits"];
            // PostFilterUserOverride is only loaded further down, so during this assignment the
            // override branch sees only an override that was already on the object.
            if (drec["InterfaceValue"] != System.DBNull.Value)
                this.InterfaceValue = (string)drec["InterfaceValue"];
            if (drec["ServerID"] != System.DBNull.Value)
                this.ServerID = (string)drec["ServerID"];
            if (drec["HistDesc"] != System.DBNull.Value)
                this.HistDesc = (string)drec["HistDesc"];
            if (drec["HistUnits"] != System.DBNull.Value)
                this.HistUnits = (string)drec["HistUnits"];
            if (drec["MeasType"] != System.DBNull.Value)
                this.MeasType = (string)drec["MeasType"];
            if (drec["FilterSelection"] != System.DBNull.Value)
                this.FilterSelection = (string)drec["FilterSelection"];
            if (drec["ValidRangeLowerLimit"] != System.DBNull.Value)
                this.ValidRangeLowerLimit = (string)drec["ValidRangeLowerLimit"];
            if (drec["ValidRangeUpperLimit"] != System.DBNull.Value)
                this.ValidRangeUpperLimit = (string)drec["ValidRangeUpperLimit"];
            if (drec["OnOffThresholdLowerLimit"] != System.DBNull.Value)
                this.OnOffThresholdLowerLimit = (string)drec["OnOffThresholdLowerLimit"];
            if (drec["OnOffThresholdUpperLimit"] != System.DBNull.Value)
                this.OnOffThresholdUpperLimit = (string)drec["OnOffThresholdUpperLimit"];
            if (drec["OffConditionSubstituteValue"] != System.DBNull.Value)
                this.OffConditionSubstituteValue = (string)drec["OffConditionSubstituteValue"];
            if (drec["StartOfPeriodValue"] != System.DBNull.Value)
                this.StartOfPeriodValue = (string)drec["StartOfPeriodValue"];
            if (drec["EndOfPeriodValue"] != System.DBNull.Value)
                this.EndOfPeriodValue = (string)drec["EndOfPeriodValue"];
            if (drec["SpotValue"] != System.DBNull.Value)
                this.SpotValue = (string)drec["SpotValue"];
            if (drec["AverageValueForPeriodEntered"] != System.DBNull.Value)
                this.AverageValueForPeriodEntered = (string)drec["AverageValueForPeriodEntered"];
            if (drec["LastValidAverageValue"] != System.DBNull.Value)
                this.LastValidAverageValue = (string)drec["LastValidAverageValue"];
            if (drec["DataQuality"] != System.DBNull.Value)
                this.DataQuality = (string)drec["DataQuality"];
            if (drec["ActiveFilterReturnValue"] != System.DBNull.Value)
                this.ActiveFilterReturnValue = (string)drec["ActiveFilterReturnValue"];
            if (drec["MeterOnOffStatusFlag"] != System.DBNull.Value)
                this.MeterOnOffStatusFlag = (string)drec["MeterOnOffStatusFlag"];
            if (drec["ComplexEquipOnOff"] != System.DBNull.Value)
                this.ComplexEquipOnOff = (string)drec["ComplexEquipOnOff"];
            if (drec["CalibrationFactor"] != System.DBNull.Value)
                this.CalibrationFactor = (string)drec["CalibrationFactor"];
            if (drec["PreFilterUserOverride"] != System.DBNull.Value)
                this.PreFilterUserOverride = (string)drec["PreFilterUserOverride"];
            // Loading the override does not reapply it. DisplayInterfaceValue keeps the value
            // computed when InterfaceValue was loaded above.
            if (drec["PostFilterUserOverride"] != System.DBNull.Value)
                this.PostFilterUserOverride = (string)drec["PostFilterUserOverride"];
            if (drec["Comments"] != System.DBNull.Value)
                this.Comments = (string)drec["Comments"];
            // The Formula column fills FormulaID only. FormulaObj keeps the empty formula from the
            // constructor until something assigns it.
            if (drec["Formula"] != System.DBNull.Value)
                this.FormulaID = (string)drec["Formula"];
            if (drec["ConversionFormulaID"] != System.DBNull.Value)
                this.ConversionFormulaID = (string)drec["ConversionFormulaID"];
            if (drec["CustomFormulaID"] != System.DBNull.Value)
                this.CustomFormulaID = (string)drec["CustomFormulaID"];
            if (drec["UOMType"] != System.DBNull.Value)
                this.UOMTypeID = (string)drec["UOMType"];
            if (drec["HistorianUOMType"] != System.DBNull.Value)
                this.HistUOMTypeID = (string)drec["HistorianUOMType"];
            if (drec["TagImportanceID"] != System.DBNull.Value)
                this.TagImportanceID = (string)drec["TagImportanceID"];
            if (drec["StatusID"] != System.DBNull.Value)
                this.StatusID = (string)drec["StatusID"];
            if (drec["ConditionID"] != System.DBNull.Value)
                this.ConditionID = (string)drec["ConditionID"];
            if (drec["ActionsID"] != System.DBNull.Value)
                this.ActionsID = (string)drec["ActionsID"];
            if (drec["HistUnitStringFromDH"] != System.DBNull.Value)
                this.HistUnitStringFromDH = (string)drec["HistUnitStringFromDH"];
            // Through the PlantUnit setter. On a fresh object _unit is null, so nothing is
            // recorded and the column is dirtied.
            if (drec["PlantUnit"] != System.DBNull.Value)
                this.PlantUnit = (string)drec["PlantUnit"];
            if (drec["SourceType"] != System.DBNull.Value)
                this.SourceType = (string)drec["SourceType"];
            if (drec["UID"] != System.DBNull.Value)
                this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                this.TimeID = (string)drec["TID"];
            // Loading the timestamp raises TimeStampChanged just as a user edit would.
            if (drec["TimeStamp"] != System.DBNull.Value)
                this.TimeStamp = (string)drec["TimeStamp"];
            if (drec["ErrorStatus"] != System.DBNull.Value)
                this.ErrorStatus = (string)drec["ErrorStatus"];
        }

        // Sets the value of fields for data persistency
        public override void SetData(IDataParameterCollection IParams)
        {
            
            // Each parameter is matched by its name with "@" removed. Parameters whose name
            // matches no case are left as they were, apart from the DBNull conversion at the end
            // of the loop.
            foreach (IDataParameter parameter in IParams)
            {
                // Replace removes every "@" in the name, not only a leading one. For example,
                // "@HistTag" matches the HistTag case.
                switch (parameter.ParameterName.Replace("@", ""))
                {
                    case "HistTagUID":
                        parameter.Value = this.HistTagUID;
                        break;
                    case "HistTag":
                        parameter.Value = this.HistTag;
                        break;
                    case "GeneralDesc":
                        parameter.Value = this.GeneralDesc;
                        break;
                    case "EquipTag":
                        parameter.Value = this.EquipTag;
                        break;
                    case "PropertyID":
                        parameter.Value = this.PropertyID;
                        break;
                    case "FinalValueWithoutOverrides":
                        parameter.Value = this.FinalValueWithoutOverrides;
                        break;
                    case "InterfaceUnits":
                        parameter.Value = this.InterfaceUnits;
                        break;
                    case "InterfaceValue":
                        parameter.Value = this.InterfaceValue;
                        break;
                    case "ServerID":
                        parameter.Value = this.ServerID;
                        break;
                    case "HistDesc":
                        parameter.Value = this.HistDesc;
                        break;
                    case "HistUnits":
                        parameter.Value = this.HistUnits;
                        break;
                    case "MeasType":
                        parameter.Value = this.MeasType;
                        break;
                    case "FilterSelection":
                        parameter.Value = this.FilterSelection;
                        break;
                    case "ValidRangeLowerLimit":
                        parameter.Value = this.ValidRangeLowerLimit;
                        break;
                    case "ValidRangeUpperLimit":
                        parameter.Value = this.ValidRangeUpperLimit;
                        break;
                    case "OnOffThresholdLowerLimit":
                        parameter.Value = this.OnOffThresholdLowerLimit;
                        break;
                    case "OnOffThresholdUpperLimit":
                        parameter.Value = this.OnOffThresholdUpperLimit;
                        break;
                    case "OffConditionSubstituteValue":
                        parameter.Value = this.OffConditionSubstituteValue;
                        break;
                    case "StartOfPeriodValue":
                        parameter.Value = this.StartOfPeriodValue;
                        break;
                    case "EndOfPeriodValue":
                        parameter.Value = this.EndOfPeriodValue;
                        break;
                    case "SpotValue":
                        parameter.Value = this.SpotValue;
                        break;
                    case "AverageValueForPeriodEntered":
                        parameter.Value = this.AverageValueForPeriodEntered;
                        break;
                    case "LastValidAverageValue":
                        parameter.Value = this.LastValidAverageValue;
                        break;
                    case "HistoryValue":
                        parameter.Value = this.HistoryValue;
                        break;
                    case "DataQuality":
                        parameter.Value = this.DataQuality;
                        break;
                    case "ActiveFilterReturnValue":
                        parameter.Value = this.ActiveFilterReturnValue;
                        break;
                    case "MeterOnOffStatusFlag":
                        parameter.Value = this.MeterOnOffStatusFlag;
                        break;
                    case "ComplexEquipOnOff":
                        parameter.Value = this.ComplexEquipOnOff;
                        break;
                    case "CalibrationFactor":
                        parameter.Value = this.CalibrationFactor;
                        break;
                    case "PreFilterUserOverride":
                        parameter.Value = this.PreFilterUserOverride;
                        break;
                    case "PostFilterUserOverride":
                        parameter.Value = this.PostFilterUserOverride;
                        break;
                    case "Comments":
                        parameter.Value = this.Comments;
                        break;
                    // The Formula parameter gets FormulaID, matching the column name CopyRecord
                    // reads.
                    case "Formula":
                        parameter.Value = this.FormulaID;
                        break;
                    case "ConversionFormulaID":
                        parameter.Value = this.ConversionFormulaID;
                        break;
                    case "CustomFormulaID":
                        parameter.Value = this.CustomFormulaID;
                        break;
                    case "UOMType":
                        parameter.Value = this.UOMTypeID;
                        break;
                    case "HistorianUOMType":
                        parameter.Value = this.HistUOMTypeID;
                        break;
                    case "TagImportanceID":
                        parameter.Value = this.TagImportanceID;
                        break;
                    case "StatusID":
                        parameter.Value = this.StatusID;
                        break;
                    case "ConditionID":
                        parameter.Value = this.ConditionID;
                        break;
                    case "ActionsID":
                        parameter.Value = this.ActionsID;
                        break;
                    case "HistUnitStringFromDH":
                        parameter.Value = this.HistUnitStringFromDH;
                        break;
                    case "PlantUnit":
                        parameter.Value = this.PlantUnit;
                        break;
                    // Sends the stored TimeStamp unchanged, unlike TID, which is generated.
                    case "TimeStamp":
                        parameter.Value = this.TimeStamp;
                        break;
                    // TID is always the current local time, formatted as two-digit month, day,
                    // four-digit year and 24-hour time separated by dashes and colons. The TimeID
                    // property is not used here.
                    case "TID":
                        DateTime timeid = DateTime.Now;
                        string strTid = timeid.ToString("MM-dd-yyyy HH:mm:ss");
                        parameter.Value = strTid;
                        break;
                    case "ErrorStatus":
                        parameter.Value = this.ErrorStatus;
                        break;
                    case "SourceType":
                        parameter.Value = this.SourceType;
                        break;
                }
                // Check and set DB null values
                if (parameter.Value == null)
                    parameter.Value = System.DBNull.Value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// PropertyChanged delegates that are invoked with this object and the property name. Each
        /// setter checks for null first, so events with no subscribers are skipped.
        /// </summary>
        public event PropertyChanged SpotValueChanged;
        public event PropertyChanged StartOfPeriodValueChanged;
        public event PropertyChanged InterfaceValueChanged;
        public event PropertyChanged TimeStampChanged;
        #endregion
    }
}
