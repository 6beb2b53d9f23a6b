/*
 * Maps one row of the UOM table to an object and back. A new object gets a fresh GUID string as
 * its ID, which CopyRecord replaces when the row's ID column is non-null. CopyRecord sends columns
 * through the setters, so Name, Description and Base record their replaced values via
 * MarkForUpdation. SetData later copies the properties into parameters matched by name with '@'
 * stripped. The Type column maps to UOMTypeID, which is tagged as a foreign key into LRRUOMTypes.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("UOM")]
	public class LRRUOM : BaseObject
	{
		#region private members
		private string _id;
		private string _name;
		private string _description;
		private string _uomTypeID;
		private string _multiplier;
		private bool _base;
		#region Audit 
		/// <summary>
		/// User ID
		/// </summary>
		private string _userID = "";

		/// <summary>
		/// Time ID
		/// </summary>
		private string _timeID = "";

		#endregion 		

		#endregion
		#region constructor
		public LRRUOM()
		{
			ID = Guid.NewGuid().ToString();
		}
		#endregion
		#region properties
		[SymKeyField("ID")]
		[SymDataField("ID", "ID", "UOM ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		public string ID
		{
			get { return this._id;}
			set { _id = value; SetDirtyFlag("ID");}
		}
		[SymDataField("Name", "Name", "SID_UOMNAME", true, 0, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string Name
		{
			get { return this._name;}
			set
			{
				// Only a prior non-empty name is passed to MarkForUpdation, along with the current
				// tick count. The first assignment on a new object records nothing.
				if ((_name != null) && (_name != "")) 
				{
					MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
				}
				this._name = value;
				SetDirtyFlag("Name");
			}
		}
		[SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string Description
		{
			get { return this._description;}
			set 
			{
				if ((_description != null) && (_description != "")) 
				{
					MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
				}
				this._description = value;
				SetDirtyFlag("Description");
			}
		}
		[System.ComponentModel.Browsable(true)]
		[SymDataField("Type", "UOMTypeID", "UOM Type", false, 1, DisplayTypes.Linked)]
		[SymForeignKeyField("Type", typeof(LRRUOMTypes), "Name", "ID")]
		public string UOMTypeID
		{
			get { return this._uomTypeID;}
			// Plain assignment: this setter records no prior value and sets no dirty flag.
			set { this._uomTypeID = value;}
		}	
		[SymDataField("Base", "Base", "SID_BASE", true, 2, DisplayTypes.Checkbox, DisplayEditTypes.Textbox)]
		public bool Base
		{
			get { return this._base;}
			set
			{
                // There is no empty check here. Every assignment, including the one CopyRecord
                // makes, passes the previous value to MarkForUpdation, and on a new object that
                // value is false.
                MarkForUpdation("Base", "Base", DateTime.Now.Ticks, _base);
				this._base = value;
				SetDirtyFlag("Base");
			}
		}
		[SymDataField("Multiplier", "Multiplier", "Multiplier", false, 3, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string Multiplier
		{
			get { return this._multiplier;}
			set 
			{ 
				// The multiplier is stored as a string and marked dirty, but its old value is not
				// passed to MarkForUpdation.
				_multiplier = value ;
				SetDirtyFlag("Multiplier");
			}
		}

		#region Audit 
		/// <summary>
		/// User for the login
		/// </summary>
		[SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		[SymUserField("UID")]
		public string UserID
		{
			get { return _userID;}
			set {_userID = value;}
		}
		/// <summary>
		/// Time when the data is changed
		/// </summary>
		[SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		[SymTimeField("TID")]
		public string TimeID
		{
			get { return _timeID;}
			set {_timeID = value;}
		}

		#endregion Audit 

		#endregion
		#region methods
		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != System.DBNull.Value)
				this.ID = (string)drec["ID"];
			if (drec["Name"] != System.DBNull.Value)
				this.Name = (string)drec["Name"];
			if (drec["Description"] != System.DBNull.Value)
				this.Description = (string)drec["Description"];
			if (drec["Type"] != System.DBNull.Value)
				this.UOMTypeID = (string)drec["Type"];
			// Base is cast to bool, so this column must come back as a boolean. The other columns
			// are cast to string.
			if (drec["Base"] != System.DBNull.Value)
				this.Base = (bool)drec["Base"];
			if (drec["Multiplier"] != System.DBNull.Value)
				this.Multiplier = (string)drec["Multiplier"];
			#region Audit
			if (drec["UID"] != System.DBNull.Value)
				this.UserID = (string)drec["UID"];
			if (drec["TID"] != System.DBNull.Value)
				this.TimeID = (string)drec["TID"];

			#endregion 
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter idata in IParams)
			{
				// Parameter names are matched after removing '@'. So @Type receives UOMTypeID, and
				// @Base receives the bool itself.
				switch (idata.ParameterName.Replace("@", ""))
				{
					case "ID":
						idata.Value = this.ID;
						break;
					case "Name":
						idata.Value = this.Name;
						break;
					case "Description":
						idata.Value = this.Description;
						break;
					case "Type":
						idata.Value = this.UOMTypeID;
						break;
					case "Multiplier":
						idata.Value = this.Multiplier;
						break;
					case "Base":
						idata.Value = this.Base;
						break;
					// TID takes the current local time in month-day-year form with a 24-hour clock
					// and ignores TimeID. For example, 2:05:09 PM appears as 14:05:09 in the time
					// part.
					case "TID":
						DateTime dt = DateTime.Now;
						string s = dt.ToString("MM-dd-yyyy HH:mm:ss");
						idata.Value = s;
						break;

				}

				// Unmatched parameters, UID among them, keep their value. Any null left on a
				// parameter, such as from an unset Description, becomes DBNull.
				if (idata.Value == null)
					idata.Value = System.DBNull.Value;
			}

		}
		#endregion
		
	}
}
