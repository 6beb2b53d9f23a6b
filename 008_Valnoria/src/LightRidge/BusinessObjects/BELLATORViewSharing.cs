/*
 * Maps one row of the ViewSharing table, which gives a user or a role full-control, change or read
 * permission on a view. IsRole decides which of RoleID and UserID the searches in
 * BELLATORViewSharings match on. CopyRecord loads every mapped column from a data record. SetData
 * writes the properties to command parameters, sending the current time for TID instead of the
 * stored TimeID.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using System.Data;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("ViewSharing")]
	public class BELLATORViewSharing : Valnoria.BusinessObjects.BaseObject 
	{
		
		#region public Functions
		public BELLATORViewSharing()
		{
			// Each new sharing gets a fresh GUID string as ID, assigned through the setter so ID
			// is flagged dirty.
			this.ID = System.Guid.NewGuid().ToString();
		}

		#endregion

		#region Fields

		private string _id;
		private string _userID;
		/// <summary>
		/// The three permission flags are independent booleans; nothing in this class makes one
		/// imply another.
		/// </summary>
		private bool _fullControlPermission;
		private bool _changePermission;
		private bool _readPermission;
		private string _viewID;
		private string _roleID;
		private bool _isRole;
		private string _uid="";
		private string _timeID="";


		#endregion

		#region Properties
		[SymKeyField("ID")]
		[SymDataField("ID", "ID","ID", false, 0, Enums.DisplayTypes.String, Enums.DisplayEditTypes.Default, 0.2)]
		public string ID
		{
			get { return _id; }
			set
			{
				_id = value;
				SetDirtyFlag("ID");
			}
		}
		
		[SymDataField("UserID", "UserID", "UserID", false, 0, Enums.DisplayTypes.String, Enums.DisplayEditTypes.AlwaysShow, 0.2)]
		public string UserID
		{
			get { return _userID; }
			set
			{
				_userID = value;
				SetDirtyFlag("UserID");
			}
		}
		
		[SymDataField("FullControlPermission", "FullControlPermission", "FullControlPermission", false, 1, Enums.DisplayTypes.Boolean, Enums.DisplayEditTypes.AlwaysShow, 0.2)]
		public bool FullControlPermission
		{
			get { return _fullControlPermission; }
			set
			{
				_fullControlPermission = value;
				SetDirtyFlag("FullControlPermission");
			}
		}
		
		[SymDataField("ChangePermission", "ChangePermission", "ChangePermission", false, 1, Enums.DisplayTypes.Boolean, Enums.DisplayEditTypes.AlwaysShow, 0.2)]
			public bool ChangePermission
		{
			get { return _changePermission; }
			set
			{
				_changePermission = value;
				SetDirtyFlag("ChangePermission");
			}
		}
		
		[SymDataField("ReadPermission", "ReadPermission", "ReadPermission", false, 1, Enums.DisplayTypes.Boolean, Enums.DisplayEditTypes.AlwaysShow, 0.2)]
		public bool ReadPermission
		{
			get { return _readPermission; }
			set
			{
				_readPermission = value;
				SetDirtyFlag("ReadPermission");
			}
		}
		[SymDataField("ViewID", "ViewID", "ViewID", false, 1, Enums.DisplayTypes.String, Enums.DisplayEditTypes.AlwaysShow, 0.2)]
		public string ViewID
		{
			get { return _viewID; }
			set
			{
				_viewID = value;
				SetDirtyFlag("ViewID");
			}
		}
		[SymDataField("RoleID", "RoleID", "RoleID", false, 1, Enums.DisplayTypes.String, Enums.DisplayEditTypes.AlwaysShow, 0.2)]

		public string RoleID
		{
			get { return _roleID; }
			set
			{
				_roleID = value;
				SetDirtyFlag("RoleID");
			}
		}
		
		[SymDataField("IsRole", "IsRole", "IsRole", false, 1, Enums.DisplayTypes.Boolean, Enums.DisplayEditTypes.AlwaysShow, 0.2)]
		public bool IsRole
		{
			get { return _isRole; }
			set
			{
				_isRole = value;
				SetDirtyFlag("IsRole");
			}
		}

		/// <summary>
		/// UID and TimeID store their values without calling SetDirtyFlag, unlike the other
		/// properties.
		/// </summary>
		[SymUserField("UID")]
		[SymDataField("UID","UserID","User ID",false,0,Enums.DisplayTypes.String)]
		public string UID
		{
			get
			{
				return _uid;
			}
			set
			{
				_uid=value;
			}
		}

		[SymDataField("TID","TimeID","Time ID",false,0,Enums.DisplayTypes.String)]
		[SymTimeField("TID")]
		public string TimeID
		{
			get
			{
				return _timeID; 
			}
			set
			{
				_timeID=value;
			}
		}
		#endregion

		#region Base Object Overrides

		public override void CopyRecord(IDataRecord drec)
		{
			// A DBNull column is skipped and the property keeps its previous value; a non-null
			// column must hold the cast type, string or bool, or the cast throws.
			if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
			if (drec["UserID"] != System.DBNull.Value) UserID = (string)drec["UserID"];
			if (drec["FullControlPermission"] != System.DBNull.Value) FullControlPermission = (bool)drec["FullControlPermission"];
			if (drec["ChangePermission"] != System.DBNull.Value) ChangePermission = (bool)drec["ChangePermission"];
			if (drec["ReadPermission"] != System.DBNull.Value) ReadPermission = (bool)drec["ReadPermission"];
			if (drec["ViewID"] != System.DBNull.Value) ViewID = (string)drec["ViewID"];
			if (drec["RoleID"] != System.DBNull.Value) RoleID = (string)drec["RoleID"];
			if (drec["IsRole"] != System.DBNull.Value) IsRole = (bool)drec["IsRole"];
			if (drec["UID"] != System.DBNull.Value) UID = (string)drec["UID"];
			// TimeID is loaded from the TID column here, but SetData never writes it back.
			if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];

		}

		public override void SetData (IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
				// Every '@' is stripped before matching, so "@ViewID" selects ViewID. No case
				// covers UID, so a UID parameter keeps whatever value it already had, and only a
				// null becomes DBNull.
				string name = param.ParameterName.Replace("@", "");
				switch (name)
				{
					case "ID":
						param.Value = ID;
						break;
					case "UserID":
						param.Value = UserID;
						break;
					case "FullControlPermission":
						param.Value = FullControlPermission;
						break;
					case "ChangePermission":
						param.Value = ChangePermission;
						break;
					case "ReadPermission":
						param.Value = ReadPermission;
						break;
					case "ViewID":
						param.Value = ViewID;
						break;
					case "RoleID":
						param.Value = RoleID;
						break;
					case "IsRole":
						param.Value = IsRole;
						break;
					
					// The TID parameter always gets the current local time as text, ignoring
					// TimeID. The text is in month-day-year order with a four-digit year and a
					// 24-hour clock, and the ':' in the pattern is the culture's time separator.
					case "TID":
						DateTime now=DateTime.Now;
						string s= now.ToString("MM-dd-yyyy HH:mm:ss");
						param.Value=s;
						break;
				}
				// This runs for every parameter, matched or not, so a RoleID or ViewID left null
				// goes to the database as DBNull.
				if (param.Value == null)
					param.Value = DBNull.Value;
			}
		}
		#endregion

	}
}
