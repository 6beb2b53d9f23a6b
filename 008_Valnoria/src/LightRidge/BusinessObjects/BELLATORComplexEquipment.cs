/*
 * Loads and writes named complex-equipment rows of the ComplexEquipment table, each with a
 * description, an on/off flag and user and time stamps, and groups them in a typed collection.
 * CopyRecord loads a data record through the property setters, and SetData fills command
 * parameters matched by name with "@" removed. The Equipment property carries a child-data
 * attribute tying a ComplexEquipGroupings item to this record through ComplexEquipID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("ComplexEquipment")]
	public class BELLATORComplexEquipment : BaseObject
	{
		#region Private Fields
		private string _complexEquipID;
		private string _name;
		private string _roleDescription;
		private string _cEOnOffFlag;
		private BELLATORComplexEquipGrouping _equipment = new BELLATORComplexEquipGrouping();
		#endregion
		#region Constructor
		public BELLATORComplexEquipment()
		{
			// A new record gets a fresh GUID as ComplexEquipID, the field the key attribute names.
			this.ComplexEquipID=System.Guid.NewGuid().ToString();
			this._equipment = new BELLATORComplexEquipGrouping();
		}
		#endregion
		#region Public Properties
		[SymKeyField("ComplexEquipID")]
		[SymDataField("ComplexEquipID", "ComplexEquipID", "ComplexEquipment ID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable, 0.2)]
		public  string ComplexEquipID 
		{
			get
			{				
				return this._complexEquipID;
			}
			set
			{
				this._complexEquipID=value;
				SetDirtyFlag("ComplexEquipID");
			}
		}
		
		
		[SymDataField("Name", "Name", "SID_NAME", true, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.Editable, 0.2)]
		public  string Name 
		{
			get
			{				
				return this._name;
			}
			set
			{
							
				// Before overwriting, Name and Description pass a previous non-empty value to
				// MarkForUpdation with the current tick count. CEOnOffFlag below only calls
				// SetDirtyFlag.
				if(this._name!=null && this._name!="" )
				{
					string sOldValue=this._name;
					this.MarkForUpdation("Name","Name",DateTime.Now.Ticks, sOldValue);
				}
				this._name=value;
				SetDirtyFlag("Name");
			}
		}
		
		
		[SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.Editable, 0.2)]
		public  string Description 
		{
			get
			{				
				return this._roleDescription;
			}
			set
			{
							
				if(this._roleDescription!=null && this._roleDescription!="" )
				{
					string sOldValue=this._roleDescription;
					this.MarkForUpdation("Description","Description",DateTime.Now.Ticks, sOldValue);
				}
				this._roleDescription=value;
				SetDirtyFlag("Description");
			}
		}
		
		
		[SymDataField("CEOnOffFlag", "CEOnOffFlag", "CEOnOffFlag", false, 2, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.Editable, 0.2)]
		public  string CEOnOffFlag 
		{
			get
			{				
				return this._cEOnOffFlag;
			}
			set
			{
				this._cEOnOffFlag=value;
				SetDirtyFlag("CEOnOffFlag");
			}
		}
		
		
		/// <summary>
		/// The attribute links the grouping type to this record by ComplexEquipID on both sides.
		/// Each instance starts with its own grouping object, which has its own new GUID.
		/// </summary>
		[SymChildData("ComplexEquipID",typeof(BELLATORComplexEquipGrouping), "ComplexEquipID", "ComplexEquipID", typeof(BELLATORSiteComponentAdditionalInformation)) ]
		public BELLATORComplexEquipGrouping Equipment 
		{ 
			get { return _equipment; }
			set{ _equipment = value;}
		}
		
		
		/// <summary>
		/// Unlike the data properties above, the UserID and TimeID setters call no SetDirtyFlag.
		/// </summary>
		[SymUserField("UID")]
		[SymDataField("UID", "UserID", "User ID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string UserID
		{
			get
			{
				return this._userID;
			}
			set
			{
				this._userID = value;
			}
		}
		
		[SymTimeField("TID") ]
		[SymDataField("TID", "TimeID", "Time ID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string TimeID 
		{
			get
			{				
				return this._timeID;
			}
			set
			{
				this._timeID=value;
			}
		}
		#endregion
		#region Private Members
		/// <summary>
		/// Both stamps start as "" rather than null, so a record that was never loaded reports ""
		/// for them.
		/// </summary>
		private string _userID = "";
		private string _timeID = "";
		#endregion
		#region Abstract Methods
		public override void CopyRecord(IDataRecord drec)
		{						
			if(drec["ComplexEquipID"] != System.DBNull.Value )
				this.ComplexEquipID =(string) drec["ComplexEquipID"];
			if(drec["Name"] != System.DBNull.Value )
				this.Name =(string) drec["Name"];
			if(drec["Description"] != System.DBNull.Value )
				this.Description =(string) drec["Description"];
			if(drec["CEOnOffFlag"] != System.DBNull.Value )
				this.CEOnOffFlag =(string) drec["CEOnOffFlag"];
			// The UID and TID columns feed UserID and TimeID, matching the column names in their
			// SymDataField attributes.
			if(drec["UID"] != System.DBNull.Value)
				this.UserID = (string)drec["UID"];
			if(drec["TID"]!= System.DBNull.Value)
				this.TimeID=(string)drec["TID"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter param in IParams)
			{
				string ParamName=param.ParameterName.Replace("@","");
				switch(ParamName)
				{
					case "ComplexEquipID":
						param.Value=this.ComplexEquipID;
						break;
					case "Name":
						param.Value=this.Name;
						break;
					case "Description":
						param.Value=this.Description;
						break;
					case "CEOnOffFlag":
						param.Value=this.CEOnOffFlag;
						break;
					// The TID parameter never takes TimeID. It gets the local time at the moment
					// SetData runs, formatted month-day-year with a 24-hour clock such as
					// 14:05:09. There is no UID case, so a UID parameter keeps its prior value, or
					// DBNull if that was null.
					case "TID":
						DateTime time=System.DateTime.Now;
						string timestr=time.ToString("MM-dd-yyyy HH:mm:ss");
						param.Value=timestr;
						break;
				}
				if(param.Value == null)
					param.Value = System.DBNull.Value;
			}
		}
		#endregion
	}

	public class BELLATORComplexEquipments:CustomCollection
	{
		#region Constuctor
		public BELLATORComplexEquipments()
			: base()
		{
			// The collection adds only the element type and typed casts. GetChanges casts the base
			// result back to this class.
			this.ItemType = typeof(BELLATORComplexEquipment);
            
		}
		#endregion

		#region Public Properties
		public BELLATORComplexEquipment this[int index]
		{
			get
			{
				return (BELLATORComplexEquipment)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		#endregion

		#region Public Methods
		public BELLATORComplexEquipments GetChanges()
		{
			return (BELLATORComplexEquipments)base.GetChanges();
		}
		#endregion
	}
}
