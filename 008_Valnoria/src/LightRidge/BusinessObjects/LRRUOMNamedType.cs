/*
 * Maps one row of the UOMNamedType table to an object and back. The constructor assigns a new GUID
 * string to ID. CopyRecord overwrites ID and the other fields from non-null columns through the
 * setters. SetData copies ID, UomType, UomName and a fresh timestamp into parameters matched by
 * name with '@' removed.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("UOMNamedType")]
	public class LRRUOMNamedType:BaseObject
	{
		#region private member
		private string _id ="";
		/// <summary>
		/// _uomType and _uomName start as empty strings, so the first assignment through their
		/// setters records no prior value.
		/// </summary>
		private string _uomType ="";
		private string _uomName="";
		private string _uid="";
		private string _tid="";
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
		public LRRUOMNamedType()
		{
			ID = Guid.NewGuid().ToString();
		}
		#endregion constructor
		#region public properties

		[SymKeyField("ID")]
		[SymDataField("ID", "ID", "UOM ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		public string ID
		{
			get {return this._id;}
			// This setter only stores the value: it sets no dirty flag and records no prior value.
			set {this._id =value;}
		}

		[SymDataField("UomType", "UomType", "SID_UOMTYPE", true, 0, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string UomType
		{
			get {return this._uomType;}
			set 
			{
				// The replaced value goes to MarkForUpdation with the current tick count only when
				// it is non-empty. Setting the type again on a loaded object records the old type.
				if ((_uomType != null) && (_uomType != "")) 
				{
					MarkForUpdation("UomType", "UomType", DateTime.Now.Ticks, _uomType);
				}
				this._uomType =value;
				SetDirtyFlag("UomType");
			}
		}

		[SymDataField("UomName", "UomName", "SID_UOMNAME", true, 1, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string UomName
		{
			get {return this._uomName;}
			set
			{
				if ((_uomName != null) && (_uomName != "")) 
				{
					MarkForUpdation("UomName", "UomName", DateTime.Now.Ticks, _uomName);
				}
				this._uomName =value;
				SetDirtyFlag("UomName");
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
		#endregion public properties

		#region public methods
		/// <summary>
		/// A null column leaves its field as it was: an empty string on a new object, or the
		/// earlier value on a reload. Non-null values are cast to string.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != System.DBNull.Value)
				this.ID = (string)drec["ID"];
			if (drec["UomType"] != System.DBNull.Value)
				this.UomType = (string)drec["UomType"];
			if (drec["UomName"] != System.DBNull.Value)
				this.UomName = (string)drec["UomName"];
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
				string columnName = idata.ParameterName.Replace("@", "");
				switch (columnName)
				{
					case "ID":
						idata.Value = this.ID;
						break;
					case "UomType":
						idata.Value = this.UomType;
						break;
					case "UomName":
						idata.Value = this.UomName;
						break;
					// The TID parameter always receives the current local time in month-day-year,
					// 24-hour form, not the TimeID property.
					case "TID":
						DateTime dt = DateTime.Now;
						string s = dt.ToString("MM-dd-yyyy HH:mm:ss");
						idata.Value = s;
						break;

				}

				// A null left on any parameter, including an unmatched UID, is replaced by DBNull.
				if (idata.Value == null)
					idata.Value = System.DBNull.Value;
			}

		}
		#endregion
	}
}
