/*
 * Maps one RunRecords row: a run in a run set, with its name, description, start and end times
 * kept as strings, and flags for trending and recording. CopyRecord loads it from a data record.
 * SetData writes every property, UID and TID included, into named parameters. Only the two flag
 * setters call SetDirtyFlag. The name, description and time setters instead pass a previous
 * non-empty value to MarkForUpdation.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Data;


namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("RunRecords")]
	public class BELLATORRunRecord : BaseObject
	{
		string _runID;
		string _runSetID;
		string _runName; 
		string _runDesc; 
		string _startTime; 
		string _endTime;
		/// <summary>
		/// Both flags default to false, so SetData sends false for a record whose flag columns were
		/// never loaded or set.
		/// </summary>
		bool _toggletrending;
		bool _togglerecording;
		/// <summary>
		/// UserID and TimeID start empty, so SetData sends "" rather than DBNull for them until
		/// they are set.
		/// </summary>
		string _userID = "";                                  
        string _timeID = "";
		

		/// <summary>
		/// Constructor
		/// </summary>
		public BELLATORRunRecord()
		{
			// A GUID string is generated as RunID. RunSetID gets no default and stays null, and is
			// sent as DBNull, until assigned.
			RunID = Guid.NewGuid().ToString();
		}
        /// <summary>
        /// RunID and RunSetID both carry SymKeyField. Their setters assign the value without
        /// SetDirtyFlag or MarkForUpdation.
        /// </summary>
        [SymKeyField("RunID")]
        [SymDataField("RunID", "RunID", "RunID", false)]
		public string RunID
		{
			get{ return _runID; }
			set
			{
				_runID = value;
			}
		}
        [SymDataField("RunName", "RunName", "SID_RUNNAME", true, 0, DisplayTypes.TextBox, DisplayEditTypes.NTextBox)]
		public string RunName
		{
			get{ return _runName; }
			set
			{
				// MarkForUpdation gets the old name only when one exists. A first name on a new
				// record skips it; renaming afterwards passes the earlier name and
				// DateTime.Now.Ticks.
				if(_runName != null && _runName != "")
				{
					MarkForUpdation("RunName", "RunName", DateTime.Now.Ticks, _runName);
				}

				_runName = value;
			}
		}
        [SymDataField("RunDescription", "RunDescription", "SID_RUNDESCRIPTION", true, 1, DisplayTypes.TextBox, DisplayEditTypes.NTextBox)]
		public string RunDescription
		{
			get{ return _runDesc; }
			set
			{
				if(_runDesc != null && _runDesc != "")
				{
					MarkForUpdation("RunDescription", "RunDescription", DateTime.Now.Ticks, _runDesc);
				}

				_runDesc = value;
			}
		}
        /// <summary>
        /// StartTime and EndTime are plain strings, and nothing here parses or checks them, so any
        /// text from the row or the caller is kept as it is.
        /// </summary>
        [SymDataField("StartTime", "StartTime", "SID_StartTime", true, 1, DisplayTypes.TextBox, DisplayEditTypes.NTextBox)]
		public string StartTime
		{
			get{ return _startTime; }
			set
			{
				if(_startTime != null && _startTime != "")
				{
					MarkForUpdation("StartTime", "StartTime", DateTime.Now.Ticks, _startTime);
				}

				_startTime = value;
			}
		}
        [SymDataField("EndTime", "EndTime", "SID_EndTime", true, 1, DisplayTypes.TextBox, DisplayEditTypes.NTextBox)]
		public string EndTime
		{
			get{ return _endTime; }
			set
			{
				if(_endTime != null && _endTime != "")
				{
					MarkForUpdation("EndTime", "EndTime", DateTime.Now.Ticks, _endTime);
				}

				_endTime = value;
			}
		}
        [SymDataField("UID", "UserID", "User ID", false)]        
        public string UserID                                         
        {                                                          
            get { return _userID; }                                
            set { _userID = value; }                               
        }                                                          
        [SymDataField("TID", "TimeID", "Time ID", false)]
        [SymTimeField("TID")]
        public string TimeID                                         
        {                                                          
            get { return _timeID; }                                
            set { _timeID = value; }                               
        }                                                          
        [SymKeyField("RunSetID")]
        [SymDataField("RunSetID", "RunSetID", "RunSetID", false)]
        public string RunSetID
        {
            get { return _runSetID; }
            set
            {
                _runSetID = value;
            }
        }
        [SymDataField("ToggleTrending", "ToggleTrending",  "ToggleTrending", false,1, DisplayTypes.TrueFalse)]
        public bool ToggleTrending
        {
            get { return _toggletrending; }
            set
            {
                _toggletrending = value;
                SetDirtyFlag("ToggleTrending");
            }
        }
        [SymDataField("ToggleRecording", "ToggleRecording", "ToggleRecording", false, 1, DisplayTypes.TrueFalse)]
        public bool ToggleRecording
        {
            get { return _togglerecording; }
            set
            {
                _togglerecording = value;
                SetDirtyFlag("ToggleRecording");
            }
        }
		public override void CopyRecord(IDataRecord drec)
		{
			// DBNull columns are skipped and the rest pass through the setters. Because the fields
			// start null, loading the name, description and times into a new object makes no
			// MarkForUpdation calls.
			if(drec["RunID"]!=DBNull.Value)
				this.RunID = (string)drec["RunID"];
			if(drec["RunSetID"]!=DBNull.Value)
                this.RunSetID = (string)drec["RunSetID"];
			if(drec["RunName"]!=DBNull.Value)
				this.RunName = (string)drec["RunName"];
			if(drec["StartTime"]!=DBNull.Value)
				this.StartTime = (string)drec["StartTime"];
			if(drec["EndTime"]!=DBNull.Value)
				this.EndTime = (string)drec["EndTime"];
			if(drec["RunDescription"]!=DBNull.Value)
				this.RunDescription = (string)drec["RunDescription"];
            if (drec["UID"] != DBNull.Value)                       
                this.UserID = (string)drec["UID"];                 
            if (drec["TID"] != DBNull.Value)                       
                this.TimeID = (string)drec["TID"];
            // These casts expect the provider to return bool for the flag columns. Another boxed
            // type, such as an integer, makes the unboxing throw InvalidCastException.
            if (drec["ToggleTrending"] != DBNull.Value)
                this.ToggleTrending = (bool)drec["ToggleTrending"];
            if (drec["ToggleRecording"] != DBNull.Value)
                this.ToggleRecording = (bool)drec["ToggleRecording"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
            foreach (IDataParameter row in IParams)
            {
                // Names are matched after removing @, so "@RunSetID" selects the RunSetID case.
                switch (row.ParameterName.Replace("@", ""))
                {
                    case "RunID":
                        row.Value = this.RunID;
                        break;
                    case "RunSetID":
                        row.Value = this.RunSetID;
                        break;
                    case "RunName":
                        row.Value = this.RunName;
                        break;
                    case "StartTime":
                        row.Value = this.StartTime;
                        break;
                    case "EndTime":
                        row.Value = this.EndTime;
                        break;
                    case "RunDescription":
                        row.Value = this.RunDescription;
                        break;
                    case "UID":
                        row.Value = this.UserID;
                        break;
                    // Unlike in BELLATORRollUpType and BELLATORRollUpValue, TID here sends the
                    // stored TimeID rather than the current time, and UID is written as well.
                    case "TID":
                        row.Value = this.TimeID;
                        break;
                    case "ToggleTrending":
                        row.Value = this.ToggleTrending;
                        break;
                    case "ToggleRecording":
                        row.Value = this.ToggleRecording;
                        break;
                }
                
                // A null, such as an unset RunSetID, is sent as DBNull.Value. A parameter with no
                // case keeps its own value unless that value is null.
                if (row.Value == null)
                    row.Value = DBNull.Value;
            }
		}
	}
}
