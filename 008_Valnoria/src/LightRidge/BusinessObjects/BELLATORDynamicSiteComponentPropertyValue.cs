/*
 * Holds one stored value of a site component property for a mode, derivation and direction,
 * together with display state such as colours, error code and data-confidence level, and a
 * collection that keeps such records. Setters of persisted fields compare the new value with the
 * old one to decide whether to call SetDirtyFlag, and several first pass the previous non-empty
 * value to MarkForUpdation with the current tick count. CopyRecord loads the object through these
 * same setters, and SetData fills command parameters from it. Writing PropertyValue also
 * overwrites ActualPropertyValue and raises change events. The collection keeps a dictionary of
 * added items alongside its list for lookups.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;

using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Runtime.CompilerServices;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Persisted value record that also acts as an IPropertyValue, so callers can read the value,
	/// override state, colours and error code through one interface; several IPropertyValue methods
	/// resolve the owning property through BELLATORModel.SiteComponentPropertiesObj.
	/// </summary>
	[SymDataTable("DynamicSiteComponentPropertyValue")]
	public class BELLATORDynamicSiteComponentPropertyValue: BaseObject, IPropertyValue
	{
		#region Variables

		private string _id;
		private string _siteComponentPropertyID;
		private string _propertyValue;
		private string _actualPropertyValue;
		private string _modeID;
		private DateTime _effectivePlantTime;
        /// <summary>
        /// Starts as an empty string rather than null, so FormulaID returns "" until a formula is
        /// assigned, and the first assignment skips MarkForUpdation because there is no previous
        /// value.
        /// </summary>
        private string _formulaID = "";
        private BELLATORFormula _formulaObj = null;
		private bool _isDefault;
		private string _derivation;
		private string _direction;
		private string _histTagID;
		private string _bellatorDataType;
		private string _overridedValue;
		private string _actualOverridedValue;
		private bool _isOverrided;
		private bool _isEditable;
		private string _dataConfidenceLevelID;

		private Color _backColor;
		private Color _foreColor;
		private Color _borderColor;
		private Color _grphxBGColor;

		private int _borderThickness;

		/// <summary>
		/// Only reported through ErrCodeChanged when it actually changes; see ErrCode.
		/// </summary>
		private ErrorCode _errCode;

        private string _trustedState;
        private bool _underLine;
        private string _modelUom;
        private string _dynamicCaseID;
        private string _userID = "";
        private string _timeID = "";

        #endregion

        #region Events

        /// <summary>
        /// PropertyChanged handlers receive the sender and the name of the property that changed,
        /// for example "PropertyValue".
        /// </summary>
        public event PropertyChanged PropertyValueChanged;
        public event PropertyChanged ActualPropertyValueChanged;
        public event PropertyChanged ErrCodeChanged;
        public event System.EventHandler DataConfidenceValueChanged;
        public event System.EventHandler ForeColorChanged;
        /// <summary>
        /// Raised by both BackColor and GraphicsBackGroundColor, so a handler cannot tell from the
        /// event alone which colour changed.
        /// </summary>
        public event System.EventHandler BackColorChanged;

        #endregion

        #region Constructor

        public BELLATORDynamicSiteComponentPropertyValue()
		{
            // A fresh GUID is assigned, and because the ID setter always calls SetDirtyFlag, a new
            // object starts with ID marked dirty; CopyRecord replaces this ID when a stored record
            // is loaded.
            ID = Guid.NewGuid().ToString();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Keeps FormulaID in step with the attached formula object whenever that formula raises
		/// FormulaChanged.
		/// </summary>
		private void FormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            // The sender is expected to be the subscribed BELLATORFormula; its ID goes through the
            // FormulaID setter, which only marks Formula dirty if the ID differs.
            BELLATORFormula formulaObj = sender as BELLATORFormula;
            FormulaID = formulaObj.ID;
		}
        #endregion

		#region Properties



		#region Schema Properties

		[SymKeyField("ID"), SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
		public string ID
		{
			get { return _id; }
			set { _id = value; SetDirtyFlag("ID"); }
		}

		[SymDataField("SiteComponentPropertyID", "SiteComponentPropertyID", "SiteComponentPropertyID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly), SymForeignKeyField("SiteComponentPropertyID", typeof(BELLATORDynamicSiteComponentProperties), "Name", "ID")]
		public string SiteComponentPropertyID
		{
			get { return _siteComponentPropertyID; }
			set
			{
				bool isDirty = false;
				if (_siteComponentPropertyID != value)
				{
					isDirty = true;
				}

				_siteComponentPropertyID = value;
				if (isDirty) SetDirtyFlag("SiteComponentPropertyID");
			}
		}

		[SymDataField("PropertyValue", "PropertyValue", "SID_PROPERTYVALUE", true, 1, DisplayTypes.Text, DisplayEditTypes.EditText)]
		public string PropertyValue
		{
			// Synchronized on an instance accessor locks on this object, so reads and writes of
			// PropertyValue from different threads are serialized against each other.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return _propertyValue; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                try
                {
                    bool isPropertyValueDirty = false;
                    // The dirty test compares against ActualPropertyValue, not the previous
                    // PropertyValue. For example, if ActualPropertyValue is already "5", assigning
                    // "5" does not mark PropertyValue dirty, even if the old PropertyValue was
                    // different.
                    if (ActualPropertyValue != value)
                    {
                        isPropertyValueDirty = true;
                    }
                    // The old value is recorded for update tracking only when it was non-empty, so
                    // the first assignment on a fresh object is not recorded.
                    if (_propertyValue != null && _propertyValue != "")
                    {
                        base.MarkForUpdation("PropertyValue", "PropertyValue", DateTime.Now.Ticks, _propertyValue);
                    }
                    _propertyValue = value;
                    // This is used for FP Valuedata change directly when edited in FlowSheets
                    ActualPropertyValue = value;
                    // ActualPropertyValueChanged has already fired from the line above, so
                    // handlers of PropertyValueChanged see both fields already holding the new
                    // value.
                    if (PropertyValueChanged != null)
                        PropertyValueChanged(this, "PropertyValue");
                    // Any exception from update tracking, event handlers or SetDirtyFlag is caught
                    // and discarded below. The steps after the failing one then do not run, and
                    // the caller sees no error.
                    if (isPropertyValueDirty) SetDirtyFlag("PropertyValue");
                }
                catch { }
			}
		}

        /// <summary>
        /// Use only when updating the value from Screens.
        /// This will set the override value also.
        /// </summary>
        public string ProxyPropertyValue
        {
            // This property is write-only. If the derivation maps to no mode ID (null or empty),
            // the assignment is ignored entirely.
            set
            {
                string modeID = BELLATORModel.ModeCodes.GetModeIDFromDerivation(Derivation);
                if (modeID != null && modeID != "")
                {
                    // Fetches the value object for the same property and mode from the model's
                    // site component properties, and uses its override flag to decide how to store
                    // the new value.
                    BELLATORSiteComponentPropertyValue propValObject = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID
                        (SiteComponentPropertyID).GetValueObjectForPropertyMode(modeID);
                    // When that value is overridden, both fields are written directly and
                    // PropertyValueChanged is raised. This skips MarkForUpdation and the
                    // PropertyValue dirty flag, although the ActualPropertyValue setter still
                    // raises its event and can mark its own field dirty.
                    if (propValObject.IsOverrided)
                    {
                        _propertyValue = value;
                        ActualPropertyValue = value;
                        if (PropertyValueChanged != null)
                            PropertyValueChanged(this, "PropertyValue");
                    }
                    else
                        PropertyValue = value;
                }
            }
        }

        [SymDataField("ActualPropertyValue","ActualPropertyValue","ActualPropertyValue",false,2,DisplayTypes.Text,DisplayEditTypes.EditText,.5)]
		public string ActualPropertyValue
		{
			get { return _actualPropertyValue; }
			// ActualPropertyValueChanged fires on every assignment, even when the value is
			// unchanged, while the dirty flag is set only on a real change.
			set
			{
				bool isDirty = false;
				if (_actualPropertyValue != value)
				{
					isDirty = true;
				}

				_actualPropertyValue = value;
				if (ActualPropertyValueChanged != null)
					ActualPropertyValueChanged(this, "ActualPropertyValue");
				if (isDirty) SetDirtyFlag("ActualPropertyValue");
			}
		}

		[SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID"), SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true), SymViewField("ModelUOM", "ModelUOM", "SID_MODELUOM", true, 2, DisplayTypes.Select, DisplayEditTypes.ReadOnly, 0.4, typeof(LRRUOMs))]
        public string ModelUOM
        {
            get
            {
                return _modelUom;
            }
            set
            {
                // Only update tracking happens here; no dirty flag is set. ModelUOM is also
                // neither read in CopyRecord nor written in SetData.
                if (_modelUom != null && _modelUom != "")
                {
                    base.MarkForUpdation("ModelUOM", "ModelUOM", DateTime.Now.Ticks, _modelUom);
                }
                _modelUom = value;
            }
        }

		[SymForeignKeyField("DerivationType", typeof(BELLATORPropertyDerivationTypes), "DerivationType", "ID"), SymDataField("DerivationType", "Derivation", "SID_INPUTSOURCE", true, 3, DisplayTypes.Select, DisplayEditTypes.EditText, .4)]
		public string Derivation
		{
			get { return _derivation; }
			// Dirty and update-tracking calls use the column name "DerivationType", matching the
			// names used in CopyRecord and SetData, rather than the property name.
			set
			{
				bool isDirty = false;
				if (_derivation != value)
				{
					isDirty = true;
				}

                if (_derivation != null && _derivation != "")
                {
                    base.MarkForUpdation("DerivationType", "Derivation", DateTime.Now.Ticks, _derivation);
                }
                _derivation = value;
				if (isDirty) SetDirtyFlag("DerivationType");
			}
		}

		[SymForeignKeyField("ModeID", typeof(BELLATORDefinedModes), "ModeName", "ModeId"), SymDataField("ModeID", "ModeID", "SID_MODE", true, 0, DisplayTypes.Select, DisplayEditTypes.ReadOnly)]
		public string ModeID
		{
			get { return _modeID; }
			set
			{
				bool isDirty = false;
				if (_modeID != value)
				{
					isDirty = true;
				}

                if (_modeID != null && _modeID != "")
                {
                    base.MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                }
                _modeID = value;
				if (isDirty) SetDirtyFlag("ModeID");
			}
		}

		[SymDataField("EffectivePlantTime", "EffectivePlantTime", "SID_EFFECTIVEPLANTTIME", true, 5, DisplayTypes.DateTime, DisplayEditTypes.EditText, .2)]
		public DateTime EffectivePlantTime
		{
			get { return _effectivePlantTime; }
			// Unlike the other setters, this one calls MarkForUpdation every time. That includes
			// the first assignment, when the field still holds default(DateTime), and assignments
			// that do not change the value.
			set
			{
				bool isDirty = false;
				if (_effectivePlantTime != value)
				{
					isDirty = true;
				}

                base.MarkForUpdation("EffectivePlantTime", "EffectivePlantTime", DateTime.Now.Ticks, _effectivePlantTime.ToString());
                _effectivePlantTime = value;
				if (isDirty) SetDirtyFlag("EffectivePlantTime");
			}
		}

		[SymComplexField("Formula", typeof(BELLATORFormula), "ID", "FormulaID", "FormulaObj"), SymDataField("Formula", "Formula", "Formula", false, 6, DisplayTypes.Text, DisplayEditTypes.EditText, .8, typeof(BELLATORFormula))]
		public string FormulaID
		{
			get { return _formulaID; }
			// A null assignment is ignored, so FormulaID never becomes null and keeps its previous
			// value.
			set
			{
				if (value != null)
				{
					bool isDirty = false;
					if (_formulaID != value)
					{
						isDirty = true;
					}

                    if (_formulaID != null && _formulaID != "")
                    {
                        base.MarkForUpdation("Formula", "Formula", DateTime.Now.Ticks, _formulaID);
                    }
                    _formulaID = value;
					if (isDirty) SetDirtyFlag("Formula");
				}
			}
		}

		[SymForeignKeyField("DirectionType", typeof(BELLATORPropertyDirections), "Direction", "ID"), SymDataField("DirectionType", "Direction", "SID_I/O", true, 4, DisplayTypes.Select, DisplayEditTypes.EditText, .4)]
		public string Direction
		{
			get { return _direction; }
			set
			{
				bool isDirty = false;
				if (_direction != value)
				{
					isDirty = true;
				}
                if (_direction != null && _direction != "")
                {
                    base.MarkForUpdation("DirectionType", "Direction", DateTime.Now.Ticks, _direction);
                }
                _direction = value;
				if (isDirty) SetDirtyFlag("DirectionType");
			}
		}

        [SymDataField("DynamicCaseID", "DynamicCaseID", "Dynamic Case ID", false, 6, DisplayTypes.Text, DisplayEditTypes.EditText, .2)]
        public string DynamicCaseID
        {
            get { return _dynamicCaseID; }
            // The dirty flag is set on every assignment, including ones that do not change the
            // value.
            set
            {
                _dynamicCaseID = value;
                SetDirtyFlag("DynamicCaseID");
            }
        }
        
		[SymViewField("FormulaObj", "FormulaObj", "SID_FORMULA", false, 6, DisplayTypes.BusinessObject, DisplayEditTypes.EditText, .8, typeof(BELLATORFormula))]
		public BELLATORFormula FormulaObj
		{
			get { return _formulaObj; }
			// A null assignment is ignored. Otherwise the formula's ID is copied into FormulaID,
			// which may mark Formula dirty, and the change handler is attached.
			set
			{
				if (value != null)
				{
					bool isDirty = false;
					if (_formulaObj != value)
					{
						isDirty = true;
					}

					_formulaObj = value;
					FormulaID = _formulaObj.ID;
					// Removing the handler before adding it keeps exactly one subscription on this
					// formula when the same object is assigned more than once.
					_formulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
					_formulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);

					if (isDirty) SetDirtyFlag("FormulaObj");
				}
			}
		}

		#endregion

		[SymDataField("IsDefault", "IsDefault", "IsDefault", false, 0, DisplayTypes.Select, DisplayEditTypes.ReadOnly)]
		public bool IsDefault
		{
			get { return _isDefault; }
			set
			{
				bool isDirty = false;
				if (_isDefault != value)
				{
					isDirty = true;
				}

				_isDefault = value;
				if (isDirty) SetDirtyFlag("IsDefault");
			}
		}

		[SymDataField("BELLATORDataType", "BELLATORDataType", "BELLATORDataType", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
		public string BELLATORDataType
		{
			get { return _bellatorDataType; }
			set
			{
				bool isDirty = false;
				if (_bellatorDataType != value)
				{
					isDirty = true;
				}

				_bellatorDataType = value;
				if (isDirty) SetDirtyFlag("BELLATORDataType");
			}
		}

		[SymDataField("TrustedState", "TrustedState", "TrustedState", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
		public string TrustedState
		{
			get { return _trustedState; }
			set
			{
				bool isDirty = false;
				if (_trustedState != value)
				{
					isDirty = true;
				}

				_trustedState = value;
				if (isDirty) SetDirtyFlag("TrustedState");
			}
		}

		public string OverridedValue
		{
			get { return _overridedValue; }
			// This also overwrites ActualOverridedValue, so a caller that needs a different actual
			// value must set ActualOverridedValue afterwards.
			set { _overridedValue = value; ActualOverridedValue = value; }
		}

		public string ActualOverridedValue
		{
			get { return _actualOverridedValue; }
			set { _actualOverridedValue = value; }
		}

		public bool IsOverrided
		{
			get { return _isOverrided; }
			set { _isOverrided = value; }
		}

		public string DataConfidenceLevelID
		{
			get { return _dataConfidenceLevelID; }
			set
			{
				// DataConfidenceValueChanged is raised on every assignment, including ones that do
				// not change the value.
				_dataConfidenceLevelID = value;
				if (this.DataConfidenceValueChanged != null)
					DataConfidenceValueChanged(this, new EventArgs());
			}
		}

		public Color BackColor
		{
			get { return _backColor; }
			set
			{
				// The event fires only when the colour really changes, so assigning the same
				// colour again raises nothing.
				if (_backColor != value)
				{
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
					_foreColor = value;
					if (ForeColorChanged != null)
						ForeColorChanged(this, new EventArgs());
				}
			}
		}

		public Color GraphicsBackGroundColor
		{
			get { return _grphxBGColor; }
			set
			{
				if (_grphxBGColor != value)
				{
					_grphxBGColor = value;
					// Reuses BackColorChanged rather than a separate event; see the note on that
					// event.
					if (BackColorChanged != null)
						BackColorChanged(this, new EventArgs());
				}
			}
		}

		public Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; }
		}

		public int BorderThickness
		{
			get { return _borderThickness; }
			set { _borderThickness = value; }
		}

		public bool UnderLine
		{
			get { return _underLine; }
			set { _underLine = value; }
		}

		public ErrorCode ErrCode
		{
			get { return _errCode; }
			set
			{
				// ErrCodeChanged fires only on a real change and passes the name "ErrCode".
				if (_errCode != value)
				{
					_errCode = value;
					if (this.ErrCodeChanged != null)
						ErrCodeChanged(this, "ErrCode");
				}
			}
		}

		public bool IsEditable
		{
			get { return _isEditable; }
			set { _isEditable = value; }
		}

        /// <summary>
        /// Neither UserID nor TimeID sets a dirty flag. UserID is loaded from the "UID" column in
        /// CopyRecord.
        /// </summary>
        [Valnoria.BusinessObjects.SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly), Valnoria.BusinessObjects.SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [Valnoria.BusinessObjects.SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly), Valnoria.BusinessObjects.SymTimeField("TID")]
        public string TimeID
        {
            // SetData never reads this value; the "TID" parameter is filled from the current clock
            // instead.
            get { return _timeID; }
            set { _timeID = value; }
        }

		#endregion



		#region Implemented Definitions

        /// <summary>
        /// Each column is assigned only when it is not DBNull, so a null column leaves the property
        /// at its current value. Because loading goes through the setters, dirty flags,
        /// MarkForUpdation calls and change events fire while a record is being read.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["SiteComponentPropertyID"] != System.DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
            if (drec["BELLATORDataType"] != System.DBNull.Value) BELLATORDataType = (string)drec["BELLATORDataType"];
            if (drec["ModeID"] != System.DBNull.Value) ModeID = (string)drec["ModeID"];
            if (drec["Formula"] != System.DBNull.Value) FormulaID = (string)drec["Formula"];
            if (drec["IsDefault"] != System.DBNull.Value) IsDefault = (bool)drec["IsDefault"];
            if (drec["DerivationType"] != System.DBNull.Value) Derivation = (string)drec["DerivationType"];
            if (drec["DirectionType"] != System.DBNull.Value) Direction = (string)drec["DirectionType"];
            if (drec["TrustedState"] != System.DBNull.Value) TrustedState = (string)drec["TrustedState"];
            // The stored value may come back in any column type; SymConverter converts it from
            // that runtime type to DateTime.
            if (drec["EffectivePlantTime"] != System.DBNull.Value) EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], EffectivePlantTime.GetType());
            if (drec["DynamicCaseID"] != System.DBNull.Value) DynamicCaseID = (string)drec["DynamicCaseID"];

	    // Order matters here. The PropertyValue setter also copies the value into
	    // ActualPropertyValue, and the next line then overwrites it with the stored actual value
	    // when one exists.
	    if (drec["PropertyValue"] != System.DBNull.Value) PropertyValue = (string)drec["PropertyValue"];
            // When the stored actual value is null, the record is marked editable and
            // ActualPropertyValue keeps the copy of PropertyValue made on the line above.
            if (drec["ActualPropertyValue"] != System.DBNull.Value) ActualPropertyValue = (string)drec["ActualPropertyValue"];
			else IsEditable = true;
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
        }

		/// <summary>
		/// Fills each command parameter whose name, with any "@" removed, matches a known column.
		/// Parameters with unknown names are left untouched apart from the null check at the end.
		/// </summary>
		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
				
				switch (param.ParameterName.Replace("@", ""))
				{
					case "ID":
						param.Value = ID;
						break;
					case "SiteComponentPropertyID":
						param.Value = SiteComponentPropertyID;
						break;
					case "BELLATORDataType":
						param.Value = BELLATORDataType;
						break;
					case "ModeID":
						param.Value = ModeID;
						break;
					case "Formula":
						param.Value = FormulaID;
						break;
					case "DerivationType":
						param.Value = Derivation;
						break;
					case "DirectionType":
						param.Value = Direction;
						break;
					case "PropertyValue":
						param.Value = PropertyValue;
						break;
					case "EffectivePlantTime":
                        // The date is sent as text produced by SymConverter rather than as a
                        // DateTime.
                        param.Value = SymConverter.Convert(typeof(DateTime), EffectivePlantTime, typeof(string));
						break;
					case "ActualPropertyValue":
						param.Value = ActualPropertyValue;
						break;
					case "TrustedState":
						param.Value = TrustedState;
						break;
			        case "DynamicCaseID":
				        param.Value = DynamicCaseID;
				        break;
					case "IsDefault":
						param.Value = IsDefault;
						break;
                    case "TID":
                        // The time ID is stamped from the local clock at save time, formatted as
                        // month-day-year followed by 24-hour time; the TimeID property is not
                        // used.
                        DateTime dateTime = DateTime.Now;
                        string timeID = dateTime.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = timeID;
                        break;
				}
                // Every parameter left null, whether matched or not, is sent as DBNull.Value so
                // the provider receives an explicit database null.
                if (param.Value == null)
                    param.Value = DBNull.Value;
			}
		}
		#endregion

		#region IPropertyValue Members

		public string GetPropertyValue()
		{
			return PropertyValue;
		}

		public string GetOverridedValue()
		{
			return OverridedValue;
		}


		public string GetActualPropertyValue()
		{
			return ActualPropertyValue;
		}

		public string GetActualOverridedValue()
		{
			return ActualOverridedValue;
		}

		public bool GetOverrideState()
		{
			return IsOverrided;
		}

		public bool GetEditableState()
		{
			return IsEditable;
		}


		public Color GetBackColor()
		{
			return BackColor;
		}

		public Color GetGraphicsBackColor()
		{
			return GraphicsBackGroundColor;
		}

		public Color GetForeColor()
		{
			return ForeColor;
		}

		public Color GetBorderColor()
		{
			return BorderColor;
		}

		public int GetBorderThickness()
		{
			return BorderThickness;
		}

		public bool GetUnderLine()
		{
			return UnderLine;
		}


		public ErrorCode GetErrorCode()
		{
			return ErrCode;
		}


		/// <summary>
		/// Always returns null; this record supplies no validator code.
		/// </summary>
		public string GetVaidatorCode()
		{
			return null;
		}


		public string GetDataType()
		{
			return this.BELLATORDataType;
		}


		public string GetID()
		{
			return ID;
		}

		#endregion

		public string GetDerivation()
		{
			return Derivation;
		}

		public string GetModeID()
		{
			return ModeID;
		}




		#region IPropertyValue Members


		/// <summary>
		/// Looks up the owning site component property by SiteComponentPropertyID and returns its
		/// UOM, or null when no property is found.
		/// </summary>
		public string GetUOMID()
		{
            BELLATORSiteComponentProperty prop = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(SiteComponentPropertyID);
            if (prop != null)
                return prop.UOM;
            else return null;
		}

		public string GetDataConfidenceLevelID()
		{
			return DataConfidenceLevelID;
		}

		public string GetPropertyID()
		{
			return SiteComponentPropertyID;
		}

		/// <summary>
		/// Returns "" for a null or empty input value. It returns the value unchanged when both UOM
		/// IDs are equal, including when both are null. It converts only when both IDs are
		/// non-empty. For example, from "A" to "B" with "12" gives the result of ConvertUOM, while
		/// from "A" to "" gives "".
		/// </summary>
		public string GetPropertyValueForUOM(string fromUOMID, string newUOMID, string propertyValue)
		{
			string newVal = "";

			//If the propertyValue exists... Then do the conversion, otherwise it will override
			// with a blank value.. If there is no value at the original UOM, then It doest make
			// sense. We should just send back a "blank" as the Property value
			if (propertyValue != null && propertyValue != "")
			{
				if (fromUOMID == newUOMID)
				{
					newVal = propertyValue;
				}
                else
                {
                    if (fromUOMID != null && fromUOMID != "" && newUOMID != null && newUOMID != "")
                    {
                        // The data type is passed so the conversion can treat the value according
                        // to this record's BELLATORDataType.
                        newVal = UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, propertyValue, this.BELLATORDataType);
                    }
                } 
			}
			return newVal;
		}

		public void SetPropertyValue(string propertyValue)
		{
			PropertyValue = propertyValue;
		}

		public void SetOverrideState(bool overrideState)
		{
			IsOverrided = overrideState;
		}

		/// <summary>
		/// In case of Calculated o_p, Lab o_p or Assumptions o_p, by default "IsOverrided" would have value "True"
		/// Whenever Latest DCS value comes those values will be replaced with DCS values and "IsOverrided" would have value "False"
		/// either, if DCS doesn't have any value to replace "IsOverrided" will have the "True".
		/// In case of Corrected o_p and Blended o_p, by default "IsOverrided" would have value "False"
		/// Whenever they are entered in the UI, "IsOverrided" would have value "True" 
		/// </summary>
		public void SetOverrideState(string currentPropertyValue)
		{
			// Whichever branch of the chain below is taken, the final check decides the result.
			// IsOverrided ends true only when both currentPropertyValue and PropertyValue are
			// non-blank after trimming. For example, PropertyValue "7" with current "3" gives
			// true, while PropertyValue "7" with current " " gives false.
			bool state = false;

            if ((ModeID == "1") && (Derivation == "1") && (PropertyValue == null || PropertyValue.Trim() == ""))
            {
                state = false;
            }
            else if ((Derivation == "4") && (PropertyValue == null || PropertyValue.Trim() == ""))
            {
                state = false;
            }
            else if ((Derivation == "5") && (PropertyValue == null || PropertyValue.Trim() == ""))
            {
                state = false;
            }
            else if ((Derivation == "7") && (PropertyValue == null || PropertyValue.Trim() == ""))
            {
                state = false;
            }
            else
            {
                state = true;
            }

			if (currentPropertyValue == null || currentPropertyValue.Trim() == "" ||
					PropertyValue == null || PropertyValue.Trim() == "")
			{
				state = false;
			}

			IsOverrided = state;
		}

		public void SetOverrideValue(string propertyValue)
		{
			OverridedValue = propertyValue;
		}

		public void SetDataConfidenceLevelID(string dataConfidenceLevelID)
		{
			DataConfidenceLevelID = dataConfidenceLevelID;
		}

		public void SetTrustedState(string trustedState)
		{
			// The comparison uses the field directly. An unchanged state returns early, so
			// validation runs only when the trusted state actually changes.
			if (this._trustedState == trustedState)
			{
				return;
			}

			TrustedState = trustedState;

			// Validation runs after the new state is stored, so the validator sees the updated
			// TrustedState.
			PropertyValueValidator.GetInstance().Validate(this);
		}


		public bool SupportsOverride()
		{

			// Every instance reports that it supports override, whatever its derivation.
			return true;
		}

		public void Validate()
		{
			PropertyValueValidator.GetInstance().Validate(this);
		}

		public Type GetObjectType()
		{
			return this.GetType();
		}


		public bool GetIsRecorded()
		{
			// A value counts as recorded only when its owning property is found and IsTracked; a
			// missing property gives false.
			BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(SiteComponentPropertyID);
			if (siteCompProp != null)
			{
				if (siteCompProp.IsTracked)
					return true;
				else return false;
			}
			else return false;
		}

		#endregion

        #region IPropertyValue Members

        public bool GetIsTrended()
        {
            // Always false for these dynamic values.
            return false;
        }

        #endregion
    }

	/// <summary>
	/// Collection of value records that also keeps a dictionary, filled as items are added, for
	/// constant-time lookup.
	/// </summary>
	public class BELLATORDynamicSiteComponentPropertyValues : CustomCollection
	{
		#region Variables

		/// <summary>
		/// Filled by the ItemAdded handler and emptied whenever the list is cleared or the cache is
		/// dropped.
		/// </summary>
		private Dictionary<string, BELLATORDynamicSiteComponentPropertyValue> _propValHash;

		#endregion

		#region Constructor

		public BELLATORDynamicSiteComponentPropertyValues()
		{
			ItemType = typeof(BELLATORDynamicSiteComponentPropertyValue);
			_propValHash = new Dictionary<string, BELLATORDynamicSiteComponentPropertyValue>();


			// The ItemAdded handler keeps the dictionary in step with the list as items are added.
			ItemAdded += new EventHandler(BELLATORDynamicSiteComponentPropertyValues_ItemAdded);
		}

		#endregion

		#region Properties

		public new BELLATORDynamicSiteComponentPropertyValue this[int index]
		{
			// Synchronized locks on this collection instance, so indexed reads and writes are
			// serialized with FindBySiteComponentPropID.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return (BELLATORDynamicSiteComponentPropertyValue)base[index]; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { base[index] = value; }
		}

		public new BELLATORDynamicSiteComponentPropertyValues GetChanges()
		{
			// Casts the base result to this collection type; the cast throws InvalidCastException
			// if the base returns a different collection type.
			return (BELLATORDynamicSiteComponentPropertyValues)base.GetChanges();
		}

		#endregion

		#region Finders

		/// <summary>
		/// Finds a record by matching the key
		/// </summary>
		/// <param name="siteCompPropID">Key</param>
		/// <returns>Property value</returns>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public BELLATORDynamicSiteComponentPropertyValue FindBySiteComponentPropID(string siteCompPropID)
		{
			// A null key returns null instead of reaching the dictionary, which would throw on a
			// null key; a missing key also returns null.
			if (siteCompPropID != null &&
					 _propValHash.ContainsKey(siteCompPropID)) return _propValHash[siteCompPropID];
			return null;
		}


		#endregion

		#region Event Handlers

		protected override void OnClearComplete()
		{
			// Base clearing runs first, then the dictionary is emptied so no lookup can return an
			// item that is no longer in the list.
			base.OnClearComplete();
			_propValHash.Clear();
		}

		/// <summary>
		/// Used to clear out the cache and allow the objects to reloaded from the DB. USE SPARIGNLY!!! This is not the best way to synch cached
		/// data.
		/// </summary>
		public override void ClearCache()
		{
			base.ClearCache();
            // The null check guards the case where the base ClearCache runs before the constructor
            // has created the dictionary.
            if (_propValHash != null) _propValHash.Clear();
		}

		private void BELLATORDynamicSiteComponentPropertyValues_ItemAdded(object sender, EventArgs e)
		{
			// The sender is taken to be the added item. Items are keyed by their ID, and only the
			// first item with a given ID is kept. A sender that is not a value record gives null
			// here, and the resulting exception is caught and ignored, so no entry is added.
			BELLATORDynamicSiteComponentPropertyValue propValue = sender as BELLATORDynamicSiteComponentPropertyValue;
			try
			{
				//Update local hash tables
				if (!_propValHash.ContainsKey(propValue.ID)) _propValHash.Add(propValue.ID, propValue);
			}
			catch { }
		}

		#endregion  
	}
}
