/*
 * Maps one row of the PlantUnits table to an object and back. CopyRecord reads each non-null
 * column through the property setters. SetData fills the command parameters handed to it, matching
 * each one by name with '@' removed. The Name and Description setters pass the value they replace
 * to MarkForUpdation once that value is non-empty. No setter here calls SetDirtyFlag, and the
 * constructor leaves ID null until it is set or loaded.
 */
using System;
using System.Data;
using System.ComponentModel;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("PlantUnits")]
	public class BELLATORUnit : BaseObject
	{
		#region private members
		private string _id;
		private string _name;
		private string _description;
		private string _userID = "";
		private string _timeID = "";
		#endregion
		#region constructor
		public BELLATORUnit()
		{}
		#endregion
		#region properties
		[SymDataField("ID", "ID", "Unit ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		[SymKeyField("ID")]
		public string ID
		{
			get { return this._id;}
			set { this._id = value;}
		}
		/// <summary>
		/// Name of the unit
		/// </summary>
		[SymDataField("Name", "Name", "SID_UNITNAme", true, 0, DisplayTypes.Normal, DisplayEditTypes.Textbox, .2)]
		public string Name
		{
			get { return this._name;}
			set 
			{
				// Only a prior non-empty name is handed to MarkForUpdation, along with the current
				// tick count. The first assignment on a new object records nothing.
				if ((_name != null) && (_name != ""))
				 {
					 MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
				 }
				this._name = value;}
		}
		/// <summary>
		/// Desceiption of the unit
		/// </summary>
		[SymDataField("Description", "Description", "SID_UNITDESC", true, 1, DisplayTypes.Normal, DisplayEditTypes.Textbox, .2)]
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
			}
		}
		/// <summary>
		/// User ID
		/// </summary>
		[SymUserField("UID")]
		[SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		public string UserID
		{
			get { return _userID;}
			set {_userID = value;}
		}
		/// <summary>
		/// Time when the data is changed
		/// </summary>
		[SymTimeField("TID")]
		[SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		public string TimeID
		{
			get { return _timeID;}
			set {_timeID = value;}
		}

		#endregion
		#region methods
		/// <summary>
		/// A column holding DBNull leaves its field unchanged, and any other value is cast to
		/// string. Name and Description go through their setters, so reloading an object that
		/// already has values records the old ones.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != System.DBNull.Value)
				this.ID = (string)drec["ID"];
			if (drec["Name"] != System.DBNull.Value)
				this.Name = (string)drec["Name"];
			if (drec["Description"] != System.DBNull.Value)
				this.Description = (string)drec["Description"];
			if (drec["UID"] != System.DBNull.Value)
				this.UserID = (string)drec["UID"];
			if (drec["TID"] != System.DBNull.Value)
				this.TimeID = (string)drec["TID"];

		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter idata in IParams)
			{
				// For example, a parameter named @Description becomes Description. Every '@' is
				// removed, not only a leading one.
				string columnName = idata.ParameterName.Replace("@", "");
				switch (columnName)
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
					// TID always gets the current local time as month-day-year with a 24-hour
					// clock, whatever TimeID holds.
					case "TID":
						DateTime dt = DateTime.Now;
						string s = dt.ToString("MM-dd-yyyy HH:mm:ss");
						idata.Value = s;
						break;

				}

				// Parameters no case matched, such as UID, keep their existing value, and a null
				// value becomes DBNull.
				if (idata.Value == null)
					idata.Value = System.DBNull.Value;
			}

		}

		#endregion
		
	}
}
