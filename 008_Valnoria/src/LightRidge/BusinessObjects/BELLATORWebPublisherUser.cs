/*
 * Holds one row of the PublisherUser table as an object that the data layer fills and saves.
 * CopyRecord reads the row's columns into the properties, and SetData writes them back into a
 * command's parameters by name. Every setter except UserID and TimeID calls SetDirtyFlag with its
 * field name. The constructor gives each new object a fresh GUID string as ID, which a loaded row
 * can replace.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using System.ComponentModel;
using Valnoria.Globals.Enums;
using Valnoria.Globals;
using System.Windows.Forms;
namespace Valnoria.LightRidge.BusinessObjects
{		
    [Valnoria.BusinessObjects.SymDataTableAttribute("PublisherUser")]
	public class BELLATORWebPublisherUser:BaseObject,IDataErrorInfo
	{
		#region Private Variables
		string _publisherID;
		string _modeID;
		string _machineIP;
		/// <summary>
		/// The "GUID" literal never reaches callers, because the constructor overwrites ID before
		/// the object is returned.
		/// </summary>
		private string _id="GUID";
		private string _publisherName="";
		private string _userID="";
		private string _timeID="";        
		#endregion
		
		#region Constructor
		public BELLATORWebPublisherUser()
		{
			ID=Guid.NewGuid().ToString();
		}
		#endregion

		#region public methods
		[SymKeyField("ID")]
		[SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Label, DisplayEditTypes.Editable)]
		public string ID
		{
			get { return _id;}
			set{ _id=value;SetDirtyFlag("ID");}
		}

		[SymDataField("PublisherName", "PublisherName", "PublisherName", true, 0, DisplayTypes.Label, DisplayEditTypes.Editable, .5, true)]
		public string PublisherName
		{
			get{ return _publisherName;}
			set{ _publisherName=value;SetDirtyFlag("PublisherName");}
		}
		
		[SymDataField("PublisherUID", "PublisherUID", "PublisherUID", true, 0, DisplayTypes.Label, DisplayEditTypes.Editable, .5,true)]
		public string PublisherUID
		{
			get{ return _publisherID; }
			set{ _publisherID=value;SetDirtyFlag("PublisherUID");}
		}
		
		[SymDataField("ModeID", "ModeID", "ModeID", true, 0, DisplayTypes.Label, DisplayEditTypes.Editable, .5, true)]
		public string ModeID
		{
			get { return _modeID;}
			set{ _modeID=value;SetDirtyFlag("ModeID");}
		}
		
		[SymDataField("IPAddress", "IPAddress", "IPAddress", true, 0, DisplayTypes.Label, DisplayEditTypes.Editable, .5, true)]
		public string IPAddress
		{
			get	{ return _machineIP; }
			set{ _machineIP=value;SetDirtyFlag("IPAddress");}
		}

		[SymUserField("UID")]
		[SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Label, DisplayEditTypes.ReadOnly)]
		public string UserID
		{
			get{ return _userID;}
			set{ _userID=value;}
		}

		[SymTimeField("TID")]
		[SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Label, DisplayEditTypes.ReadOnly)]
		public string TimeID
		{
			get{ return _timeID;}
			set{ _timeID=value;}
		}

		/// <summary>
		/// Columns holding DBNull are skipped and that property keeps its prior value, so a fresh
		/// object read from a row whose ID is DBNull keeps its constructor GUID. Non-null values
		/// are cast straight to string, and a column of another type throws InvalidCastException
		/// part-way through, leaving the earlier properties already set. Loading goes through the
		/// setters, so every loaded field except UID and TID is marked dirty.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
            if (drec["ID"] != System.DBNull.Value)
                this.ID = (string)drec["ID"];

            if (drec["PublisherName"] != System.DBNull.Value)
                this.PublisherName = (string)drec["PublisherName"];
            
            if (drec["PublisherUID"] != System.DBNull.Value)
				PublisherUID=(string)drec["PublisherUID"];
			
			if(drec["IPAddress"] != System.DBNull.Value)
				IPAddress=(string)drec["IPAddress"];
		
			if(drec["ModeID"]!=System.DBNull.Value)
				ModeID=(string)drec["ModeID"];
			
			if(drec["UID"]!=System.DBNull.Value)
				UserID=(string)drec["UID"];
			
			if(drec["TID"]!=System.DBNull.Value)
				TimeID=(string)drec["TID"];
		}
		
		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter parameter in IParams)
			{
				String paramName=parameter.ParameterName.Replace("@","");
				
				switch(paramName)
				{
                    case "ID":
                        parameter.Value = this.ID;
                        break;                    
                    case "PublisherName":
                        parameter.Value = this.PublisherName;
                        break;
                    case "PublisherUID":
                        parameter.Value = this.PublisherUID;
                        break;
                    case "ModeID":
                        parameter.Value = this.ModeID;
                        break;
                    case "IPAddress":
                        parameter.Value = this.IPAddress;
                        break;
                    // TID is not taken from TimeID. Each save stamps it with the current local
                    // time as text: two-digit month, day and four-digit year joined by dashes,
                    // then 24-hour hours, minutes and seconds.
                    case "TID":
                        DateTime dt = DateTime.Now;
                        string timeID = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        parameter.Value = timeID;
                        break;
				}
				// Parameters with no matching case, such as UID, keep whatever value they already
				// held. Any null left at this point becomes DBNull so the provider sends SQL NULL.
				if (parameter.Value == null)
					parameter.Value = System.DBNull.Value;
			}
		}
		#endregion

		#region IDataErrorInfo Implementation
		public string this[string columnName]
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		public string Error
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}
		#endregion
	}   
}
