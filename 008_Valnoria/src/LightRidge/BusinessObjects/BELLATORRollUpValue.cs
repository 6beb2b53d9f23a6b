/*
 * Maps one RollUpValues row: a value string tied to a level, a roll-up type, a mode and a UOM
 * type, plus user and time columns. CopyRecord fills the object from a data record, and SetData
 * writes it back into named parameters. BELLATORRollUPValues searches these objects by LevelID,
 * RollUpTypeID and ModeID. Listeners of RollUpValueChanged hear about each assignment to
 * RollUpValue.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Data;


namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("RollUpValues")]
	public class BELLATORRollUpValue : BaseObject
	{
		string _id;
		string _levelID;
		string _uomTypeID;
		string _rollUpValue;
		string _modeID;												
		string _rollUpTypeID;
		string _timeID;
		string _userID;

		public BELLATORRollUpValue()
		{
			// A new GUID string is the key until CopyRecord loads one from the row.
			ID = Guid.NewGuid().ToString();
		}
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false)]
		public string ID
		{
			get{ return _id; }
			set
			{
				_id = value;
				SetDirtyFlag("ID");
			}
		}
        /// <summary>
        /// LevelID is one of the three fields BELLATORRollUPValues matches on; its setter only
        /// calls SetDirtyFlag.
        /// </summary>
        [SymDataField("LevelID", "LevelID", "LevelID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.NTextBox)]
		public string LevelID
		{
			get{ return _levelID; }
			set
			{
				_levelID = value;
				SetDirtyFlag("LevelID");
			}
		}
        /// <summary>
        /// Foreign key to BELLATORRollUpTypes, shown by its RollUpType name.
        /// </summary>
        [SymForeignKeyField("RollUpTypeID", typeof(BELLATORRollUpTypes), "RollUpType", "ID")]
        [SymDataField("RollUpTypeID", "RollUpTypeID", "SID_ROLL_UP_TYPE", true, 0, DisplayTypes.Hidden, DisplayEditTypes.NTextBox,0.4,true)]
		public string RollUpTypeID
		{
			get{ return _rollUpTypeID; }
			set
			{
				_rollUpTypeID = value;
				SetDirtyFlag("RollUpTypeID");
			}
		}
        /// <summary>
        /// Foreign key to BELLATORDefinedModes, shown by ModeName.
        /// </summary>
        [SymDataField("ModeID", "ModeID", "SID_MODENAME", true, 1, DisplayTypes.Hidden, DisplayEditTypes.NTextBox, 0.4)]
        [SymForeignKeyField("ModeID", typeof(BELLATORDefinedModes), "ModeName", "ModeId")]
		public string ModeID
		{
			get{ return _modeID; }
			set
			{
				_modeID = value;
				SetDirtyFlag("ModeID");
			}
		}
        [SymDataField("RollUpValue", "RollUpValue", "SID_VALUE", true, 2, DisplayTypes.TextBox, DisplayEditTypes.NTextBox, 0.4)]
		public string RollUpValue
		{
			get{ return _rollUpValue; }
			set
			{
				// Setters flag dirty (this one also raises RollUpValueChanged); no old value is recorded, unlike BELLATORRollUpType.
				_rollUpValue = value;
				// The event fires on every assignment, even when the value is unchanged, and
				// before SetDirtyFlag runs. The null check skips it when there are no subscribers.
				if (RollUpValueChanged != null)
					RollUpValueChanged(this, "RollUpValue");
				SetDirtyFlag("RollUpValue");
			}
		}

		/// <summary>Raised on a new value; the roll-up grid's cell binding follows it.</summary>
		public event PropertyChanged RollUpValueChanged;

        /// <summary>
        /// BELLATORRollUPValues has no lookup on UOMTypeID; it is only stored, loaded and written
        /// out.
        /// </summary>
        [SymDataField("UOMTypeID", "UOMTypeID", "SID_UOMTYPE", true, 3, DisplayTypes.Hidden, DisplayEditTypes.NTextBox, 0.4)]
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
		public string UOMTypeID
		{
			get{ return _uomTypeID; }
			set
			{
				_uomTypeID = value;
				SetDirtyFlag("UOMTypeID");
			}
		}
        /// <summary>
        /// Unlike in BELLATORRollUpType, these fields start null, and neither setter calls
        /// SetDirtyFlag.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false)]
        [SymUserField("UID")]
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
     
		public override void CopyRecord(IDataRecord drec)
		{
			// Columns that hold DBNull are skipped and the rest go through the setters. Loading
			// RollUpValue therefore raises RollUpValueChanged for any listener already attached.
			if(drec["ID"]!=DBNull.Value)
				this.ID = (string)drec["ID"];
			if(drec["LevelID"]!=DBNull.Value)
				this.LevelID = (string)drec["LevelID"];
			if(drec["RollUpTypeID"]!=DBNull.Value)
				this.RollUpTypeID = (string)drec["RollUpTypeID"];
			if(drec["UOMTypeID"]!=DBNull.Value)
				this.UOMTypeID = (string)drec["UOMTypeID"];
			if(drec["TID"]!=DBNull.Value)
				this.TimeID = (string)drec["TID"];
			// RollUpValue is copied after TID. A listener reacting to the change already sees the
			// loaded TimeID, but not UID or ModeID, which come later.
			if(drec["RollUpValue"]!=DBNull.Value)
				this.RollUpValue = (string)drec["RollUpValue"];
            if (drec["UID"] != DBNull.Value)                       
                this.UserID = (string)drec["UID"];
            if (drec["ModeID"] != DBNull.Value)
                this.ModeID = (string)drec["ModeID"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
            foreach (IDataParameter row in IParams)
            {
                // Parameter names are compared without @, so "@ModeID" selects the ModeID case.
                // UID has no case and keeps its incoming value.
                switch (row.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        row.Value = this.ID;
                        break;
                    case "LevelID":
                        row.Value = this.LevelID;
                        break;
                    case "RollUpTypeID":
                        row.Value = this.RollUpTypeID;
                        break;
                    case "RollUpValue":
                        row.Value = this.RollUpValue;
                        break;
                    case "UOMTypeID":
                        row.Value = this.UOMTypeID;
                        break;
                    case "ModeID":
                        row.Value = this.ModeID;
                        break;
                    // The stored TimeID is not sent; TID gets the current local time as MM-dd-yyyy
                    // HH:mm:ss text.
                    case "TID":
                        DateTime TimeID = DateTime.Now;
                        string time = TimeID.ToString("MM-dd-yyyy HH:mm:ss");
                        row.Value = time;
                        break;
                }
                
                // Any null left after the switch, such as an unset LevelID, is sent as
                // DBNull.Value.
                if (row.Value == null)
                    row.Value = DBNull.Value;
            }
		}
	}
}
