/*
 * Maps one DashBoardViews row to a saved view with ID, name, description, user ID and time ID.
 * CopyRecord loads non-DBNull columns, reading UserID from UID and TimeID from TID. SetData fills
 * command parameters by name once '@' is stripped. Only the name and description setters call
 * SetDirtyFlag.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORDashBoardView.
	/// </summary>
	[SymDataTable("DashBoardViews")]
	public class BELLATORDashBoardView:BaseObject
	{

		private string _savedViewID;
		private string _savedViewName;
		private string _savedViewDescription;
		
		/// <summary>
		/// User and time IDs start as empty strings, not null, so a view never loaded from a row
		/// has '' for both.
		/// </summary>
		private string _userID="";
		private string _timeID="";

		public BELLATORDashBoardView()
		{	
			ID					= System.Guid.NewGuid().ToString();
		}

		#region Properties

		[SymDataField("ID","ID","Saved View",false )]
		[SymKeyField("ID")]
		public string ID
		{
			get{return _savedViewID;}
			set{_savedViewID = value;}
		}

		[SymDataField("SavedViewName","SavedViewName","SID_FILENAME",true,1,DisplayTypes.String,DisplayEditTypes.Edit,200)]
		public string SavedViewName
		{
			get{return _savedViewName;}
			set{
				   _savedViewName=value;
				   SetDirtyFlag("SavedViewName");
			}
		}

		[SymDataField("SavedViewDescription","SavedViewDescription","SID_DESCRIPTION",true,2,DisplayTypes.String,DisplayEditTypes.Edit,200)]
		public string SavedViewDescription
		{
			get{return _savedViewDescription;}
			set{
				   _savedViewDescription=value;
				   SetDirtyFlag("SavedViewDescription");
			}
		}

		[SymDataField("UID","UserID","User ID",false)]
		[SymUserField("UID")]
		public string UserID
		{
			get{return _userID;}
			set{
				_userID=value;
			}
		}

		[SymDataField("TID","TimeID","Time ID",false)]
		[SymTimeField("TID")]
		public string TimeID
		{
			get{return _timeID;}
			set{
				_timeID=value;
			}
		}

		#endregion

		#region Base Method Overwrites
		// Copies properties from the dataset interface
		public override void CopyRecord(IDataRecord drec)
		{
			if(drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
			if(drec["SavedViewName"] != System.DBNull.Value) SavedViewName = (string)drec["SavedViewName"];
			if(drec["SavedViewDescription"] != System.DBNull.Value) SavedViewDescription = (string)drec["SavedViewDescription"];
			if(drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
			if(drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];			
		}

		// Sets command parameters for the insert, update and delete commands
		public override void SetData(IDataParameterCollection IParams)
		{
			string param_name = "";

			foreach(IDataParameter cmdparam in IParams)
			{
				param_name = cmdparam.ParameterName.Replace("@","");

				// No case fills UID, so that parameter keeps its prior value, or becomes DBNull if
				// it was null.
				switch(param_name)
				{
					case "ID":
						cmdparam.Value = ID;
						break;

					case "SavedViewName":
						cmdparam.Value = SavedViewName;
						break;

					case "SavedViewDescription":
						cmdparam.Value = SavedViewDescription;
						break;
						
					// TID gets the current local time as text, not the TimeID property. HH gives a
					// 24-hour hour, so 3 PM becomes 15, and ':' in a custom format string is
					// replaced by the current culture's time separator.
					case "TID":
						System.DateTime dt = System.DateTime.Now;
						string sDate = dt.ToString("MM-dd-yyyy HH:mm:ss");
						cmdparam.Value = sDate;
						break;						
				}

				// Null values become DBNull, for example an unset SavedViewDescription.
				if(cmdparam.Value == null) cmdparam.Value = System.DBNull.Value;
			}
		}
		#endregion
	}
}
