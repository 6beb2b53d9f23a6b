/*
 * Maps rows of the HistTagUserPermissions table, pairing a hist tag with a user and a boolean
 * permission. Each setter calls SetDirtyFlag with its property name, and most also pass the
 * previous value to MarkForUpdation. CopyRecord reads the columns through these setters, and
 * SetData writes them back to command parameters, stamping TID with the current time. The typed
 * collection can filter its entries down to those of one user.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{

	/// <summary>
	/// *** BELLATOR-3.6***
	/// Main class for BELLATORHistTagUserPermission
	/// </summary>
	[SymDataTable("HistTagUserPermissions")]
	public class BELLATORHistTagUserPermission: BaseObject
	{
		#region Constructors

		/// <summary>
		/// Constructor - use this to assign a uid and also to do any extra
		/// intialization specific to a new object creation
		/// </summary>
		public BELLATORHistTagUserPermission()
		{
			// A fresh GUID string is the key until CopyRecord replaces it with the stored ID.
			ID = System.Guid.NewGuid().ToString();
		}
		#endregion
		
		#region Properties
		private string _id;
		[
		SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly),
		SymKeyField("ID")
		]
		public string ID 
		{
			get{ return _id;}
			set
			{
				_id= value;
				SetDirtyFlag("ID");
			}
		}
		private string _histTagID;
		[
		SymForeignKeyField("HistTagID", typeof(BELLATORHistDatas), "HistTag", "HistTagUID"),
		SymDataField("HistTagID", "HistTagID", "HistTagID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly)
		]
		public string HistTagID 
		{
			get{ return _histTagID;}
			set
			{
				// The old value is reported only when it is non-empty, but the property is flagged
				// dirty on every assignment, including the first.
				if (_histTagID != null && _histTagID != "")
				{
					MarkForUpdation("HistTagID", "HistTagID", DateTime.Now.Ticks, _histTagID);
				}
				_histTagID= value;
				SetDirtyFlag("HistTagID");
			}
		}
		
		private string _histTag;
		[
		SymDataField("HistTag", "HistTag", "SID_HISTTAG", true, 0, DisplayTypes.TextBox, DisplayEditTypes.Normal)
		]
		public string HistTag 
		{
			get{ return _histTag;}
			set
			{
				if (_histTag != null && _histTag != "")
				{
					MarkForUpdation("HistTag", "HistTag", DateTime.Now.Ticks, _histTag);
				}
				_histTag= value;
				SetDirtyFlag("HistTag");
			}
		}
		private string _user;
		[
		SymDataField("UserName", "UserName", "SID_USERNAME", true, 1, DisplayTypes.TextBox, DisplayEditTypes.Normal)
		]
		public string UserName 
		{
			get{ return _user;}
			set
			{
				if (_user != null && _user != "")
				{
					MarkForUpdation("UserName", "UserName", DateTime.Now.Ticks, _user);
				}
				_user= value;
				SetDirtyFlag("UserName");
			}
		}
		
		private string _userID;
		/// <summary>
		/// *** BELLATOR-2.0 updated ***
		/// </summary>
		[
		SymDataField("UserID", "UserID", "UserID", false, 1, DisplayTypes.TextBox, DisplayEditTypes.Normal),
		SymForeignKeyField("UserID", typeof(BELLATORLogins), "UserName", "UserID")
		]
		public string UserID 
		{
			get{ return _userID;}
			set
			{
				// UserID is flagged dirty, but no old value is passed to MarkForUpdation, unlike
				// HistTagID, HistTag and UserName.
				_userID= value;
				SetDirtyFlag("UserID");
			}
		}
		/// <summary>
		/// Starts as an empty string. CopyRecord reads no TID column, so the value stays whatever
		/// was assigned elsewhere.
		/// </summary>
		private string _timeID= "";
		[
		SymTimeField("TID"),
		SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly)
		]
		public string TimeID 
		{
			get{ return _timeID;}
			set
			{
				_timeID= value;
			}
		}

		private bool _permissions;
		[
		SymDataField("UserPermission", "UserPermission", "SID_PERMISSION", true, 2, DisplayTypes.TextBox, DisplayEditTypes.Normal)
		]
		public bool UserPermission 
		{
			get{ return _permissions;}
			set
			{
				// The old bool is always passed, even on the first assignment while it is still
				// false.
				MarkForUpdation("UserPermission", "UserPermission", DateTime.Now.Ticks, _permissions);
				_permissions = value;
				SetDirtyFlag("UserPermission");
			}
		}
		#endregion

		#region Methods 
		
		public override void CopyRecord(IDataRecord drec)
		{
			// DBNull columns are skipped and leave the property unchanged. The string casts, and
			// the unboxing cast to bool for UserPermission, throw InvalidCastException if a column
			// holds another type.
			if (!(drec["ID"] == System.DBNull.Value)) ID = (string) drec["ID"] ;

			if (!(drec["HistTagID"] == System.DBNull.Value)) HistTagID = (string) drec["HistTagID"] ;

			if (!(drec["HistTag"] == System.DBNull.Value)) HistTag = (string) drec["HistTag"] ;

			if (!(drec["UserID"] == System.DBNull.Value)) UserID = (string) drec["UserID"] ;

			if (!(drec["UserName"] == System.DBNull.Value)) UserName = (string) drec["UserName"] ;

			if (!(drec["UserPermission"] == System.DBNull.Value)) UserPermission = (bool) drec["UserPermission"] ;

		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter iparam in IParams)
			{
				// Every '@' is stripped, so "@UserID" matches the UserID case; unmatched names
				// keep their existing value.
				string strPropName= iparam.ParameterName.Replace("@", "");
				switch (strPropName)
				{
					case "ID":
						iparam.Value= ID;
						break;
					case "HistTagID":
						iparam.Value= HistTagID;
						break;
					case "HistTag":
						iparam.Value= HistTag;
						break;
					case "UserID":
						iparam.Value= UserID;
						break;
					case "UserName":
						iparam.Value= UserName;
						break;
					case "UserPermission":
						// Passed as a boxed bool, so it is never null and never becomes DBNull
						// below.
						iparam.Value= UserPermission;
						break;
					case "TID":
						// TID is stamped with the local time at write time, as month-day-year text
						// with 24-hour time, rather than taken from TimeID.
						DateTime dt = DateTime.Now;
						string strdt= dt.ToString("MM-dd-yyyy HH:mm:ss");
						iparam.Value= strdt;
						break;
				}
				
				// Unset string properties reach the database as nulls instead of .NET nulls.
				if (iparam.Value == null) iparam.Value = System.DBNull.Value;

			}
		}

		#endregion
	}

	/// <summary>
	/// *** BELLATOR - 3.6 ***
	/// This class is a collection of BELLATORHistTagUserPermissions
	/// </summary>
	public class BELLATORHistTagUserPermissions: CustomCollection
	{
    public BELLATORHistTagUserPermissions(): base()
		{ base.ItemType = typeof(BELLATORHistTagUserPermission); }

    public BELLATORHistTagUserPermission this[int index]
		{
			get { return  ((BELLATORHistTagUserPermission) base[index]); }
			set { base[index] = value; }
		}

		public new BELLATORHistTagUserPermissions GetChanges()
		{
			return (BELLATORHistTagUserPermissions) base.GetChanges();
		}
		
		/// <summary>
		/// Scans every entry and compares UserID with string equality, so the match is
		/// case-sensitive, and a null userID matches entries whose UserID is null. It returns a new
		/// collection, empty when nothing matches, and does not change this one.
		/// </summary>
		public BELLATORHistTagUserPermissions GetHistTagsForUserID(string userID)
		{
			BELLATORHistTagUserPermissions userHistTags = new BELLATORHistTagUserPermissions();
			foreach(BELLATORHistTagUserPermission htUserPermission in this)
				if (htUserPermission.UserID == userID)
					userHistTags.Add(htUserPermission);
			return userHistTags;
		}
	}

}
