/*
 * Models a component type read from the ComponentTypes table, and a collection that indexes the
 * types it holds by name and by ID. Each time the base collection raises ItemAdded, the handler
 * files the added item into two dictionaries. The lookup methods read those dictionaries instead
 * of scanning the list, and ClearCache empties them along with the base cache. Every data
 * attribute here is non-editable, no key attribute is declared, and no setter calls SetDirtyFlag.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;


namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("ComponentTypes") ]
	public class BELLATORComponentType : BaseObject
	{	
		#region Constructor
		public BELLATORComponentType()
		{
			// No GUID is generated, so ID stays null until it is set or loaded. MasterComponentObj
			// has no data attribute and is neither read in CopyRecord nor written in SetData.
			_masterComponents = new BELLATORMasterComponents();
		}		
		#endregion
		#region Public Properties		
		[SymDataField("ID", "ID", " ID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable, 0.2)]
		public string ID 
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}
		
		
		[SymDataField("Name", "Name", "SID_NAME", true, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable, 0.2)]
		public string Name 
		{
			get
			{
				return this._name;
			}
			set
			{							
				// Name and Description pass a previous non-empty value to MarkForUpdation with the
				// current tick count, but neither setter calls SetDirtyFlag.
				if(this._name!=null && this._name!="" )
				{
					string sOldValue=this._name;
					this.MarkForUpdation("Name","Name",DateTime.Now.Ticks, sOldValue);
				}
				this._name = value;
			}
		}
		
		
		[SymDataField("Description", "Description", "SID_DESCRIPTION", true, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable, 0.2)]
		public string Description 
		{
			get
			{
				return this._descrption;
			}
			set
			{							
				if(this._descrption!=null && this._descrption!="" )
				{
					string sOldValue=this._descrption;
					this.MarkForUpdation("Description","Description",DateTime.Now.Ticks, sOldValue);
				}
				this._descrption = value;
			}
		}
		
		
		[SymUserField("UID")]
		[SymDataField("UID", "UserID", "User ID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public string UserID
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
		public string TimeID 
		{
			get
			{
				return this._timeID;
			}
			set
			{
				this._timeID = value;
			}
		}
		
		public BELLATORMasterComponents MasterComponentObj
		{ 
			get { return _masterComponents; }
			set { _masterComponents = value; }
		}
		
		#endregion
		#region Overriden Methods
		public override void CopyRecord(IDataRecord drec)
		{
			
			// Only non-DBNull columns are copied, through the setters, so loading a Name into a
			// fresh object calls no MarkForUpdation.
			if(drec["ID"] != System.DBNull.Value)
				this.ID = (string)drec["ID"];
			if(drec["Name"] != System.DBNull.Value)
				this.Name = (string)drec["Name"];
			if(drec["Description"] != System.DBNull.Value)
				this.Description = (string)drec["Description"];
			if(drec["UID"] != System.DBNull.Value)
				this.UserID = (string)drec["UID"];
			if(drec["TID"] != System.DBNull.Value)
				this.TimeID = (string)drec["TID"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter param in IParams)
			{
				string ParamName=param.ParameterName.Replace("@","");
				switch(ParamName)
				{
					case "ID":
						param.Value=this.ID;
						break;
					case "Name":
						param.Value = this.Name;
						break;
					case "Description":
						param.Value = this.Description;
						break;
					// TID is stamped with the current local time in month-day-year, 24-hour form,
					// ignoring TimeID. With no UID case, a UID parameter keeps its prior value, or
					// becomes DBNull if that was null.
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
		#region Private Fields		
		private string _id;
		private string _name;
		private string _descrption;
		private BELLATORMasterComponents _masterComponents;
		private string _userID = "";
		private string _timeID = "";
		#endregion
	}

	public class BELLATORComponentTypes:CustomCollection
	{
		#region Constuctor
		public BELLATORComponentTypes()
			: base()
		{
			this.ItemType = typeof(BELLATORComponentType);
			// The handler is attached in the constructor so that every item the base reports as
			// added reaches both lookup dictionaries.
			this.ItemAdded +=new EventHandler(BELLATORComponentTypes_ItemAdded);
		}
		#endregion
		#region Public Properties
		public BELLATORComponentType this[int index]
		{
			get
			{
				return (BELLATORComponentType)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		#endregion
		
		#region Public Members
		public BELLATORComponentTypes GetChanges()
		{
			return (BELLATORComponentTypes)base.GetChanges();
		}
		
		public BELLATORComponentType GetComponentTypeByName(string name)
		{
			// A null name is answered with null, like an unknown name, before ContainsKey could
			// throw on it. Lookups are case-sensitive under the default string comparer.
			if(name != null && _compTypeFinder.ContainsKey(name))
			{
				return _compTypeFinder[name];
			}
			return null;
		}
		
		public BELLATORComponentType GetComponentTypeByID(string ID)
		{
			if(ID != null && _compTypeFinderByID.ContainsKey(ID))
			{
				return _compTypeFinderByID[ID];
			}
			return null;
		}
		
		/// <summary>
		/// Both indexes are emptied along with the base cache. They refill only as items are added
		/// again.
		/// </summary>
		public override void ClearCache()
		{
			base.ClearCache();
			if(this._compTypeFinder != null)
			this._compTypeFinder.Clear();
			if(this._compTypeFinderByID != null)
			this._compTypeFinderByID.Clear();
		}
		#endregion

		#region Private Members
		/// <summary>
		/// Name and ID indexes filled by the ItemAdded handler. Keys are taken when an item is
		/// added, so a type renamed afterwards is still found under its old key.
		/// </summary>
		private Dictionary<string, BELLATORComponentType> _compTypeFinder = new Dictionary<string,BELLATORComponentType>();
		private Dictionary<string, BELLATORComponentType> _compTypeFinderByID = new Dictionary<string, BELLATORComponentType>();
		#endregion

		#region Callback methods
		private void BELLATORComponentTypes_ItemAdded(object sender, EventArgs e)
		{
			// The base passes the added item as sender. An item with a null Name or ID is skipped
			// for that index. For duplicates, the first item added keeps the key: with two types
			// named "Pump", GetComponentTypeByName returns the earlier one.
			BELLATORComponentType type = sender as BELLATORComponentType;
			if(type.Name != null && !_compTypeFinder.ContainsKey(type.Name))
				_compTypeFinder.Add(type.Name,type);
			if(type.ID != null && !_compTypeFinderByID.ContainsKey(type.ID))
				_compTypeFinderByID.Add(type.ID,type);
		}
		#endregion
	}
}
