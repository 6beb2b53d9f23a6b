/*
 * Represents one site component row of the SiteComponents table, with attributes that tell the
 * shared persistence layer which column, key, foreign key and child collection each property maps
 * to. Most persisted setters pass the old value to MarkForUpdation before storing the new one,
 * then flag the column through SetDirtyFlag, so edits are tracked per column. CopyRecord fills the
 * object from a data record through those same setters, and SetData copies the current values into
 * command parameters by column name. Properties, additional information and the two history
 * mapping sets are declared as child data through SymChildData attributes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Valnoria.BusinessObjects;


namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Class to represent Plant Component object
	/// </summary>
	[SymDataTable("SiteComponents")]
	public class BELLATORSiteComponent : BaseObject, IComponent
	{
		private string _siteComponentID;
		private string _name;
		private string _peaID;
		private string _description;
		private string _equipmentTag;
		private string _plantMeterTag;
		private string _comments;
		private string _masterComponentType;
		private string _unit;
		private DateTime _effectivePlantTime;
		BELLATORSiteComponentAdditionalInformations _addtionalInfo;

		private int _internalSortIndex;
		private bool _isDynamic=false;

		BELLATORSiteComponentProperties _properties = new BELLATORSiteComponentProperties();
		BELLATORHistPropCompPropMappings _histMappings = new BELLATORHistPropCompPropMappings();
		BELLATORCompPropHistPropMappings _writeHisMaps = new BELLATORCompPropHistPropMappings();
		string _userID = "";
		string _timeID = "";

		/// <summary>
		/// Lookup of properties keyed by PropertyID; only _properties_ItemAdded writes to it, and
		/// it keeps the first property seen for each ID.
		/// </summary>
		Dictionary<string, BELLATORSiteComponentProperty> _masterPropHash = new Dictionary<string, BELLATORSiteComponentProperty>();

		/// <summary>
		/// Each new instance gets a fresh GUID string as its key and empty child collections;
		/// CopyRecord overwrites the key when a stored row is loaded. The key is assigned through
		/// the property, so it is flagged dirty at once.
		/// </summary>
		public BELLATORSiteComponent()
		{
			SiteComponentID = Guid.NewGuid().ToString();
			_properties = new BELLATORSiteComponentProperties();
			_addtionalInfo = new BELLATORSiteComponentAdditionalInformations();
			_histMappings  = new BELLATORHistPropCompPropMappings();
		}

		[SymDataField("SiteComponentID", "SiteComponentID", "Site Component ID", false, 0,  Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.CustomEdit)]
		[SymKeyField("SiteComponentID")]
		public string SiteComponentID
		{
			get
			{ return _siteComponentID; }
			set
			{
				_siteComponentID = value;
				SetDirtyFlag("SiteComponentID");
			}
		}


		[SymDataField("Name", "Name", "SID_PLANTITEM", true, 0,  Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit, true)]
		public string Name
		{
			get
			{ return _name; }
			set
			{
				// A null or empty old value is not recorded, so the first assignment, such as
				// during CopyRecord on a new object, only flags the column dirty; later changes
				// pass the old name to MarkForUpdation with the current tick count.
				if(_name != null && _name != "")
				{
					MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
				}
				_name = value;
				SetDirtyFlag("Name");
			}
		}


		[SymDataField("PEAID", "PEAID", "PEAID", false, 0,  Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit, true)]
		public string PEAID
		{
			get
			{ return _peaID; }
			set
			{
				_peaID = value;
				SetDirtyFlag("PEAID");
			}
		}
		[SymDataField("ComponentTypeID", "MasterComponentType", "SID_MASTERPLANTITEM", true, 1,  Valnoria.Globals.Enums.DisplayTypes.ptComboBox, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit, true)]
		[SymForeignKeyField("ComponentTypeID", typeof(BELLATORMasterComponents), "ComponentName", "ID", "MasterComponentType")]
		public string MasterComponentType
		{
			get
			{ return _masterComponentType; }
			set
			{
				// Assigning the current value again does nothing, so no change is recorded and the
				// column is not flagged; the Name, Description, EquipmentTag and Comments setters
				// lack this check and record and flag even an unchanged value.
				if (value != this._masterComponentType)
				{
					if (_masterComponentType != null && _masterComponentType != "")
					{
						MarkForUpdation("ComponentTypeID", "MasterComponentType", DateTime.Now.Ticks, _masterComponentType);
					}
					_masterComponentType = value;
					SetDirtyFlag("ComponentTypeID");
				}
			}
		}

		[SymDataField("PlantUnit", "PlantUnit", "SID_LEVEL", true, 1,  Valnoria.Globals.Enums.DisplayTypes.ptComboBox, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit)]
		[SymForeignKeyField("PlantUnit", typeof(BELLATORLevels), "Name", "LevelID")]
		public string PlantUnit
		{
			get
			{ return _unit; }
			set
			{
				if (value != this._unit)
				{
					if (_unit != null && _unit != "")
					{
						MarkForUpdation("PlantUnit", "PlantUnit", DateTime.Now.Ticks, _unit);
					}
					_unit = value;
					SetDirtyFlag("PlantUnit");
				}
			}
		}

		[SymDataField("Description", "Description", "SID_DESCRIPTION", true, 2,  Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit)]
		public string Description
		{
			get
			{ return _description; }
			set
			{
				if(_description != null && _description != "")
				{
					MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
				}
				_description = value;
				// Subscribers to CollectionChanged are told after the new text is stored and
				// before the column is flagged dirty; no other setter raises this event.
				if(bo != null) bo(this, "CollectionChanged");
				SetDirtyFlag("Description");
			}
		}

		[SymDataField("Tag", "EquipmentTag", "SID_EQUIPTAG", true, 3,  Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit)]
		public string EquipmentTag
		{
			get
			{ return _equipmentTag; }
			set
			{
				if(_equipmentTag != null && _equipmentTag != "")
				{
					MarkForUpdation("Tag", "EquipmentTag", DateTime.Now.Ticks, _equipmentTag);
				}
				_equipmentTag = value;
				SetDirtyFlag("Tag");
			}
		}
		[SymDataField("Comments","Comments", "SID_COMMENTS", true, 5, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit)]
		public string Comments
		{
			get
			{ return _comments; }
			set
			{
				if(_comments != null && _comments != "")
				{
					MarkForUpdation("Comments", "Comments", DateTime.Now.Ticks, _comments);
				}
				_comments = value;
				SetDirtyFlag("Comments");
			}
		}


		[SymDataField("InternalSortIndex","InternalSortIndex", "InternalSortIndex", false, 50, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.CustomEdit)]
		public int InternalSortIndex
		{
			get
			{ return _internalSortIndex; }
			set
			{
				_internalSortIndex = value;
				SetDirtyFlag("InternalSortIndex");
			}
		}


			
		[SymDataField("EffectivePlantTime","EffectivePlantTime", "SID_EFFECTIVEPLANTTIME", true, 6, Valnoria.Globals.Enums.DisplayTypes.ptDate,  Valnoria.Globals.Enums.DisplayEditTypes.FormEdit,0.2)]
		public DateTime EffectivePlantTime
		{
			get
			{ return _effectivePlantTime; }
			set
			{
				// Unlike the string setters, the previous value is recorded on every assignment,
				// even the first, when it is still the default DateTime, and it is passed as the
				// text from ToString.
				MarkForUpdation("EffectivePlantTime", "EffectivePlantTime", DateTime.Now.Ticks, _effectivePlantTime.ToString());
				_effectivePlantTime = value;
				SetDirtyFlag("EffectivePlantTime");
			}
		}
		/// <summary>
		/// Held only in memory: it has no SymDataField and is neither read by CopyRecord nor
		/// written by SetData.
		/// </summary>
		public bool IsDynamic
		{
			get { return _isDynamic; }
			set { _isDynamic = value; }
		}


		/// <summary>
		/// GetPropertyFromMasterPropID and GetProperties both read this collection.
		/// </summary>
		[SymChildData("SiteComponentID", typeof(BELLATORSiteComponentProperties), "ComponentID", "ComponentID", typeof(BELLATORSiteComponentProperty))]
		public BELLATORSiteComponentProperties Properties
		{
			get { return _properties; }
			set{ this._properties = value; }
		}

		[SymChildData("SiteComponentID", typeof(BELLATORSiteComponentAdditionalInformations), "ComponentID", "ComponentID", typeof(BELLATORSiteComponentAdditionalInformation))]
		public BELLATORSiteComponentAdditionalInformations AdditionaInfo
		{
			get { return _addtionalInfo; }
			set { this._addtionalInfo = value; }
		}

		[SymChildData("SiteComponentID", typeof(BELLATORHistPropCompPropMappings), "ComponentID", "ComponentID")]
		public BELLATORHistPropCompPropMappings HisMaps
		{
			get { return _histMappings; }
			set{ this._histMappings = value; }
		}
		
		[SymChildData("SiteComponentID", typeof(BELLATORCompPropHistPropMappings), "ComponentID", "ComponentID")]
		public BELLATORCompPropHistPropMappings WriteHisMaps
		{
			get { return _writeHisMaps; }
			set{ this._writeHisMaps = value; }
		}

		/// <summary>
		/// UserID and TimeID are stored without being flagged dirty.
		/// </summary>
		[SymDataField("UID", "UserID", "User ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.CustomEdit)]
		[SymUserField("UID")]
		public string UserID
		{
			get { return _userID; }
			set { this._userID = value; }
		}

		[SymTimeField("TID")]
		[SymDataField("TID", "TimeID", "Time ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.CustomEdit)]
		public string TimeID
		{
			get { return _timeID; }
			set { this._timeID = value; }
		}

		// BaseObject abstract method implementations
		public override void CopyRecord(IDataRecord drec)
		{
			// Each column is copied only when it is not DBNull, so a null column leaves the
			// existing value, such as the constructor's GUID key, in place. Values pass through
			// the property setters, so loading flags every copied column dirty and, on an object
			// that already held values, records the old ones. The casts expect the stored types
			// exactly; an InternalSortIndex column of a numeric type other than int throws
			// InvalidCastException.
			if(drec["SiteComponentID"] != DBNull.Value)
				SiteComponentID = (string) drec["SiteComponentID"];
			if(drec["Name"] != DBNull.Value)
				Name = (string) drec["Name"];
			if(drec["PEAID"] != DBNull.Value)
				PEAID = (string) drec["PEAID"];
			if(drec["ComponentTypeID"] != DBNull.Value)
				MasterComponentType = (string) drec["ComponentTypeID"];
			if(drec["PlantUnit"] != DBNull.Value)
				PlantUnit = (string) drec["PlantUnit"];
			if(drec["Description"] != DBNull.Value)
				Description = (string) drec["Description"];
			if(drec["Tag"] != DBNull.Value)
				EquipmentTag = (string) drec["Tag"];
			if(drec["Comments"] != DBNull.Value)
				Comments = (string) drec["Comments"];
			// The date is converted by SymConverter from whatever runtime type the record holds
			// into DateTime, rather than cast directly.
			if(drec["EffectivePlantTime"] != DBNull.Value)
				EffectivePlantTime = (DateTime) SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], EffectivePlantTime.GetType());
			if(drec["InternalSortIndex"] != DBNull.Value)
				InternalSortIndex =  (int) drec["InternalSortIndex"];
			if(drec["UID"] != DBNull.Value)
				UserID = (string)drec["UID"];
			if(drec["TID"] != DBNull.Value)
				TimeID = (string)drec["TID"];

		}
		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
				switch (param.ParameterName.Replace("@", ""))
				{
					case "SiteComponentID":
						param.Value = SiteComponentID;
						break;
					case "Name":
						param.Value = Name;
						break;
					case "PEAID":
						param.Value = PEAID;
						break;
					case "ComponentTypeID":
						param.Value = MasterComponentType;
						break;
					case "PlantUnit":
						param.Value = PlantUnit;
						break;
					case "Description":
						
						param.Value = Description;
						break;
					case "Tag":
						param.Value = EquipmentTag;
						break;
					case "Comments":
						param.Value = Comments;
						break;
					case "EffectivePlantTime":
						// The date goes out as text produced by SymConverter, the reverse of the
						// conversion CopyRecord applies when reading.
						param.Value = SymConverter.Convert(typeof(DateTime), EffectivePlantTime, typeof(string));
						break;
					case "InternalSortIndex":
						param.Value = InternalSortIndex;
						break;
					// TID is not taken from TimeID: it is stamped with the current local time,
					// formatted as month-day-year with a 24-hour time, each time SetData runs.
					case "TID":						
						DateTime m_dtcur = System.DateTime.Now;
						String s_converted_date_time = m_dtcur.ToString("MM-dd-yyyy HH:mm:ss");
						param.Value = s_converted_date_time;						
						break;
				}
				if(param.Value == null)
					param.Value = DBNull.Value;
			}
			
		}

		#region IComponent Members
		// Search a particular property object form the properties collection
		public BELLATORSiteComponentProperty GetPropertyFromMasterPropID(string masterPropID)
		{
			// Scans the properties in order and returns the first whose PropertyID equals
			// masterPropID by ordinal string comparison; a null or empty collection, or no match,
			// yields null.
			BELLATORSiteComponentProperty component=null;
			if (Properties!= null && Properties.Count > 0 )
			{
				for(int c=0; c < Properties.Count; c++)
				{
					BELLATORSiteComponentProperty property = Properties[c];
					if (property.PropertyID==masterPropID)
					{
						component = property;
						break;
					}
				}
				return component;
			}
			else 
				return component;
		}

		/// <summary>
		/// Adds the sender to _masterPropHash under its PropertyID unless that ID is already
		/// present; any exception, such as from a sender that is not a property, is swallowed.
		/// </summary>
		void _properties_ItemAdded(object sender, EventArgs e)
		{
			BELLATORSiteComponentProperty prp = sender as BELLATORSiteComponentProperty;
			try
			{
				if(!_masterPropHash.ContainsKey(prp.PropertyID)) _masterPropHash.Add(prp.PropertyID, prp);
			}
			catch { }
		}

		#endregion

		#region ICollectionChanged Event 

		/// <summary>
		/// Backing delegate for the CollectionChanged event; the explicit add and remove accessors
		/// combine handlers on it, and the Description setter invokes it directly.
		/// </summary>
		private CollectionChanged bo;

		public event CollectionChanged CollectionChanged
		{
			add
			{
				bo += value;
			}
			remove
			{
				bo -= value;
			}
		}

		#endregion

		#region ICollectionItem Members


		/// <summary>
		/// Returns the Properties collection itself, so changes made through the result affect this
		/// component.
		/// </summary>
		public CustomCollection GetProperties()
		{
			return Properties;
		}

		public string GetName()
		{
			return Name;
		}

		public string GetID()
		{
			return SiteComponentID;
		}

		/// <summary>
		/// The master component ID is the MasterComponentType value, which CopyRecord and SetData
		/// move through the ComponentTypeID column.
		/// </summary>
		public string GetMasterComponentID()
		{
			return MasterComponentType;
		}

		public Type GetObjectType()
		{
			return this.GetType();
		}
	
		#endregion






	}
}
