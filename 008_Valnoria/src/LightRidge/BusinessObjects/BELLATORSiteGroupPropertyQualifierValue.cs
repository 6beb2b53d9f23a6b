/*
 * Holds one qualifier value row of a site group property, bound to the
 * SiteGroupPropertyQualifierValue table through its attributes. Most setters pass the previous
 * value to MarkForUpdation and mark the changed column with SetDirtyFlag. Some setters also run
 * GroupPropertyValueValidator and raise change events. CopyRecord loads a data record in a fixed
 * order, and SetData writes the values back into command parameters. The IPropertyValue methods
 * give a validator and the display access to the value, override state, colours and unit of
 * measure, and a FormulaChanged handler keeps FormulaID in step with the attached formula object.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects.Utilities;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	#region Valnoria DataTable SiteGroupPropertyQualifierValue
	[SymDataTable("SiteGroupPropertyQualifierValue")]
	public class BELLATORSiteGroupPropertyQualifierValue : BaseObject, IPropertyValue
	{
		
		#region Member Variables
		/// <summary>
		/// Filled with a fresh GUID by the constructor so the object has an ID before any record is
		/// loaded; CopyRecord replaces it when the column is present.
		/// </summary>
		private string _siteGroupPropertyQualifierValueID;
		/// <summary>
		/// Starts as an empty string, so the first real assignment skips MarkForUpdation, because
		/// the setter records only a non-empty previous value.
		/// </summary>
		private string _propertyValue = "";
		/// <summary>
		/// Raw value as last assigned; _propertyValue may later hold a precision-formatted copy of
		/// it for display.
		/// </summary>
		private string _actualPropertyValue;
		private string _modeID;
		private string _derivation;
		private string _formulaID = "";
		/// <summary>
		/// Created in the constructor; the FormulaObj setter ignores null, so after construction
		/// this never becomes null through that property.
		/// </summary>
		private BELLATORFormula _formulaObj = null;
		private string _direction;
		private string _hisTagID;
		private string _userID;
		private string _tid;
		private DateTime _effectivePlantTime;
		private string _lookUpPropertiesID = "";
		private string _groupPropertyID;
		private string _lookUpQualifierID;
		private string _propertyID;
		private string _qualifierID;
		private int _borderThickness;
		private string _qualifierName;

		private string _bellatorDataType;
		/// <summary>
		/// Display form of the override value after UI precision is applied; the raw form is kept
		/// in _actualOverridedValue.
		/// </summary>
		private string _overridedValue;
		private string _actualOverridedValue;
		private bool _isOverrided;
		private bool _isEditable;
		private string _dataConfidenceLevelID;
		private Color _backColor;
		private Color _borderColor;
		private Color _foreColor;
		private Color _graphicsBackgroundColor;
		private ErrorCode _errCode;
		private string _masterPropertyID = ""; //for geting value from server
		private string _siteComponentPropID = ""; 
		private string _trustedState = "-1"; // trustedstate using D2D architechture 7-8-2009
		private bool _underLine;
		private bool _isRecorded = false; // to track the property
		private bool _isTrended = false; // to trend the property
		private bool _isTracked = false; // to track the tracked property
		private bool _isDynamic; // To Know the dynamic properties
		private string _modelUom; // Stored model's unit of measurement.
		private string _timeStamp = "";
		#endregion

		#region Constructors
		public BELLATORSiteGroupPropertyQualifierValue() : base()
		{
			//Assigning value here as it needed by UnderLin command of DashboardLabel which was being fired early.
			// The _siteGroupPropertyQualifierValueID is getting assigned with the value only after query is excuted.
			_siteGroupPropertyQualifierValueID = System.Guid.NewGuid().ToString();
			// The formula object is created before the handler is attached, so FormulaID can
			// follow it from the start.
			_formulaObj = new BELLATORFormula();
			// Removing before adding leaves exactly one subscription; removing a handler that is
			// not attached does nothing.
			FormulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
			FormulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);
			// Setting TrustedState to -1 (Unqualified), used to be set in BELLATORSystemConfig but now it is explicitely Set here. 7-8-2009
			TrustedState = "-1";
		}
		#endregion

		#region Properties
		[SymKeyField("SiteGroupPropertyQualifierValueID")]
		[SymDataField("SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID", false, 0, DisplayTypes.Default, DisplayEditTypes.ReadOnly)]	
		public string SiteGroupPropertyQualifierValueID
		{
			get{return _siteGroupPropertyQualifierValueID;}
			// Unlike most setters here, this marks the column dirty even when the value is
			// unchanged.
			set{ _siteGroupPropertyQualifierValueID = value;SetDirtyFlag("SiteGroupPropertyQualifierValueID");}
		}
        [SymDataField("GroupPropertyID", "GroupPropertyID", "GroupProperty ", false, 0, DisplayTypes.Default, DisplayEditTypes.Optional, 0.2)]
        [SymForeignKeyField("GroupPropertyID", typeof(BELLATORSiteComponentGroupProperties), "AttributeName", "GroupPropertyID")]
		public string GroupPropertyID		
		{
			get{return _groupPropertyID;}
			set{if(_groupPropertyID != value){_groupPropertyID = value;SetDirtyFlag("GroupPropertyID");}}
		}
        [SymDataField("LookUpQualifierID", "LookUpQualifierID", "LookUp Qualifiers", false, 1, DisplayTypes.Default, DisplayEditTypes.Optional, 0.2)]
        [SymForeignKeyField("LookUpQualifierID", typeof(BELLATORLookUpQualifiers), "LookUpQualifierID", "LookUpQualifierID")]
		public string LookUpQualifierID
		{
			get{return _lookUpQualifierID;}
			set{if(_lookUpQualifierID != value){_lookUpQualifierID = value;SetDirtyFlag("LookUpQualifierID");}}
		}
        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 11, DisplayTypes.Default, DisplayEditTypes.Optional, 0.2)]
		public string LookUpPropertiesID
		{
			get{return _lookUpPropertiesID;}
			set
			{
				if(_lookUpPropertiesID != value){
					_lookUpPropertiesID = value;
					SetDirtyFlag("LookUpPropertiesID");
				}
			}
		}    
        [SymDataField("PropertyID", "PropertyID", "PropertyID", false, 2, DisplayTypes.Default, DisplayEditTypes.Optional, 0.5)]
		public string PropertyID
		{
			get{return _propertyID;}
			set{if(_propertyID != value){_propertyID = value;SetDirtyFlag("PropertyID");}}
		}
        [SymDataField("QualifierID", "QualifierID", "QualifierID", false, 2, DisplayTypes.Default, DisplayEditTypes.Optional, 0.5)]
		public string QualifierID
		{
            get { return _qualifierID; }
            set { if (_qualifierID != value) { _qualifierID = value; SetDirtyFlag("QualifierID"); } }
		}
        [SymDataField("PropertyValue", "PropertyValue", "SID_PROPERTYVALUE", true, 2, DisplayTypes.Default, DisplayEditTypes.Optional, 0.5)]
		public string PropertyValue
		{
			// Synchronized on an instance accessor locks on the object itself, so reads and writes
			// of PropertyValue from several threads do not interleave.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get{return _propertyValue;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Any exception from the steps below, including from the validator or event
                // handlers, is caught and discarded, so the steps that already ran stay in effect.
                try
                {
				if(_propertyValue != value)
				{
					// Dirtiness is measured against the raw ActualPropertyValue, not the displayed
					// text. If formatting had turned a raw 12.345 into a display value of 12.35,
					// assigning 12.345 again enters this block but leaves dirty false.
					bool dirty = false;
					if(this.ActualPropertyValue != value)
						dirty = true;

					// The previous value is passed to MarkForUpdation only if it was non-empty, so
					// the first load from "" is not recorded.
					if(_propertyValue != null && _propertyValue != "")
					{
						MarkForUpdation("PropertyValue", "PropertyValue", DateTime.Now.Ticks, _propertyValue);
					}
                    _propertyValue = value;

					// The ActualPropertyValue setter raises its own event and marks its own column
					// dirty.
					ActualPropertyValue = value;

					// Editability is assigned and validation runs while _propertyValue still holds
					// the raw value, before precision formatting replaces it for non-overridden
					// values.
					GroupPropertyValueValidator.GetInstance().AssignIsEditableFlag(this);
					GroupPropertyValueValidator.GetInstance().Validate(this);

					//Show Actual value with unit precision if it is not an overrided quailifier value
					if(!IsOverrided)
					_propertyValue = GroupPropertyValueValidator.GetInstance().SetUIPrecision(this,this.BELLATORDataType);

					// Listeners are notified only after the value, the validation and the
					// formatting are complete.
					if(PropertyValueChanged != null)//MOM PropertyChanged Event
						PropertyValueChanged(this,"PropertyValue");

					// The column is flagged only when the raw value really changed; a change made
					// only by formatting leaves it clean.
					if(dirty)
						SetDirtyFlag("PropertyValue"); 
				}
                }
                catch { }
			}
		}
		/// <summary>
		/// Write-only entry point that routes a value according to the override state of the
		/// matching object for the mode derived from Derivation.
		/// </summary>
		public string ProxyPropertyValue
		{
			set
			{
				if(_propertyValue != value)
				{
					// If Derivation maps to no mode, the assignment is silently dropped.
					String modeID =BELLATORModel.ModeCodes.GetModeIDFromDerivation(Derivation);
					if(modeID != null && modeID != "")
					{
						// Finds the qualifier value object for the same group property, lookup
						// property, qualifier and mode.
						BELLATORSiteGroupPropertyQualifierValue siteGrpPQV = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(GroupPropertyID,LookUpPropertiesID,QualifierID,modeID);
						// When that object is overridden, the value is stored directly. That path
						// skips UI precision and sets no dirty flag for PropertyValue, but the
						// ActualPropertyValue setter still marks its own column.
						if(siteGrpPQV.IsOverrided){
							MarkForUpdation("ProxyPropertyValue", "ProxyPropertyValue", DateTime.Now.Ticks, _propertyValue);

							_propertyValue = value;

							ActualPropertyValue = value;

							GroupPropertyValueValidator.GetInstance().AssignIsEditableFlag(this);
							GroupPropertyValueValidator.GetInstance().Validate(this);

							if(PropertyValueChanged != null)//MOM PropertyChanged Event
								PropertyValueChanged(this,"PropertyValue");
						}
						else
						{
							// Not overridden: the full PropertyValue setter runs, including
							// formatting and dirty tracking.
							PropertyValue = value;
						}
					}
					else
					{
					}
				}
			}
		}
        [SymDataField("ActualPropertyValue", "ActualPropertyValue", "ActualPropertyValue", false, 2, DisplayTypes.Default, DisplayEditTypes.Optional, 0.5)]
		public string ActualPropertyValue
		{
			get{return _actualPropertyValue;}
			set
			{
				// Change-only. An empty previous value is not recorded, and each change raises
				// ActualPropertyValueChanged before the column is flagged.
				if(_actualPropertyValue != value)
				{
					if(_actualPropertyValue != null && _actualPropertyValue != "")
					{
                        MarkForUpdation("ActualPropertyValue", "ActualPropertyValue",DateTime.Now.Ticks, _actualPropertyValue);
					}
					_actualPropertyValue = value;

					if(ActualPropertyValueChanged != null)
						ActualPropertyValueChanged(this,"ActualPropertyValue");
					SetDirtyFlag("ActualPropertyValue");
				}
			}
		}
		[SymForeignKeyField("ModeID", typeof(BELLATORDefinedModes), "ModeName", "ModeId")]
        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 3, DisplayTypes.ComboBox, DisplayEditTypes.ReadOnly, 0.9)]
		public string ModeID
		{
			get{return _modeID;}
			// The previous mode is recorded only when non-empty; ProxyPropertyValue and
			// SetOverrideState both read ModeID.
			set{if(_modeID != value){
					if(_modeID != null && _modeID != "")
					{
                         MarkForUpdation("ModeID", "ModeID",DateTime.Now.Ticks, _modeID);
					}
							_modeID = value;SetDirtyFlag("ModeID");}
			}
		}
        [SymForeignKeyField("DirectionType", typeof(BELLATORPropertyDirections), "Direction", "ID")]
        [SymDataField("DirectionType", "Direction", "SID_I/O", true, 4, DisplayTypes.ComboBox, DisplayEditTypes.Optional, 0.4)]
		public string Direction
		{
			get{return _direction;}
			// A changed direction re-runs AssignIsEditableFlag and Validate, because editability
			// and validity are recomputed from this object.
			set{if(_direction == value) {
				}
				else if(_direction != value) {
					if(_direction != null && _direction != "")
					{
                        MarkForUpdation("DirectionType", "Direction", DateTime.Now.Ticks, _direction);
					}
					_direction = value;
					SetDirtyFlag("DirectionType");
					GroupPropertyValueValidator.GetInstance().AssignIsEditableFlag(this);
					GroupPropertyValueValidator.GetInstance().Validate(this);
				}
			}
		}
        [SymForeignKeyField("Derivation", typeof(BELLATORPropertyDerivationTypes), "DerivationType", "ID")]
        [SymDataField("Derivation", "Derivation", "SID_INPUTSOURCE", true, 5, DisplayTypes.ComboBox, DisplayEditTypes.Optional, 0.4)]
		public string Derivation
		{
			get{return _derivation;}
			// No validation runs here; ProxyPropertyValue depends on this value to find the mode.
			set{if(_derivation != value){
					if(_derivation != null && _derivation != "")
					{
                        MarkForUpdation("Derivation", "Derivation",DateTime.Now.Ticks, _derivation);
					}
							_derivation = value;SetDirtyFlag("Derivation");}
			}
		}
        [SymDataField("EffectivePlantTime", "EffectivePlantTime", "SID_EFFECTIVEPLANTTIME", true, 6, DisplayTypes.DateTime, DisplayEditTypes.Optional, 0.2)]
		public DateTime EffectivePlantTime
		{
			get{return _effectivePlantTime;}
			// A DateTime cannot be null or empty, so every change records the previous value as a
			// string, including the default value.
			set{if(_effectivePlantTime != value){
                    MarkForUpdation("EffectivePlantTime", "EffectivePlantTime", DateTime.Now.Ticks, _effectivePlantTime.ToString());
							_effectivePlantTime = value;SetDirtyFlag("EffectivePlantTime");}
			}
		}
		[SymComplexField("Formula", typeof(BELLATORFormula), "ID", "FormulaID", "FormulaObj")]
        [SymDataField("Formula", "Formula", "Formula", false, 7, DisplayTypes.Default, DisplayEditTypes.Optional, 0.8, typeof(BELLATORFormula))]
		public string FormulaID
		{
			get{return _formulaID;}
			set{
				// A null assignment is ignored, keeping the current ID; an empty string is
				// accepted.
				if(value != null)
				{
					if(_formulaID != value){
						if(_formulaID != null && _formulaID != ""){
                            MarkForUpdation("Formula", "Formula", DateTime.Now.Ticks, _formulaID);
						}
						_formulaID = value;SetDirtyFlag("Formula");
					}
				}
			}
		}
        [SymDataField("HistTagID", "HistTagID", "SID_HISTTAGID", true, 8, DisplayTypes.Default, DisplayEditTypes.ReadOnly, 0.2)]
		public string HistTagID
		{
			get{return _hisTagID;}
			set{if(_hisTagID != value){_hisTagID = value;SetDirtyFlag("HistTagID");}}
		}
        [SymUserField("UID")]
        [SymDataField("UID", "UID", "UID", false, 9, DisplayTypes.Default, DisplayEditTypes.Optional, 0.5)]
		public string UserID
		{
			get{return _userID;} 
			set{
				if(_userID != value)
				{  
					_userID = value; SetDirtyFlag(UserID); 
				}
			}
		}
        [SymTimeField("TID")]
        [SymDataField("TID", "TID", "TID", false, 10, DisplayTypes.Checkbox, DisplayEditTypes.Optional)]
		public string TID
		{
			get{return _tid;} 
			set{
				if(_tid != value){_tid = value; SetDirtyFlag(TID);}
			}
		}
        [SymViewField("FormulaObj", "FormulaObj", "SID_FORMULA", true, 11 ,DisplayTypes.Custom, DisplayEditTypes.Optional, 0.8, typeof(BELLATORFormula))]
		public BELLATORFormula FormulaObj
		{
			get
			{
				return _formulaObj;
			}
			set
			{
				// A null value is ignored and the current formula object kept. FormulaID is
				// copied from the new object so the Formula column follows it.
				if(value != null)
				if(_formulaObj != value)
				{
					_formulaObj = value;
					FormulaID = _formulaObj.ID;
					// Remove-then-add leaves the handler attached exactly once to the new formula
					// object.
					_formulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
					_formulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);
					
					// Assigning FormulaID above has already flagged the Formula column if the ID
					// changed; this flags the view column as well.
					SetDirtyFlag("FormulaObj");
				}
			}
		}
        [SymDataField("MasterPropID", "MasterPropID", "MasterPropID", false, 14, DisplayTypes.Text, DisplayEditTypes.Optional, 0.4)]
		public string MasterPropID
		{
			get{return _masterPropertyID;}
			set{if(_masterPropertyID != value){_masterPropertyID = value;SetDirtyFlag("MasterPropID");}}
		}
        [SymViewField("QualifierName", "QualifierName", "QualifierName", false, 15, DisplayTypes.Default, DisplayEditTypes.Optional, 0.4, typeof(String))]
		public string QualifierName
		{
			get{return _qualifierName;}
			// View-only value: no dirty flag and no update record.
			set{_qualifierName = value;}
		}
        [SymDataField("BELLATORDataType", "BELLATORDataType", "SID_DATATYPE", true, 10, DisplayTypes.Text, DisplayEditTypes.Optional)]
        [SymForeignKeyField("ID", typeof(BELLATORDataTypes), "Name", "ID")]
        public string BELLATORDataType
		{
			get{return _bellatorDataType;}
			// Set before PropertyValue during loading because precision formatting and unit
			// conversion take it as an argument.
			set{if(_bellatorDataType != value){
					if(_bellatorDataType != null && _bellatorDataType != "")
					{
                        MarkForUpdation("BELLATORDataType", "BELLATORDataType",DateTime.Now.Ticks, _bellatorDataType);
					}
					_bellatorDataType = value;SetDirtyFlag("BELLATORDataType");}
			}
		}
        [SymDataField("TrustedState", "TrustedState", "TrustedState", false, 0, DisplayTypes.Default, DisplayEditTypes.ReadOnly)]
		public string TrustedState
		{
			get{return _trustedState;}
			set
			{
				// The previous value is recorded on every assignment when non-empty, even an
				// unchanged one, but the column is flagged only on a real change.
				bool dirty = false;
				if(_trustedState != value)
				{
					dirty=true;
				}
				if(_trustedState != null && _trustedState != "")
				{
                    MarkForUpdation("TrustedState", "TrustedState", DateTime.Now.Ticks, _trustedState);
				}
				_trustedState = value;
				if(dirty)
					SetDirtyFlag("TrustedState");
			}
		}
        [SymDataField("SiteComponentPropID", "SiteComponentPropID", "SiteComponentPropID", false, 16, DisplayTypes.Default, DisplayEditTypes.Optional, 0.4)]
		public string SiteComponentPropID
		{
			get{return _siteComponentPropID;}
			set{if(_siteComponentPropID != value){_siteComponentPropID = value;SetDirtyFlag("SiteComponentPropID");}}
		}
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        [SymViewField("ModelUOM", "ModelUOM", "SID_MODELUOM", true, 2, DisplayTypes.ComboBox, DisplayEditTypes.ReadOnly, 0.4, typeof(Valnoria.LightRidge.BusinessObjects.LRRUOMs))]
        [SymRelativeData("UOMTypeID", typeof(Valnoria.LightRidge.BusinessObjects.LRRUOMs), "Name", "ID")]
        public string ModelUOM
		{
			get{return _modelUom;}
			// Not tracked as dirty; GetUOMID returns it whenever it is non-null.
			set{if(_modelUom!=value){_modelUom = value;}}
		}

        [SymDataField("IsTracked", "IsTracked", "SID_ISRECORDED", true, 15, DisplayTypes.Checkbox, DisplayEditTypes.Optional, 0.2)]
		public bool IsTracked
		{
			get{return _isTracked;}
			set
			{
				if(_isTracked != value)
				{
					// The old value is recorded, then IsTrackedChanged fires before the column is
					// flagged, so handlers see the new value.
					MarkForUpdation("IsTracked", "IsTracked", DateTime.Now.Ticks, _isTracked);

					_isTracked = value;
					
					if(IsTrackedChanged != null)
					{
						IsTrackedChanged(this,new EventArgs());
					}
					SetDirtyFlag("IsTracked");
				}
			}
		}
        [SymDataField("IsTrended", "IsTrended", "SID_IS_TRENDED", true, 16, DisplayTypes.Checkbox, DisplayEditTypes.Optional, 0.2)]
		public bool IsTrended
		{
			get{return _isTrended;}
			set
			{
				if(_isTrended != value)
				{
					// Same sequence as IsTracked: record the old value, assign, raise
					// IsTrendedChanged, flag the column.
					MarkForUpdation("IsTrended", "IsTrended", DateTime.Now.Ticks, _isTrended);

					_isTrended = value;
					if(IsTrendedChanged != null)
					{
						IsTrendedChanged(this,new EventArgs());
					}
					SetDirtyFlag("IsTrended");
				}
			}
		}
		public string OverridedValue
		{
			get{return _overridedValue;}
			set
			{
				// There is no change check. Every assignment with a non-empty previous value
				// records it and re-applies precision.
				if(_overridedValue != null && _overridedValue != "")
				{
                    MarkForUpdation("OverridedValue", "OverridedValue",DateTime.Now.Ticks, _overridedValue);
				}
				// The raw value is stored first in ActualOverridedValue and then in
				// _overridedValue, because the precision call receives this object; its result
				// replaces the raw text in _overridedValue.
				ActualOverridedValue = value;

				_overridedValue = value;
				
				//Show Overrided Value with precision
				_overridedValue = GroupPropertyValueValidator.GetInstance().SetOverridedValueUIPrecision(this,this.BELLATORDataType);
			}
		}
		public string ActualOverridedValue
		{
			get{return _actualOverridedValue;}
			set
			{
				if(_actualOverridedValue != null && _actualOverridedValue != "")
				{
                    MarkForUpdation("ActualOverridedValue", "ActualOverridedValue",DateTime.Now.Ticks, _actualOverridedValue);
				}
				_actualOverridedValue = value;
			}
		}
		public bool UnderLine
		{
			get{return _underLine;}
			set
			{
				// The old value is recorded only on a change, but the field is assigned on every
				// call.
				if(_underLine != value)
				{
					MarkForUpdation("UnderLine", "UnderLine",DateTime.Now.Ticks, _underLine);
				}
				_underLine = value;
			}
		}
		public bool IsOverrided
		{
			get{return _isOverrided;}
			set
			{
                // Recorded on every assignment, even when unchanged. The PropertyValue setter
                // reads IsOverrided to decide whether to apply precision, so set the override
                // state before the value.
                MarkForUpdation("IsOverrided", "IsOverrided",DateTime.Now.Ticks, _isOverrided);
				_isOverrided = value;
			}
		}
		public string DataConfidenceLevelID
		{
			get{return _dataConfidenceLevelID;}
			set
			{
				// An unchanged value does nothing; a changed one re-validates, then raises
				// DataConfidenceValueChanged. No dirty flag or update record is kept.
				if(_dataConfidenceLevelID == value)
				{
				}
				else
				{
					_dataConfidenceLevelID = value;
					GroupPropertyValueValidator.GetInstance().Validate(this);
					if(DataConfidenceValueChanged != null)
						DataConfidenceValueChanged(this,new EventArgs());					
				}
			}
		}
		public Color BackColor
		{
			get{return _backColor;}
			set
			{
				// Color equality in System.Drawing compares name and kind as well as ARGB, so a
				// named colour and the same ARGB built by hand count as a change.
				if(_backColor != value)
				{
					MarkForUpdation("BackColor", "BackColor",DateTime.Now.Ticks, _backColor);
					_backColor = value;
					if(BackColorChanged != null)
						BackColorChanged(this,new EventArgs());					
				}
			}
		}

		public Color ForeColor
		{
			get{return _foreColor;}
			set
			{
				if(_foreColor != value)
				{
					MarkForUpdation("ForeColor", "ForeColor", DateTime.Now.Ticks, _foreColor);
					_foreColor = value;
					if(ForeColorChanged != null)
						ForeColorChanged(this,new EventArgs());
				}
			}
		}
		public Color GraphicsBackGroundColor
		{
			get{return _graphicsBackgroundColor;}
			set
			{
				// The old value is recorded only on a change, the field is always assigned, and no
				// event is raised.
				if(_graphicsBackgroundColor != value)
				{
                    MarkForUpdation("GraphicsBackGroundColor", "GraphicsBackGroundColor",DateTime.Now.Ticks, _graphicsBackgroundColor);
				}
				_graphicsBackgroundColor = value;
			}
		}
		public Color BorderColor
		{
			get{return _borderColor;}
			set
			{
				if(_borderColor != value)
				{
                    MarkForUpdation("BorderColor", "BorderColor",DateTime.Now.Ticks, _borderColor);
				}
				_borderColor = value;
			}
		}		
		/// <summary>
		/// Plain value with no tracking or event.
		/// </summary>
		public int BorderThickness
		{
			get{return _borderThickness;}
			set
			{
				_borderThickness = value;
			}
		}
		public ErrorCode ErrCode
		{
			get{return _errCode;}
			set
			{
				// ErrCodeChanged is raised only on a real change, with "ErrCode" as the property
				// name.
				if(_errCode != value)
				{
					_errCode = value;
					if(ErrCodeChanged != null)
						ErrCodeChanged(this,"ErrCode");
				}
			}
		}
		/// <summary>
		/// Plain flag. CopyRecord writes the field directly to true when the ActualPropertyValue
		/// column is null.
		/// </summary>
		public bool IsEditable
		{
			get{return _isEditable;}
			set
			{
				_isEditable = value;
			}
		}
		public bool IsDynamic
		{
			get{return _isDynamic ;}
			set{_isDynamic = value;}
		}
		public bool IsRecorded
		{
			get{return _isRecorded;}
			set{_isRecorded = value;}
		} 
        [SymDataField("TimeStamp", "TimeStamp", "SID_TimeStamp", false, 0, DisplayTypes.Default, DisplayEditTypes.ReadOnly)]
        public string TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                // The column is marked dirty on every assignment, even when the value is
                // unchanged.
                if (_timeStamp != null && _timeStamp != "")
                {
                    MarkForUpdation("TimeStamp", "TimeStamp", DateTime.Now.Ticks, _timeStamp);
                }
                _timeStamp = value; SetDirtyFlag("TimeStamp");
            }
        }
		#endregion

		#region Overrided Members
		public override void CopyRecord(System.Data.IDataRecord drec)
		{		
			// Assignment order matters because later setters validate. BELLATORDataType, TrustedState,
			// ModeID, Direction and Derivation are set before PropertyValue, since its setter
			// validates and rounds by data type.
			if(drec["SiteGroupPropertyQualifierValueID"] != System.DBNull.Value)
				SiteGroupPropertyQualifierValueID = (string)drec["SiteGroupPropertyQualifierValueID"];
			// Every column is assigned only when it is not DBNull, so a null column leaves the
			// current value in place. The casts assume string columns, and bool columns for
			// IsTracked and IsTrended.
			if(drec["LookUpPropertiesID"] != System.DBNull.Value)
				LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
			if(drec["PropertyID"] != System.DBNull.Value)
				PropertyID = (string)drec["PropertyID"];
			if(drec["GroupPropertyID"] != System.DBNull.Value)
				GroupPropertyID = (string)drec["GroupPropertyID"];
			if(drec["BELLATORDataType"] != System.DBNull.Value)
				BELLATORDataType = (string)drec["BELLATORDataType"];
			if(drec["LookUpQualifierID"] != System.DBNull.Value)
				LookUpQualifierID = (string)drec["LookUpQualifierID"];
			if(drec["QualifierID"] != System.DBNull.Value)
				QualifierID = (string)drec["QualifierID"];
			if(drec["TrustedState"] != System.DBNull.Value)
				TrustedState = (string)drec["TrustedState"];
			if(drec["ModeID"] != System.DBNull.Value)
				ModeID = (string)drec["ModeID"];
			if(drec["DirectionType"] != System.DBNull.Value)
				Direction = (string)drec["DirectionType"];
			if(drec["Derivation"] != System.DBNull.Value)
				Derivation = (string)drec["Derivation"];
			if(drec["Formula"] != System.DBNull.Value)
				FormulaID = (string)drec["Formula"];
			if(drec["HistTagID"] != System.DBNull.Value)
				HistTagID = (string)drec["HistTagID"];
			if(drec["UID"] != System.DBNull.Value)
				UserID = (string)drec["UID"];
			if(drec["TID"] != System.DBNull.Value)
				TID = (string)drec["TID"];
			if (drec["MasterPropID"] != System.DBNull.Value)
				MasterPropID = (string)drec["MasterPropID"];

			if (drec["TimeStamp"] != System.DBNull.Value)
                TimeStamp = (string)drec["TimeStamp"];

			// This runs the full PropertyValue setter, which also copies the raw value into
			// ActualPropertyValue.
			if(drec["PropertyValue"] != System.DBNull.Value)	
				PropertyValue = (string)drec["PropertyValue"];
			if(drec["SiteComponentPropID"] != System.DBNull.Value)
				SiteComponentPropID = (string)drec["SiteComponentPropID"];
			// Loaded after PropertyValue so the stored actual value replaces the copy made by the
			// setter; when the column is null, only the editable field is set.
			if(drec["ActualPropertyValue"] != System.DBNull.Value)
				ActualPropertyValue = (string)drec["ActualPropertyValue"];
			else
				_isEditable = true;

			// These setters raise IsTrackedChanged and IsTrendedChanged during loading whenever
			// the stored flag differs from the current one.
			if(drec["IsTracked"] != System.DBNull.Value)
				IsTracked = (bool)drec["IsTracked"];
			if(drec["IsTrended"] != System.DBNull.Value)
				IsTrended =(bool)drec["IsTrended"];			
		}
		public override void SetData(System.Data.IDataParameterCollection IParams)
		{
			// Each parameter whose name, with "@" removed, matches a column gets the current
			// value. Any other parameter keeps its value unless that value is null.
			foreach(IDataParameter param in IParams)
			{
				// Replace strips every "@" in the name, so "@PropertyID" and "PropertyID" both
				// match.
				switch(param.ParameterName.Replace("@",""))
				{
					case "SiteGroupPropertyQualifierValueID":
						param.Value = SiteGroupPropertyQualifierValueID;
						break;
					case "LookUpPropertiesID":
						param.Value = LookUpPropertiesID;
						break;
					case "PropertyID":
						param.Value = PropertyID;
						break;
					case "GroupPropertyID":
						param.Value = GroupPropertyID;
						break;
					case "LookUpQualifierID":
						param.Value = LookUpQualifierID;
						break;
					case "QualifierID":
						param.Value = QualifierID;
						break;
					case "ModeID":
						param.Value = ModeID;
						break;
					case "DirectionType":
						param.Value = Direction;
						break;
					case "Derivation":
						param.Value = Derivation;						
						break;
					case "HistTagID":
						param.Value = HistTagID;						
						break;
					case "Formula":
						param.Value = FormulaID;						
						break;
                    case "MasterPropID":
						param.Value = MasterPropID;
						break;
                    case "TimeStamp":
                        param.Value = TimeStamp;
						break;
					case "BELLATORDataType":
						param.Value = this.BELLATORDataType;						
						break;
					case "TrustedState":
						param.Value = TrustedState;						
						break;
					case "EffectivePlantTime":
						// EffectivePlantTime is sent as a string produced by SymConverter, not as
						// a DateTime.
						param.Value = SymConverter.Convert(typeof(DateTime),EffectivePlantTime,typeof(String));
						break;
					case "PropertyValue":
						param.Value = PropertyValue;						
						break;
					case "ActualPropertyValue":
						param.Value = ActualPropertyValue;						
						break;
					case "SiteComponentPropID":
						param.Value = SiteComponentPropID;
						break;
					case "TID":
						// TID is always sent as the current local time in MM-dd-yyyy HH:mm:ss
						// form, not the value of the TID property.
						DateTime DT=System.DateTime.Now;
						string strDateTimeNow=DT.ToString("MM-dd-yyyy HH:mm:ss");
						param.Value = strDateTimeNow;						
						break;
					case "IsTracked":
						param.Value = IsTracked;						
						break;
					case "IsTrended":
						param.Value = IsTrended;						
						break;
				}
				// A null value is turned into DBNull.Value so the database receives SQL NULL.
				if(param.Value == null)
					param.Value = System.DBNull.Value;
			}
		}
		#endregion

		#region PropertyValueChanged Event
		/// <summary>
		/// Raised with "PropertyValue" from both the PropertyValue setter and the overridden path
		/// of ProxyPropertyValue.
		/// </summary>
		public event PropertyChanged PropertyValueChanged;
		#endregion
		#region ActualPropertyValueChanged Event
		public event PropertyChanged ActualPropertyValueChanged;
		#endregion

		/// <summary>
		/// Declared with new, so it hides an ErrCodeChanged member of the base class for code that
		/// uses this type.
		/// </summary>
		public new event PropertyChanged ErrCodeChanged;
		/// <summary>
		/// Called whenever the attached formula raises FormulaChanged; FormulaID then takes the
		/// formula's current ID through its setter, which records the old ID and marks Formula
		/// dirty.
		/// </summary>
		private void FormulaObj_FormulaChanged(object sender, EventArgs e)
		{
			BELLATORFormula formula = sender as BELLATORFormula;
			this.FormulaID = formula.ID;
		}

		public String GetPropertyValue()
		{
			return this.PropertyValue;
		}
		/// <summary>
		/// Goes through the full PropertyValue setter, so validation, formatting and events all
		/// apply.
		/// </summary>
		public void SetPropertyValue(String propertyValue)
		{
			PropertyValue = propertyValue;
		}

		public void SetTrustedState(String trustedState)
		{
			// Only a change is applied, and only through this method does a trust change trigger
			// validation; the TrustedState setter alone does not validate.
			if(_trustedState == trustedState) {
			}
			else {
				TrustedState = trustedState;
				GroupPropertyValueValidator.GetInstance().Validate(this);
			}
		}
		public bool GetOverrideState()
		{
			return IsOverrided;
		}
		public bool GetEditableState()
		{
			return IsEditable;
		}
		public String GetOverridedValue()
		{
			return OverridedValue;
		}
		public String GetActualPropertyValue()
		{
			return ActualPropertyValue;
		}
		public String GetActualOverridedValue()
		{
			return ActualOverridedValue;
		}
		public String GetModeID()
		{
			return ModeID;
		}
		/// <summary>
		/// Returns ModelUOM whenever it is non-null and otherwise the locale unit. For example,
		/// with ModelUOM "A" and a locale unit of "B" it returns "A"; with ModelUOM null it returns
		/// "B". The locale unit is still looked up in either case.
		/// </summary>
		public String GetUOMID()
		{
			String modelUOM = this.ModelUOM;
			String localeUOM = null;
			BELLATORProjectConfiguration projConfig = BELLATORModel.ChildModel.BELLATORProjConfigObj;
			//First check if look up qualifier id is present then get units from it.
			if(LookUpQualifierID != null)
			{
				// With a lookup qualifier, the locale unit comes from that qualifier's UOM type
				// under the project's measurement system.
				BELLATORLookUpQualifier lookUpQualifierObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(LookUpQualifierID);
				String measureSystem = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
				localeUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measureSystem, lookUpQualifierObj.UOMTypeID);
			}
			else
			{
				//Else if there is no look up qualifier then get common UOM
				BELLATORSiteComponentGroupProperty siteCompGrpProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(GroupPropertyID);
				// Without a lookup qualifier, the unit type comes from the property type of the
				// group property; if either lookup finds nothing, the locale unit stays null.
				if(siteCompGrpProp != null)
				{
					String propertyID = siteCompGrpProp.PropertyID; 
					BELLATORPropertyType bellatorPropType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propertyID);
					if(bellatorPropType != null)
					{
						String measureSystem = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemCEID;
						localeUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measureSystem, bellatorPropType.UOMTypeID);
					}
				}
			}
			//I.e. if model uom and localUOM are equal then simple return model UOM.
			if(modelUOM == localeUOM)
				return modelUOM;
			else{
				if(modelUOM!=null)
					return modelUOM;
				else
					return localeUOM;
			}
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
		public String GetDataConfidenceLevelID()
		{
			return this.DataConfidenceLevelID;
		}
		public String GetPropertyID()
		{
			return _propertyID;
		}
		/// <summary>
		/// Sets the flag directly; the string overload derives it from mode, derivation and values.
		/// </summary>
		public void SetOverrideState(bool overrideState)
		{
			this.IsOverrided = overrideState;

		}
		public void SetOverrideValue(String propertyValue)
		{
			this.OverridedValue = propertyValue;
		}
		/// <summary>
		/// For example, ModeID "1", Derivation "1" and a blank PropertyValue give false. ModeID
		/// "2", Derivation "4", PropertyValue "5.0" and currentPropertyValue "5.0" give true.
		/// </summary>
		public void SetOverrideState(String currentPropertyValue)
		{
			bool isOverrided = false;
			
			// Each special case below needs a blank PropertyValue to match; any non-blank
			// PropertyValue falls to the final else.
			if(this.ModeID == "1" && this.Derivation == "1" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))// MR0827_STA0020 - START
			{
				isOverrided = false;
			}
			else if(this.ModeID != "1" && this.Derivation == "4" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
			{
				isOverrided = false;
			}
			else if(this.ModeID != "1" && this.Derivation =="5" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
			{
				isOverrided = false;
			}
			else if(this.Derivation == "7" && (this.PropertyValue == null || this.PropertyValue.Trim() == ""))
			{
				isOverrided = false;
			}
			else
			{
				isOverrided = true;
			}// MR0827_STA0020 - END

			// Taken together with the cases above, the result is true exactly when both
			// currentPropertyValue and PropertyValue are non-blank after trimming.
			if(currentPropertyValue == null || currentPropertyValue.Trim() == "" ||
				this.PropertyValue == null || this.PropertyValue.Trim() == "")
			{
				isOverrided = false;
			}
			// The IsOverrided setter records the previous flag even if it is unchanged.
			this.IsOverrided = isOverrided;
		}
		public void SetDataConfidenceLevelID(String dataConfidenceLevelID)
		{
			this.DataConfidenceLevelID = dataConfidenceLevelID;
		}
		public String GetVaidatorCode()
		{
			// Always returns null for this type.
			return null;
		}
		//Gets the DataType associated with the Property
		public String GetDataType()
		{
			return this.BELLATORDataType;
		}
		//Determies whether the Property supports overriding or not
		public bool SupportsOverride()
		{
			// Every instance reports that it supports overriding.
			return true;
		}
		//Gets the Instance unique id either Property id or and qualifier value id
		public string GetID()
		{
			// Returns the row key, which is the constructor's GUID until a record supplies one.
			return this.SiteGroupPropertyQualifierValueID;
		}
		public string GetDerivation()
		{
			return Derivation;
		}
		//Validates the given property
		public void Validate()
		{
			GroupPropertyValueValidator.GetInstance().Validate(this);
		}
		public Type GetObjectType()
		{
			return this.GetType();
		}
		public event EventHandler DataConfidenceValueChanged;
		public event EventHandler ForeColorChanged;
		public event EventHandler BackColorChanged;
		public event EventHandler IsTrackedChanged;
		public event EventHandler IsTrendedChanged;

		/// <summary>
		/// Returns IsTracked, not the separate IsRecorded flag.
		/// </summary>
		public bool GetIsRecorded()
		{
			return IsTracked;
		}

		/// <summary>
		/// Returns "" for a null or empty input. Equal unit IDs return the input unchanged, even
		/// when both are null. When the IDs differ and either one is null or empty, it returns "".
		/// Otherwise it converts using the data type. For example, ("1","1","3.2") gives "3.2" and
		/// ("1",null,"3.2") gives "".
		/// </summary>
		public String GetPropertyValueForUOM(String fromUOMID, String newUOMID, String propertyValue)
		{			
			String convertedPropertyValue = "";
			if(propertyValue != null && propertyValue != "")
			{	
				//If from and to UOMIDs are same then simple return the passed property value
				if(fromUOMID == newUOMID)
				{
					convertedPropertyValue = propertyValue;
				}
				else
				{
					//Else do unit conversion
					//Proceed only if to and from are not empty or null
					if(fromUOMID != null && fromUOMID != "" && newUOMID != null && newUOMID != "")
					{	//Returns unconverted or converted property based on the conversion rule
						// UOMConversionUtility decides from the units and the data type whether
						// the value is converted or returned unchanged.
						convertedPropertyValue = UOMConversionUtility.ConvertUOM(fromUOMID,newUOMID,
							propertyValue,this.BELLATORDataType);
					}	
				}
			}
			return convertedPropertyValue; 
		}

		/// <summary>
		/// Returns the trended flag that CopyRecord loads and SetData sends.
		/// </summary>
		public bool GetIsTrended()
		{
			return IsTrended;
		}
	}
	#endregion
}
