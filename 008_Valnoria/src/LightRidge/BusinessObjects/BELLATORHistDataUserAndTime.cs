/*
 * Represents one row of the HistDataUserAndTime table as an object whose columns are all kept as
 * strings. CopyRecord fills it from a data reader row, and SetData writes it back into command
 * parameters. Nearly every column setter follows one pattern: if the old value is neither null nor
 * empty, it is passed to MarkForUpdation with the current tick count, and then the new value is
 * stored and SetDirtyFlag is called with the column name. ID, HistTagUID and PropertyID skip the
 * MarkForUpdation step, and UserID and TimeID skip both steps. StartOfPeriodValue and SpotValue
 * also raise their own change events after storing. Because CopyRecord assigns through these
 * setters, loading a record into an object that already holds values triggers the same
 * MarkForUpdation calls and events as editing it.
 */
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// The SymDataField attributes below carry the column names, and CopyRecord and SetData repeat
	/// those names as literals, so a renamed or added column has to be changed in the attribute, in
	/// CopyRecord and in SetData.
	/// </summary>
	[SymDataTable("HistDataUserAndTime")]
	public class BELLATORHistDataUserAndTime : BaseObject
	{
		/// <summary>
		/// Backing fields start as null, except _userID and _timeID. A null old value is what lets
		/// the first assignment through a setter skip MarkForUpdation.
		/// </summary>
		private string _ID;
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
		/// <summary>
		/// Limits, thresholds and factors are stored as unparsed text. Nothing in this class checks
		/// that they are numeric or that a lower limit stays below its upper limit.
		/// </summary>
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
		private string _plantEffectiveTime;
		/// <summary>
		/// UserID and TimeID start as empty strings rather than null, so a new object reports empty
		/// text for them until CopyRecord finds non-null UID or TID columns.
		/// </summary>
		private string _userID = "";
		private string _timeID = "";

		/// <summary>
		/// A fresh GUID string is assigned through the ID property, so a newly built object already
		/// has ID flagged dirty. CopyRecord replaces it only when the row's ID column is not
		/// DBNull.
		/// </summary>
		public BELLATORHistDataUserAndTime() { ID = System.Guid.NewGuid().ToString(); }

		#region Database Fields and Properties
		/// <summary>
		/// ID is the key column, and its setter only calls SetDirtyFlag. The previous key is never
		/// passed to MarkForUpdation, so replacing it leaves no such call behind.
		/// </summary>
		[SymDataField("ID", "ID", "HistTag ID", false, 0, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		[SymKeyField("ID")]
		public string ID { get { return _ID; } set { _ID = value; SetDirtyFlag("ID"); } }

		/// <summary>
		/// HistTagUID links this row to the BELLATORHistDatas table through its HistTag column. Changes
		/// are flagged as dirty but not audited.
		/// </summary>
		[SymForeignKeyField("HistTagUID", typeof(BELLATORHistDatas), "HistTag", "HistTagUID")]
		[SymDataField("HistTagUID", "HistTagUID", "HistTag UID", false, 0, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string HistTagUID { get { return _histTagUID; } set { _histTagUID = value; SetDirtyFlag("HistTagUID"); } }

		/// <summary>
		/// PlantEffectiveTime is held as text even though its display type is DateTime; no parsing
		/// or format check happens on assignment.
		/// </summary>
		[SymDataField("PlantEffectiveTime", "PlantEffectiveTime", "SID_PLANTEFFTIME", true, 1, DisplayTypes.DateTime, DisplayEditTypes.Default, 0.20)]
		public string PlantEffectiveTime
		{
			get { return _plantEffectiveTime; }
			set
			{
				// Both checks must pass before MarkForUpdation is called, so a null or empty old
				// value, as on the first load into a fresh object, is overwritten without that
				// call. Example: null to "A" makes no call, while "A" to "B" makes one call that
				// carries "A".
				if (_plantEffectiveTime != null)
				{
					if (_plantEffectiveTime != "")
					{
						MarkForUpdation("PlantEffectiveTime", "PlantEffectiveTime", System.DateTime.Now.Ticks, _plantEffectiveTime);
					}
				}

				// Stored and flagged dirty even when the new value equals the old one; only
				// AverageValueForPeriodEntered compares before storing.
				_plantEffectiveTime = value; SetDirtyFlag("PlantEffectiveTime");
			}
		}

		[SymDataField("HistTag", "HistTag", "SID_HISTTAG", true, 2, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string HistTag
		{
			get { return _histTag; }
			// Same pattern on one line. The nested ifs guard only the MarkForUpdation call, while
			// the assignment and the SetDirtyFlag call after it run on every set.
			set { if (_histTag != null) if (_histTag != "") MarkForUpdation("HistTag", "HistTag", System.DateTime.Now.Ticks, _histTag); _histTag = value; SetDirtyFlag("HistTag"); }
		}

		[SymDataField("GeneralDesc", "GeneralDesc", "SID_GENERAL_DESC", true, 3, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string GeneralDesc
		{
			get { return _generalDesc; }
			set { if (_generalDesc != null) if (_generalDesc != "") MarkForUpdation("GeneralDesc", "GeneralDesc", System.DateTime.Now.Ticks, _generalDesc); _generalDesc = value; SetDirtyFlag("GeneralDesc"); }
		}

		[SymDataField("EquipTag", "EquipTag", "SID_EQUIPTAG", true, 3, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string EquipTag
		{
			get { return _equipTag; }
			set { if (_equipTag != null) if (_equipTag != "") MarkForUpdation("EquipTag", "EquipTag", System.DateTime.Now.Ticks, _equipTag); _equipTag = value; SetDirtyFlag("EquipTag"); }
		}

		/// <summary>
		/// PropertyID, like ID and HistTagUID, is only flagged dirty; its previous value is not
		/// passed to MarkForUpdation.
		/// </summary>
		[SymDataField("PropertyID", "PropertyID", "Property ID", false, 4, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string PropertyID { get { return _propertyID; } set { _propertyID = value; SetDirtyFlag("PropertyID"); } }

		[SymDataField("FinalValueWithoutOverrides", "FinalValueWithoutOverrides", "SID_FINALOVERRIDES", true, 5, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string FinalValueWithoutOverrides
		{
			get { return _finalValueWithoutOverrides; }
			set { if (_finalValueWithoutOverrides != null) if (_finalValueWithoutOverrides != "") MarkForUpdation("FinalValueWithoutOverrides", "FinalValueWithoutOverrides", System.DateTime.Now.Ticks, _finalValueWithoutOverrides); _finalValueWithoutOverrides = value; SetDirtyFlag("FinalValueWithoutOverrides"); }
		}

		[SymDataField("InterfaceValue", "InterfaceValue", "SID_INTERFACEVALUE", true, 7, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string InterfaceValue
		{
			get { return _interfaceValue; }
			set { if (_interfaceValue != null) if (_interfaceValue != "") MarkForUpdation("InterfaceValue", "InterfaceValue", System.DateTime.Now.Ticks, _interfaceValue); _interfaceValue = value; SetDirtyFlag("InterfaceValue"); }
		}

		[SymDataField("ServerID", "ServerID", "SID_SERVERID", true, 8, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string ServerID { get { return _serverID; } set { if (_serverID != null) if (_serverID != "") MarkForUpdation("ServerID", "ServerID", System.DateTime.Now.Ticks, _serverID); _serverID = value; SetDirtyFlag("ServerID"); } }

		[SymDataField("HistDesc", "HistDesc", "SID_HISTDESC", true, 9, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string HistDesc
		{
			get { return _histDesc; }
			set { if (_histDesc != null) if (_histDesc != "") MarkForUpdation("HistDesc", "HistDesc", System.DateTime.Now.Ticks, _histDesc); _histDesc = value; SetDirtyFlag("HistDesc"); }
		}

		[SymDataField("HistUnits", "HistUnits", "SID_HISTUNIT", true, 10, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string HistUnits
		{
			get { return _histUnits; }
			set { if (_histUnits != null) if (_histUnits != "") MarkForUpdation("HistUnits", "HistUnits", System.DateTime.Now.Ticks, _histUnits); _histUnits = value; SetDirtyFlag("HistUnits"); }
		}

		[SymDataField("MeasType", "MeasType", "SID_MEASTYPE", true, 11, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string MeasType { get { return _measType; } set { if (_measType != null)if (_measType != "") MarkForUpdation("MeasType", "MeasType", System.DateTime.Now.Ticks, _measType); _measType = value; SetDirtyFlag("MeasType"); } }

		[SymDataField("FilterSelection", "FilterSelection", "SID_FILTERSELECTION", true, 12, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string FilterSelection
		{
			get { return _filterSelection; }
			set { if (_filterSelection != null) if (_filterSelection != "") MarkForUpdation("FilterSelection", "FilterSelection", System.DateTime.Now.Ticks, _filterSelection); _filterSelection = value; SetDirtyFlag("FilterSelection"); }
		}

		[SymDataField("ValidRangeLowerLimit", "ValidRangeLowerLimit", "SID_VALIDRANGELOWERLIMIT", true, 13, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string ValidRangeLowerLimit
		{
			get { return _validRangeLowerLimit; }
			set { if (_validRangeLowerLimit != null) if (_validRangeLowerLimit != "") MarkForUpdation("ValidRangeLowerLimit", "ValidRangeLowerLimit", System.DateTime.Now.Ticks, _validRangeLowerLimit); _validRangeLowerLimit = value; SetDirtyFlag("ValidRangeLowerLimit"); }
		}

		[SymDataField("ValidRangeUpperLimit", "ValidRangeUpperLimit", "SID_VALIDRANGEUPPERLIMI", true, 14, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string ValidRangeUpperLimit
		{
			get { return _validRangeUpperLimit; }
			set { if (_validRangeUpperLimit != null) if (_validRangeUpperLimit != "") MarkForUpdation("ValidRangeUpperLimit", "ValidRangeUpperLimit", System.DateTime.Now.Ticks, _validRangeUpperLimit); _validRangeUpperLimit = value; SetDirtyFlag("ValidRangeUpperLimit"); }
		}

		[SymDataField("OnOffThresholdLowerLimit", "OnOffThresholdLowerLimit", "SID_ONOFFTHRESHOLDLOWERLIMIT", true, 15, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string OnOffThresholdLowerLimit
		{
			get { return _onOffThresholdLowerLimit; }
			set { if (_onOffThresholdLowerLimit != null) if (_onOffThresholdLowerLimit != "") MarkForUpdation("OnOffThresholdLowerLimit", "OnOffThresholdLowerLimit", System.DateTime.Now.Ticks, _onOffThresholdLowerLimit); _onOffThresholdLowerLimit = value; SetDirtyFlag("OnOffThresholdLowerLimit"); }
		}

		[SymDataField("OnOffThresholdUpperLimit", "OnOffThresholdUpperLimit", "SID_ONOFFTHRESHOLDUPPERLIMIT", false, 16, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string OnOffThresholdUpperLimit { get { return _onOffThresholdUpperLimit; } set { if (_onOffThresholdUpperLimit != null) if (_onOffThresholdUpperLimit != "") MarkForUpdation("OnOffThresholdUpperLimit", "OnOffThresholdUpperLimit", System.DateTime.Now.Ticks, _onOffThresholdUpperLimit); _onOffThresholdUpperLimit = value; SetDirtyFlag("OnOffThresholdUpperLimit"); } }

		[SymDataField("OffConditionSubstituteValue", "OffConditionSubstituteValue", "SID_OFFCONDITIONSUBSTITUTEVALUE", true, 17, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string OffConditionSubstituteValue
		{
			get { return _offConditionSubstituteValue; }
			set { if (_offConditionSubstituteValue != null) if (_offConditionSubstituteValue != "") MarkForUpdation("OffConditionSubstituteValue", "OffConditionSubstituteValue", System.DateTime.Now.Ticks, _offConditionSubstituteValue); _offConditionSubstituteValue = value; SetDirtyFlag("OffConditionSubstituteValue"); }
		}

		[SymDataField("StartOfPeriodValue", "StartOfPeriodValue", "SID_STARTOFPERIODVALUE", true, 18, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string StartOfPeriodValue
		{
			get { return _startOfPeriodValue; }
			set
			{
				// StartOfPeriodValue follows the common pattern and then raises
				// StartOfPeriodValueChanged.
				if (_startOfPeriodValue != null)
				{
					if (_startOfPeriodValue != "")
					{
						MarkForUpdation("StartOfPeriodValue", "StartOfPeriodValue", System.DateTime.Now.Ticks, _startOfPeriodValue);
					}
				}

				// The event fires after the field and dirty flag are updated, so a handler reading
				// StartOfPeriodValue sees the new value. It fires on every set, including
				// unchanged values and each CopyRecord load of a non-null column, and passes the
				// property name as the second argument.
				_startOfPeriodValue = value; SetDirtyFlag("StartOfPeriodValue"); if (StartOfPeriodValueChanged != null) StartOfPeriodValueChanged(this, "StartOfPeriodValue");
			}
			
		}

		

		/// <summary>
		/// Raised only by the StartOfPeriodValue setter, with this object and the literal property
		/// name. Handlers run synchronously inside the setter, so an exception from a handler
		/// propagates out of the assignment and, during CopyRecord, stops the remaining columns
		/// from loading.
		/// </summary>
		public event PropertyChanged StartOfPeriodValueChanged;

		[SymDataField("EndOfPeriodValue", "EndOfPeriodValue", "SID_ENDOFPERIODVALUE", true, 19, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string EndOfPeriodValue { get { return _endOfPeriodValue; } set { if (_endOfPeriodValue != null) if (_endOfPeriodValue != "") MarkForUpdation("EndOfPeriodValue", "EndOfPeriodValue", System.DateTime.Now.Ticks, _endOfPeriodValue); _endOfPeriodValue = value; SetDirtyFlag("EndOfPeriodValue"); } }

		[SymDataField("SpotValue", "SpotValue", "SID_SPOTVALUE", true, 20, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string SpotValue 
		{ 
			get { return _spotValue; }
			set
			{
				if (_spotValue != null)
				{
					if (_spotValue != "")
					{
						MarkForUpdation("SpotValue", "SpotValue", System.DateTime.Now.Ticks, _spotValue);
					}
				}

				// Mirrors StartOfPeriodValue: the field and dirty flag are updated first, and
				// SpotValueChanged is raised on every set, whether or not the value changed.
				_spotValue = value; SetDirtyFlag("SpotValue"); if (SpotValueChanged != null) SpotValueChanged(this, "SpotValue");
			}
		}

		

		/// <summary>
		/// Raised only by the SpotValue setter; no other property shares this event.
		/// </summary>
		public event PropertyChanged SpotValueChanged;

		[SymDataField("AverageValueForPeriodEntered", "AverageValueForPeriodEntered", "SID_AVERAGEVALEFORPERIODENTERD", true, 21, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string AverageValueForPeriodEntered { 
			get { return _averageValueForPeriodEntered; } 
			set
			{
				// Unlike every other setter, this one does nothing when the new value equals the
				// current one by ordinal string comparison, so assigning the same text again makes
				// neither a MarkForUpdation nor a SetDirtyFlag call. Example: "5" then "5" does
				// nothing, while "5" then "6" passes "5" along and flags the column. Null and ""
				// count as different, so "" over null is stored and flagged.
				if (value != _averageValueForPeriodEntered)
				{
					if (_averageValueForPeriodEntered != null)
					{
						if (_averageValueForPeriodEntered != "")
						{
							MarkForUpdation("AverageValueForPeriodEntered", "AverageValueForPeriodEntered", System.DateTime.Now.Ticks, _averageValueForPeriodEntered);
						}
					}


					_averageValueForPeriodEntered = value; SetDirtyFlag("AverageValueForPeriodEntered");
					
				}
			}
		}

		

		[SymDataField("LastValidAverageValue", "LastValidAverageValue", "SID_LASTVALIDAVERAGEVALUE", true, 22, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string LastValidAverageValue { get { return _lastValidAverageValue; } set { if (_lastValidAverageValue != null) if (_lastValidAverageValue != "") MarkForUpdation("LastValidAverageValue", "LastValidAverageValue", System.DateTime.Now.Ticks, _lastValidAverageValue); _lastValidAverageValue = value; SetDirtyFlag("LastValidAverageValue"); } }

		[SymDataField("HistoryValue", "HistoryValue", "SID_HISTORYVALUE", true, 23, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string HistoryValue { get { return _historyValue; } set { if (_historyValue != null) if (_historyValue != "") MarkForUpdation("HistoryValue", "HistoryValue", System.DateTime.Now.Ticks, _historyValue); _historyValue = value; SetDirtyFlag("HistoryValue"); } }

		[SymDataField("DataQuality", "DataQuality", "SID_DATAQUALITY", true, 24, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string DataQuality { get { return _dataQuality; } set { if (_dataQuality != null) if (_dataQuality != "") MarkForUpdation("DataQuality", "DataQuality", System.DateTime.Now.Ticks, _dataQuality); _dataQuality = value; SetDirtyFlag("DataQuality"); } }

		[SymDataField("ActiveFilterReturnValue", "ActiveFilterReturnValue", "SID_ACTIVERETURNFILTERVALUE", true, 25, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string ActiveFilterReturnValue
		{
			get { return _activeFilterReturnValue; }
			set { if (_activeFilterReturnValue != null) if (_activeFilterReturnValue != "") MarkForUpdation("ActiveFilterReturnValue", "ActiveFilterReturnValue", System.DateTime.Now.Ticks, _activeFilterReturnValue); _activeFilterReturnValue = value; SetDirtyFlag("ActiveFilterReturnValue"); }
		}

		[SymDataField("MeterOnOffStatusFlag", "MeterOnOffStatusFlag", "SID_METERONOFFSTATUSFLAG", true, 26, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string MeterOnOffStatusFlag
		{
			get { return _meterOnOffStatusFlag; }
			set { if (_meterOnOffStatusFlag != null) if (_meterOnOffStatusFlag != "") MarkForUpdation("MeterOnOffStatusFlag", "MeterOnOffStatusFlag", System.DateTime.Now.Ticks, _meterOnOffStatusFlag); _meterOnOffStatusFlag = value; SetDirtyFlag("MeterOnOffStatusFlag"); }
		}

		[SymDataField("ComplexEquipOnOff", "ComplexEquipOnOff", "SID_COMPLEXEQUIPONOFF", true, 27, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string ComplexEquipOnOff { get { return _complexEquipOnOff; } set { if (_complexEquipOnOff != null) if (_complexEquipOnOff != "") MarkForUpdation("ComplexEquipOnOff", "ComplexEquipOnOff", System.DateTime.Now.Ticks, _complexEquipOnOff); _complexEquipOnOff = value; SetDirtyFlag("ComplexEquipOnOff"); } }

		[SymDataField("CalibrationFactor", "CalibrationFactor", "SID_CALIBRATIONFACTOR", true, 28, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string CalibrationFactor { get { return _calibrationFactor; } set { if (_calibrationFactor != null) if (_calibrationFactor != "") MarkForUpdation("CalibrationFactor", "CalibrationFactor", System.DateTime.Now.Ticks, _calibrationFactor); _calibrationFactor = value; SetDirtyFlag("CalibrationFactor"); } }

		[SymDataField("PreFilterUserOverride", "PreFilterUserOverride", "SID_PREFILTERUSEROVERRIDE", true, 29, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string PreFilterUserOverride { get { return _preFilterUserOverride; } set { if (_preFilterUserOverride != null) if (_preFilterUserOverride != "") MarkForUpdation("PreFilterUserOverride", "PreFilterUserOverride", System.DateTime.Now.Ticks, _preFilterUserOverride); _preFilterUserOverride = value; SetDirtyFlag("PreFilterUserOverride"); } }

		[SymDataField("InterfaceUnits", "InterfaceUnits", "SID_INTERFACEUNITS", true, 30, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string InterfaceUnits { get { return _interfaceUnits; } set { if (_interfaceUnits != null) if (_interfaceUnits != "") MarkForUpdation("InterfaceUnits", "InterfaceUnits", System.DateTime.Now.Ticks, _interfaceUnits); _interfaceUnits = value; SetDirtyFlag("InterfaceUnits"); } }

		[SymDataField("PostFilterUserOverride", "PostFilterUserOverride", "SID_POSTFILTEROVERRIDEVALUE", true, 31, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string PostFilterUserOverride { get { return _postFilterUserOverride; } set { if (_postFilterUserOverride != null) if (_postFilterUserOverride != "") MarkForUpdation("PostFilterUserOverride", "PostFilterUserOverride", System.DateTime.Now.Ticks, _postFilterUserOverride); _postFilterUserOverride = value; SetDirtyFlag("PostFilterUserOverride"); } }

		[SymDataField("Comments", "Comments", "SID_COMMENTS", true, 32, DisplayTypes.Default, DisplayEditTypes.Default, 0.20)]
		public string Comments { get { return _comments; } set { if (_comments != null) if (_comments != "") MarkForUpdation("Comments", "Comments", System.DateTime.Now.Ticks, _comments); _comments = value; SetDirtyFlag("Comments"); } }

		/// <summary>
		/// The column is UID while the property is UserID, which is why CopyRecord reads
		/// drec["UID"]. The setter calls neither SetDirtyFlag nor MarkForUpdation, and SetData has
		/// no UID case, so this class never writes UserID into parameters.
		/// </summary>
		[SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Default, DisplayEditTypes.ReadOnly)]
		[SymUserField("UID")]
		public string UserID { get { return _userID; } set { _userID = value; } }

		/// <summary>
		/// TimeID is filled from the TID column on load, but SetData ignores it and sends the
		/// current local time for a TID parameter instead.
		/// </summary>
		[SymTimeField("TID")]
		[SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Default, DisplayEditTypes.ReadOnly)]
		public string TimeID { get { return _timeID; } set { _timeID = value; } }

		#endregion
		/// <summary>
		/// Copies each column through its property setter and skips any column whose value is
		/// DBNull, so that property keeps whatever it held before. Each non-null value is cast
		/// directly to string, so a column the provider returns as another type throws
		/// InvalidCastException. Every column named here is read by name, so the query feeding this
		/// record has to return all of them.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
			// Loaded first and replaces the GUID the constructor generated; if the column is
			// DBNull, the generated GUID stays.
			if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
			if (drec["HistTagUID"] != System.DBNull.Value) HistTagUID = (string)drec["HistTagUID"];
			if (drec["HistTag"] != System.DBNull.Value) HistTag = (string)drec["HistTag"];
			if (drec["GeneralDesc"] != System.DBNull.Value) GeneralDesc = (string)drec["GeneralDesc"];
			if (drec["EquipTag"] != System.DBNull.Value) EquipTag = (string)drec["EquipTag"];
			if (drec["PropertyID"] != System.DBNull.Value) PropertyID = (string)drec["PropertyID"];
			if (drec["FinalValueWithoutOverrides"] != System.DBNull.Value) FinalValueWithoutOverrides = (string)drec["FinalValueWithoutOverrides"];
			if (drec["InterfaceValue"] != System.DBNull.Value) InterfaceValue = (string)drec["InterfaceValue"];
			if (drec["ServerID"] != System.DBNull.Value) ServerID = (string)drec["ServerID"];
			if (drec["HistDesc"] != System.DBNull.Value) HistDesc = (string)drec["HistDesc"];
			if (drec["HistUnits"] != System.DBNull.Value) HistUnits = (string)drec["HistUnits"];
			if (drec["MeasType"] != System.DBNull.Value) MeasType = (string)drec["MeasType"];
			if (drec["FilterSelection"] != System.DBNull.Value) FilterSelection = (string)drec["FilterSelection"];
			if (drec["ValidRangeLowerLimit"] != System.DBNull.Value) ValidRangeLowerLimit = (string)drec["ValidRangeLowerLimit"];
			if (drec["ValidRangeUpperLimit"] != System.DBNull.Value) ValidRangeUpperLimit = (string)drec["ValidRangeUpperLimit"];
			if (drec["OnOffThresholdLowerLimit"] != System.DBNull.Value) OnOffThresholdLowerLimit = (string)drec["OnOffThresholdLowerLimit"];
			if (drec["OnOffThresholdUpperLimit"] != System.DBNull.Value) OnOffThresholdUpperLimit = (string)drec["OnOffThresholdUpperLimit"];
			if (drec["OffConditionSubstituteValue"] != System.DBNull.Value) OffConditionSubstituteValue = (string)drec["OffConditionSubstituteValue"];
			// This assignment and the SpotValue one below raise change events partway through
			// loading. Handlers that read other properties then still see the old values of every
			// column copied after this point, including PlantEffectiveTime, UID and TID.
			if (drec["StartOfPeriodValue"] != System.DBNull.Value) StartOfPeriodValue = (string)drec["StartOfPeriodValue"];
			if (drec["EndOfPeriodValue"] != System.DBNull.Value) EndOfPeriodValue = (string)drec["EndOfPeriodValue"];
			if (drec["SpotValue"] != System.DBNull.Value) SpotValue = (string)drec["SpotValue"];
			// Goes through the equality check in its setter, so reloading the same text makes no
			// SetDirtyFlag call for this column, unlike the columns around it.
			if (drec["AverageValueForPeriodEntered"] != System.DBNull.Value) AverageValueForPeriodEntered = (string)drec["AverageValueForPeriodEntered"];
			if (drec["LastValidAverageValue"] != System.DBNull.Value) LastValidAverageValue = (string)drec["LastValidAverageValue"];
			if (drec["HistoryValue"] != System.DBNull.Value) HistoryValue = (string)drec["HistoryValue"];
			if (drec["DataQuality"] != System.DBNull.Value) DataQuality = (string)drec["DataQuality"];
			if (drec["ActiveFilterReturnValue"] != System.DBNull.Value) ActiveFilterReturnValue = (string)drec["ActiveFilterReturnValue"];
			if (drec["MeterOnOffStatusFlag"] != System.DBNull.Value) MeterOnOffStatusFlag = (string)drec["MeterOnOffStatusFlag"];
			if (drec["ComplexEquipOnOff"] != System.DBNull.Value) ComplexEquipOnOff = (string)drec["ComplexEquipOnOff"];
			if (drec["CalibrationFactor"] != System.DBNull.Value) CalibrationFactor = (string)drec["CalibrationFactor"];
			if (drec["PreFilterUserOverride"] != System.DBNull.Value) PreFilterUserOverride = (string)drec["PreFilterUserOverride"];
			if (drec["InterfaceUnits"] != System.DBNull.Value) InterfaceUnits = (string)drec["InterfaceUnits"];
			if (drec["PostFilterUserOverride"] != System.DBNull.Value) PostFilterUserOverride = (string)drec["PostFilterUserOverride"];
			if (drec["Comments"] != System.DBNull.Value) Comments = (string)drec["Comments"];
			if (drec["PlantEffectiveTime"] != System.DBNull.Value) PlantEffectiveTime = (string)drec["PlantEffectiveTime"];
			// UID and TID go through plain setters, so loading them neither flags them dirty nor
			// calls MarkForUpdation.
			if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
			if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];
		}

		/// <summary>
		/// Fills each parameter of a prepared command by matching its name, with every @ removed,
		/// against the column names. Matching is case-sensitive, and parameters with unrecognised
		/// names keep the value they already had. Afterwards any null value becomes DBNull.Value,
		/// whether it came from an unset property or from an unrecognised parameter, because
		/// ADO.NET needs DBNull to send SQL NULL.
		/// </summary>
		public override void SetData(System.Data.IDataParameterCollection IParams)
		{
			foreach (IDataParameter dparam in IParams)
			{
				// Replace removes every @, not only a leading one, so parameters named "@HistTag"
				// and "HistTag" both match the HistTag case.
				switch (dparam.ParameterName.Replace("@", ""))
				{
					case "ID": dparam.Value = ID; break;
					case "HistTagUID": dparam.Value = HistTagUID; break;
					case "HistTag": dparam.Value = HistTag; break;
					case "GeneralDesc": dparam.Value = GeneralDesc; break;
					case "EquipTag": dparam.Value = EquipTag; break;
					case "PropertyID": dparam.Value = PropertyID; break;
					case "FinalValueWithoutOverrides": dparam.Value = FinalValueWithoutOverrides; break;
					case "InterfaceValue": dparam.Value = InterfaceValue; break;
					// Case order differs from CopyRecord, but that does not matter because each
					// parameter is matched by name.
					case "InterfaceUnits": dparam.Value = InterfaceUnits; break;
					case "ServerID": dparam.Value = ServerID; break;
					case "HistDesc": dparam.Value = HistDesc; break;
					case "HistUnits": dparam.Value = HistUnits; break;
					case "MeasType": dparam.Value = MeasType; break;
					case "FilterSelection": dparam.Value = FilterSelection; break;
					case "ValidRangeLowerLimit": dparam.Value = ValidRangeLowerLimit; break;
					case "ValidRangeUpperLimit": dparam.Value = ValidRangeUpperLimit; break;
					case "OnOffThresholdLowerLimit": dparam.Value = OnOffThresholdLowerLimit; break;
					case "OnOffThresholdUpperLimit": dparam.Value = OnOffThresholdUpperLimit; break;
					case "OffConditionSubstituteValue": dparam.Value = OffConditionSubstituteValue; break;
					case "StartOfPeriodValue": dparam.Value = StartOfPeriodValue; break;
					case "EndOfPeriodValue": dparam.Value = EndOfPeriodValue; break;
					case "SpotValue": dparam.Value = SpotValue; break;
					case "AverageValueForPeriodEntered": dparam.Value = AverageValueForPeriodEntered; break;
					case "LastValidAverageValue": dparam.Value = LastValidAverageValue; break;
					case "HistoryValue": dparam.Value = HistoryValue; break;
					case "DataQuality": dparam.Value = DataQuality; break;
					case "ActiveFilterReturnValue": dparam.Value = ActiveFilterReturnValue; break;
					case "MeterOnOffStatusFlag": dparam.Value = MeterOnOffStatusFlag; break;
					case "ComplexEquipOnOff": dparam.Value = ComplexEquipOnOff; break;
					case "CalibrationFactor": dparam.Value = CalibrationFactor; break;
					case "PreFilterUserOverride": dparam.Value = PreFilterUserOverride; break;
					case "PostFilterUserOverride": dparam.Value = PostFilterUserOverride; break;
					case "Comments": dparam.Value = Comments; break;
					case "PlantEffectiveTime": dparam.Value = PlantEffectiveTime; break;
					// TID ignores TimeID and is stamped with the local clock as text: two-digit
					// month, day, four-digit year and 24-hour time. Every save therefore writes
					// the time of the SetData call, and the value is passed as a string rather
					// than a DateTime.
					case "TID": System.DateTime now = System.DateTime.Now; string timestr = now.ToString("MM-dd-yyyy HH:mm:ss"); dparam.Value = timestr; break;
				}
				// Runs for every parameter, matched or not. Empty strings stay empty strings and
				// are not turned into DBNull.
				if (dparam.Value == null) dparam.Value = System.DBNull.Value;
			}
		}
	}
}
