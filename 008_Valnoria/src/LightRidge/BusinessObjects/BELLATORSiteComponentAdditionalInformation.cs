/*
 * Holds one question-and-answer entry tied to a site component through ComponentID and mapped to
 * the SiteComponentDesignProperties table. Question, IsAnswered and Comment track edits through
 * MarkForUpdation and SetDirtyFlag, while ID, ComponentID, UserID and TimeID are stored without
 * flagging. CopyRecord loads a record through the setters and SetData fills named command
 * parameters from the current values.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORSiteComponentAdditionalInformation.
	/// </summary>
	// Table:	SiteComponentDesignProperties
	[SymDataTable("SiteComponentDesignProperties")]
	public class BELLATORSiteComponentAdditionalInformation : BaseObject
	{
		private string _id;
		private string _question;
		private bool _isAnswered;
		private string _comment;
		private string _componentID;
		string _userID = "";
		string _timeID = "";

		/// <summary>
		/// Each new entry gets a GUID string key; because the ID setter does not flag dirty,
		/// setting the key alone does not mark the entry changed.
		/// </summary>
		public BELLATORSiteComponentAdditionalInformation()
		{
			ID = System.Guid.NewGuid().ToString();
		}

		[SymKeyField("ID")]
		[SymDataField("ID", "ID", "Design Info ID", false, 0,  Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit)]
		public string ID
		{
			get
			{ return _id; }
			set
			{
				_id = value;
			}
		}

		[SymDataField("DesignQuestion", "Question", "SID_QUESTION", true, 1,  Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit, 0.5)]
		public string Question
		{
			get
			{ return _question; }
			set
			{
				// No record is made while the question is null or empty, so setting it the first
				// time only flags DesignQuestion dirty.
				if(_question != null && _question != "")
				{
					MarkForUpdation("DesignQuestion", "Question", DateTime.Now.Ticks, _question);
				}
				_question = value;
				SetDirtyFlag("DesignQuestion");
			}
		}


		[SymDataField("IsAnswered", "IsAnswered", "SID_ISANSWERED", true, 2,  Valnoria.Globals.Enums.DisplayTypes.ptBool, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit, 0.5)]
		public bool IsAnswered
		{
			get
			{ return _isAnswered; }
			set
			{
				// The old flag is recorded on every set, even the first, when it is still false,
				// and even when the value does not change.
				MarkForUpdation("IsAnswered", "IsAnswered", DateTime.Now.Ticks, _isAnswered);
				_isAnswered = value;
				SetDirtyFlag("IsAnswered");
			}
		}


		[SymDataField("Comment", "Comment", "SID_COMMENTS", true, 3,  Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit, 0.5)]
		public string Comment
		{
			get
			{ return _comment; }
			set
			{
				if(_comment != null && _comment != "")
				{
					MarkForUpdation("Comment", "Comment", DateTime.Now.Ticks, _comment);
				}
				_comment = value;
				SetDirtyFlag("Comment");
			}
		}


		/// <summary>
		/// Not dirty-flagged on set; it links the entry to its owning component and is written by
		/// SetData under ComponentID.
		/// </summary>
		[SymDataField("ComponentID", "ComponentID", "Component Type Identifier", false, 1,  Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.FormEdit)]
		public string ComponentID
		{
			get
			{ return _componentID; }
			set
			{
				_componentID = value;
			}
		}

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
			// Only non-DBNull columns are copied; IsAnswered must arrive as a boxed bool or the
			// cast throws InvalidCastException.
			if(drec["ID"] != DBNull.Value)
				ID = (string) drec["ID"];
			if(drec["DesignQuestion"] != DBNull.Value)
				Question = (string) drec["DesignQuestion"];
			if(drec["IsAnswered"] != DBNull.Value)
				IsAnswered = (bool) drec["IsAnswered"];
			if(drec["Comment"] != DBNull.Value)
				Comment = (string) drec["Comment"];
			if(drec["ComponentID"] != DBNull.Value)
				ComponentID = (string) drec["ComponentID"];
			if(drec["UID"] != DBNull.Value)
				UserID = (string)drec["UID"];
			if(drec["TID"] != DBNull.Value)
				TimeID = (string)drec["TID"];


		}
		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
				// Names are matched with '@' removed; UID has no case and keeps its existing
				// value, and TID is stamped with the current local time as month-day-year text
				// with a 24-hour time rather than taken from TimeID. Null values are turned into
				// DBNull.Value.
				string paramName = param.ParameterName.Replace("@", "");
				switch (paramName)
				{
					case "ID":
						param.Value = ID;
						break;
					case "DesignQuestion":
						param.Value = Question;
						break;
					case "IsAnswered":
						param.Value = IsAnswered;
						break;
					case "Comment":
						param.Value = Comment;
						break;
					case "ComponentID":
						param.Value = ComponentID;
						break;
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
		
	}

}
