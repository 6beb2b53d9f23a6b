/*
 * Represents one aggregate grouped property carrying a SymDataTable attribute that names
 * AggregateGroupedProperties, and exposes it through IProperty. CopyRecord loads a record by
 * assigning each non-null column through the property setters, and SetData writes the same fields
 * back into named command parameters. Most setters record a change with SetDirtyFlag. Several also
 * pass the previous value to MarkForUpdation when that value is non-empty. Child qualifier values
 * live in GroupPptiesQualifierValues, which GetGrpPropValuesForQualifierID filters by
 * LookUpQualifierID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Business Object class representing Aggregate Grouped Property BELLATORModel.
	/// </summary>
	[SymDataTable("AggregateGroupedProperties")]
	public class BELLATORAggregateGroupedProperty : BaseObject, IProperty
	{
		/// <summary>
		/// Backing field of AggregateGroupedPropertyID; the constructor replaces this empty default
		/// with a new GUID string.
		/// </summary>
		private string _propID = "";
		private string _name = "";
		private string _description = "";
		/// <summary>
		/// Backs the AggregatePropertyID property.
		/// </summary>
		private string _componentID = "";
		private string _uomTypeID = "";
		/// <summary>
		/// Backs ModeID and starts as true, so a new object reports ModeID true until a record or
		/// caller sets it.
		/// </summary>
		private bool _modeID = true;
		private string _uom = "";
		private string _lookUpPropertiesID = "";
		private string _propertyID = "";
		/// <summary>
		/// Unlike the other string fields, this one starts as null, not empty, so HistTagID is null
		/// until assigned.
		/// </summary>
		private string _histTagID;

		private string _masterPropertyID = "";

        private string _direction;
        private string _derivation;

		private string _userID = "";
		private string _timeID = "";

		/// <summary>
		/// Child qualifier values; starts as an empty collection.
		/// </summary>
		private BELLATORAggregateGroupedPropertyValues _QualifierValues = new BELLATORAggregateGroupedPropertyValues();

        /// <summary>
        /// Constructor
        /// </summary>
        public BELLATORAggregateGroupedProperty() : base()
		{
			// Every new object gets a unique key at once; CopyRecord overwrites it when a stored
			// record with an ID is loaded. The setter also calls SetDirtyFlag for this field.
			this.AggregateGroupedPropertyID = System.Guid.NewGuid().ToString();
			this._QualifierValues = new BELLATORAggregateGroupedPropertyValues();
		}

		#region UserDefined Methods

        /// <summary>
        /// Gets the BELLATORGroupPropertyQualifierValue based on the LookUPQualifierID
        /// </summary>
        /// <param name="sLookUpQualifierID"></param>
        /// <returns></returns>
		public BELLATORAggregateGroupedPropertyValues GetGrpPropValuesForQualifierID(string sLookUpQualifierID)
		{
            // An empty child list yields null, while a non-empty list with no match yields an
            // empty collection, so callers must handle both.
            if (_QualifierValues.Count == 0)
                return null;

            BELLATORAggregateGroupedPropertyValues grpPropsQualifierValues = new BELLATORAggregateGroupedPropertyValues();
            // Each child is read as BELLATORSiteGroupPropertyQualifierValue, the item type named
            // in the SymChildData attribute of GroupPptiesQualifierValues.
            foreach (BELLATORSiteGroupPropertyQualifierValue loopObj in _QualifierValues)
			{
                if (loopObj.LookUpQualifierID == sLookUpQualifierID)
				{
                    grpPropsQualifierValues.Add(loopObj);
				}
			}
            return grpPropsQualifierValues;
		}

		#endregion

		#region Data Fields
		
		/// <summary>
		/// Gets or sets the AggregateGroupedPropertyID of the object.
		/// </summary>
        [SymDataField("AggregateGroupedPropertyID", "AggregateGroupedPropertyID", "AggregateGroupedPropertyID", false, 0, DisplayTypes.Visible, DisplayEditTypes.NonEditable)]
        [SymKeyField("AggregateGroupedPropertyID")]
		public string AggregateGroupedPropertyID
		{
			get{return _propID;}
			set
			{
				_propID = value;
				SetDirtyFlag("AggregateGroupedPropertyID");
			}
		}


		/// <summary>
		/// Gets or sets the Name of the object.
		/// </summary>
        [SymDataField("AttributeName", "AttributeName", "SID_ATTRIBUTENAME", true, 0, DisplayTypes.Visible, DisplayEditTypes.Editable, 0.4)]
        public string AttributeName
		{
			get{return _name;}
			set
			{
				// The previous name is handed to MarkForUpdation only when it is non-empty, so the
				// first assignment on a new object, where the field is still empty, records no
				// update. Renaming "A" to "B", for example, passes "A" with the current tick
				// count.
				if(_name != "" && _name != null)
				{
					MarkForUpdation("AttributeName", "AttributeName",
						DateTime.Now.Ticks, _name);
				}
				_name = value;
				SetDirtyFlag("AttributeName");
			}
		}


		/// <summary>
		/// Gets or sets the Description of the object.
		/// </summary>
        [SymDataField("AttributeDescription", "AttributeDescription", "SID_ATTRIBUTEDESC", true, 1, DisplayTypes.Visible, DisplayEditTypes.Editable, 0.5)]
        public string AttributeDescription
		{
			get{return _description;}
			set
			{
				// Same rule as AttributeName: a prior non-empty description is recorded before it
				// is replaced.
				if(_description != "" && _description != null)
				{
					MarkForUpdation("AttributeDescription", "AttributeDescription",
						DateTime.Now.Ticks, _description);
				}
				_description = value;
				SetDirtyFlag("AttributeDescription");
			}
		}

        [SymDataField("HistTagID", "HistTagID", "SID_HISTTAG", true, 2, DisplayTypes.Visible, DisplayEditTypes.NonEditable)]
		public string HistTagID
		{
			get{return this._histTagID;}
			set
			{
				// The old tag is recorded like the other fields, but no SetDirtyFlag call follows
				// the assignment.
				if(_histTagID != "" && _histTagID != null)
				{
					MarkForUpdation("HistTagID", "HistTagID",
						DateTime.Now.Ticks, _histTagID);
				}
				_histTagID = value;
			}
		}


		/// <summary>
		/// Gets or sets the AggregatePropertyID of the object.
		/// </summary>
        [SymDataField("AggregatePropertyID", "AggregatePropertyID", "AggregatePropertyID", false, (int)DisplayColumns.THREE, DisplayTypes.Visible, DisplayEditTypes.Editable)]
        [SymForeignKeyField("AggregatePropertyID", typeof(BELLATORAggregateProperties), "Name", "ID")]
		public string AggregatePropertyID
		{
			get{return _componentID;}	
			set
			{
				// Stores the value only, with no MarkForUpdation and no SetDirtyFlag call.
				_componentID = value ;	
			}
		}

		/// <summary>
		/// Gets or sets the UOM of the object.
		/// </summary>
        [SymDataField("UOM", "UOM", "SID_UOMNAME", true, 3, DisplayTypes.ReadOnly,DisplayEditTypes.Editable, 0.4)]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID")]
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        public string  UOM
		{
			get{return _uom;}
			set
			{
				if(_uom != "" && _uom != null)
				{
					MarkForUpdation("UOM", "UOM",
						DateTime.Now.Ticks, _uom);
				}
                _uom = value;
				SetDirtyFlag("UOM");
			}
		}

		/// <summary>
		/// Gets or sets the UOMType of the object.
		/// </summary>
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        [SymDataField("UOMTypeID", "UOMTypeID", "SID_UOMTYPE", true, 4, DisplayTypes.ReadOnly, DisplayEditTypes.Editable, 0.4)]
        public string UOMTypeID
		{
			get{return _uomTypeID;}
			set
			{
				if(_uomTypeID != "" && _uomTypeID != null)
				{
					MarkForUpdation("UOMTypeID", "UOMTypeID",
						DateTime.Now.Ticks, _uomTypeID);
				}
				_uomTypeID = value;
				SetDirtyFlag("UOMTypeID");
			}
		}


		/// <summary>
		/// Gets or sets the ModeID of the object for site component.
		/// </summary>
        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 5, DisplayTypes.Checkbox, DisplayEditTypes.Editable, 0.2)]
        public bool ModeID
		{
			get{return _modeID;}
			set
			{
				// Unlike the string setters, there is no emptiness test. Every assignment,
				// including the one in CopyRecord and one that keeps the same value, passes the
				// previous flag to MarkForUpdation.
				MarkForUpdation("ModeID", "ModeID",
					DateTime.Now.Ticks, _modeID);

				_modeID = value;
				SetDirtyFlag("ModeID");
			}
		}

		/// <summary>
		/// Gets or sets the LookUpPropertiesID of the object for site component.
		/// </summary>
        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 11, DisplayTypes.Visible, DisplayEditTypes.Editable, 0.2)]
        public string LookUpPropertiesID
		{
			get{return _lookUpPropertiesID;}
			set
			{
				// Part of the composite key the collection builds when the item is added, so
				// changing it later does not update that key.
				_lookUpPropertiesID = value;
				SetDirtyFlag("LookUpPropertiesID");
			}
		}

		/// <summary>
		/// Gets or sets the PropertyID of the object.
		/// </summary>
        [SymDataField("PropertyID", "PropertyID", "PropertyID", false, 2, DisplayTypes.Visible, DisplayEditTypes.Editable, 0.5)]
        public string PropertyID
		{
			get{return _propertyID;}
			set
			{
				_propertyID = value;
				SetDirtyFlag("PropertyID");
			}
		}
		
		/// <summary>
		/// Gets or sets the Qualifier Value Properties of the Object.
		/// </summary>
		[SymChildData("AggregateGroupedPropertyID", typeof(BELLATORAggregateGroupedPropertyValues),
			 "SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID",
			 typeof(BELLATORSiteGroupPropertyQualifierValue))]
		public BELLATORAggregateGroupedPropertyValues GroupPptiesQualifierValues
		{
			get{ return this._QualifierValues;}
			set{this._QualifierValues = value;}
		}

		/// <summary>
		/// Gets or sets the UserID of the object.
		/// </summary>
		[SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Visible, DisplayEditTypes.NonEditable)]
		[SymUserField("UID")]
		public string UserID
		{
			get{return _userID;}
			set{_userID = value;}
		}

		/// <summary>
		/// Gets or sets the TimeID of the object.
		/// </summary>
		[SymTimeField("TID")]
		[SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Visible, DisplayEditTypes.NonEditable)]
		public string TimeID
		{
			get{return _timeID;}
			set{_timeID = value;}
		}

		/// <summary>
		/// Gets or sets the MasterPropID of the object.
		/// </summary>
		[SymDataField("MasterPropID", "MasterPropID", "MasterPropID", false, 14, DisplayTypes.ReadOnly, DisplayEditTypes.Editable, 0.4)]
		public string MasterPropID
		{
			get{return _masterPropertyID;}
			set
			{
				_masterPropertyID = value;
				SetDirtyFlag("MasterPropID");
			}
		}

		#endregion

		#region IProperty Members

		/// <summary>
		/// IProperty maps its name to AttributeName and its ID to LookUpPropertiesID, not to
		/// AggregateGroupedPropertyID.
		/// </summary>
		public string GetName()
		{
			return this.AttributeName;
		}

		public string GetID()
		{
			return this.LookUpPropertiesID;
		}

		public string GetMasterPropertyID()
		{
			return this.MasterPropID;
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
			return this.UOMTypeID;
		}
		public string GetUOM()
		{
			return this.UOM;
		}
		public string GetUIUOMID()
		{
            return null;
		}
		/// <summary>
		/// Returns PropertyID, the value that FilterGroupPropertiesByPropertyType in the collection
		/// compares against.
		/// </summary>
		public string GetPropertyType()
		{
			return this.PropertyID;
		}
		public bool GetModeDefinition()
		{
			return false;
		}
		public void SetRecorded(bool recordedState)
		{
		}
		public void SetTrended(bool trendedState)
		{
		}
		public CustomCollection GetPropertyValues()
		{
			return null;
		}
		public CustomCollection GetGroupProperties()
		{
			return null;
		}
		public BaseObject GetPropertyValueForMode(string Mode)
		{
			return null;
		}

		public bool GetTrended()
		{
			return false;
		}

		private EventHandler _isTrendedChanged;
		public event EventHandler IsTrendedChanged
		{
			add
			{
				// Lock-free add: take the current delegate, build the combined one and store it
				// with CompareExchange only if the field still holds what was read. If another
				// thread changed it meanwhile, tmp differs from prev and the loop retries with the
				// newer value.
				EventHandler prev;
				EventHandler tmp = _isTrendedChanged;
                do { prev = tmp; tmp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _isTrendedChanged, (EventHandler)System.Delegate.Combine(prev, value), prev); } while (tmp != prev);
			}
			remove
			{
				// Same compare-and-retry loop as add, using Delegate.Remove.
				EventHandler prev;
				EventHandler tmp = _isTrendedChanged;
                do { prev = tmp; tmp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _isTrendedChanged, (EventHandler)System.Delegate.Remove(prev, value), prev); } while (tmp != prev);
			}
		}


		private EventHandler _isTrackedChanged;
		public event EventHandler IsTrackedChanged
		{
			add
			{
				EventHandler prev;
				EventHandler tmp = _isTrackedChanged;
                do { prev = tmp; tmp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _isTrackedChanged, (EventHandler)System.Delegate.Combine(prev, value), prev); } while (tmp != prev);
			}
			remove
			{
				EventHandler prev;
				EventHandler tmp = _isTrackedChanged;
                do { prev = tmp; tmp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _isTrackedChanged, (EventHandler)System.Delegate.Remove(prev, value), prev); } while (tmp != prev);
			}
		}


		public bool GetIsTrackedValue()
		{
			return false;
		}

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

		#region BaseObject Members

		/// <summary>
		/// Columns holding DBNull are skipped, so those fields keep their defaults or earlier
		/// values. Assignment goes through the setters, so loading into an object whose fields are
		/// already non-empty passes those old values to MarkForUpdation. ModeID does so every time.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
			if(drec["AggregateGroupedPropertyID"] != System.DBNull.Value)this.AggregateGroupedPropertyID = (string)drec["AggregateGroupedPropertyID"];
			// On a fresh object, AttributeName, AttributeDescription, UOM and UOMTypeID are still
			// empty, so their setters record no update here.
			if(drec["AttributeName"] != System.DBNull.Value)this.AttributeName = (string)drec["AttributeName"];
			if(drec["AttributeDescription"] != System.DBNull.Value) this.AttributeDescription = (string)drec["AttributeDescription"];
			if(drec["AggregatePropertyID"] != System.DBNull.Value)this.AggregatePropertyID = (string)drec["AggregatePropertyID"];
			if(drec["UOMTypeID"] != System.DBNull.Value)this.UOMTypeID = (string)drec["UOMTypeID"];
			if(drec["ModeID"] != System.DBNull.Value)this.ModeID = (bool)drec["ModeID"];
			if(drec["UOM"] != System.DBNull.Value)this.UOM = (string)drec["UOM"];
			if(drec["LookUpPropertiesID"] != System.DBNull.Value)this.LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
			if(drec["PropertyID"] != System.DBNull.Value)this.PropertyID = (string)drec["PropertyID"];
			if(drec["HistTagID"] != System.DBNull.Value)this.HistTagID = (string)drec["HistTagID"];
			if(drec["MasterPropID"] != System.DBNull.Value)this.MasterPropID = (string)drec["MasterPropID"];
			if(drec["UID"] != System.DBNull.Value)this.UserID = (string)drec["UID"];
			if(drec["TID"] != System.DBNull.Value)this.TimeID = (string)drec["TID"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			DateTime Now;
			string date;

			foreach(IDataParameter mParam in IParams)
			{
				switch (mParam.ParameterName.Replace("@",""))
				{
					case "AggregateGroupedPropertyID":
						mParam.Value = this.AggregateGroupedPropertyID;
						break;
					case "AttributeName":
						mParam.Value = this.AttributeName;
						break;
					case "AttributeDescription":
						mParam.Value = this.AttributeDescription;
						break;
					case "AggregatePropertyID":
						mParam.Value = this.AggregatePropertyID;
						break;
					case "UOMTypeID":
						mParam.Value = this.UOMTypeID;
						break;
					case "ModeID":
						mParam.Value = this.ModeID;
						break;
					case "UOM":
						mParam.Value = this.UOM;
						break;
					case "LookUpPropertiesID":
						mParam.Value = this.LookUpPropertiesID;
						break;
					case "PropertyID":
						mParam.Value = this.PropertyID;
						break;
					case "HistTagID":
						mParam.Value = this.HistTagID;
						break;
					case "MasterPropID":
						mParam.Value = this.MasterPropID;
						break;

                    // TID gets the current local time as text in the month-day-year, 24-hour form
                    // of the format string, not the TimeID field. UID has no case, so UserID is
                    // not written by this switch.
                    case "TID":
                        Now = DateTime.Now;
                        date = Now.ToString("MM-dd-yyyy HH:mm:ss");
                        mParam.Value = date;
                        break;
				}
				// Runs for every parameter, matched or not, so any null is sent as DBNull, whether
				// it comes from a field such as an unset HistTagID or from an untouched parameter.
				if (mParam.Value == null) mParam.Value = System.DBNull.Value;
			}
		}		

        #endregion

    }
}
