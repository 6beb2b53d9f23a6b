/*
 * Maps one RollUpType row: a name plus a unit-of-measure type and a unit, with user and time
 * columns beside them. CopyRecord fills the properties from a data record, and SetData copies them
 * into command parameters by name. The ID and RollUpType setters only call SetDirtyFlag. The
 * UOMTypeID and UOM setters also pass their previous non-empty value to MarkForUpdation.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Data;


namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("RollUpType")]
	public class BELLATORRollUpType : BaseObject
	{
		string _id;
		string _rollUpType;
		string _uomTypeID;                                       
        /// <summary>
        /// UOM starts as an empty string, so SetData sends "" rather than DBNull for it until a
        /// value is set; UserID and TimeID also start empty.
        /// </summary>
        string _userID = "";                                  
        string _timeID = ""; 
		string _uom = "";

		public BELLATORRollUpType()
		{
			// A fresh GUID string gives new objects a key before CopyRecord can replace it.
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
        [SymDataField("RollUpType", "RollUpType", "SID_ROLL_UP_TYPE", true, 0, DisplayTypes.TextBox, DisplayEditTypes.NTextBox)]
		public string RollUpType
		{
			get{ return _rollUpType; }
			set
			{
				_rollUpType = value;
				SetDirtyFlag("RollUpType");
			}
		}
        /// <summary>
        /// Foreign key to LRRUOMTypes, shown by its Name.
        /// </summary>
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        [SymDataField("UOMTypeID", "UOMTypeID", "SID_UOM_TYPE", true, 1, DisplayTypes.Hidden, DisplayEditTypes.NTextBox, 0.4, true)]
		public string UOMTypeID
		{
			get{ return _uomTypeID; }
			set
			{
				// The old value is passed on only when one exists. Setting "A" on a new object
				// skips MarkForUpdation; changing it to "B" afterwards sends "A" with
				// DateTime.Now.Ticks.
				if(_uomTypeID != "" && _uomTypeID != null)
				{
					MarkForUpdation("UOMTypeID", "UOMTypeID", DateTime.Now.Ticks, _uomTypeID);
				}
				_uomTypeID = value;
				SetDirtyFlag("UOMTypeID");
			}
		}
        /// <summary>
        /// Both the foreign-key and the relative-data attributes name UOMTypeID alongside LRRUOMs,
        /// linking this unit to the UOM type above.
        /// </summary>
        [SymDataField("UOM", "UOM", "SID_UOM", true, 2, DisplayTypes.Hidden, DisplayEditTypes.NTextBox, 0.4)]
		[SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
		public string UOM
		{
			get{ return _uom; }
			set
			{
				if(_uom != "" && _uom != null)
				{
					MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
				}
				_uom = value;
				SetDirtyFlag("UOM");
			}
		}
        /// <summary>
        /// Neither the UserID nor the TimeID setter calls SetDirtyFlag.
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
			// Each column is read only when it is not DBNull, and always through the setters. A
			// load into an object that already has a UOMTypeID or UOM therefore passes those old
			// values to MarkForUpdation.
			if(drec["ID"]!=DBNull.Value)
				this.ID = (string)drec["ID"];
			if(drec["RollUpType"]!=DBNull.Value)
				this.RollUpType = (string)drec["RollUpType"];
			if(drec["UOMTypeID"]!=DBNull.Value)
				this.UOMTypeID = (string)drec["UOMTypeID"];
			if(drec["UOM"]!=DBNull.Value)
				this.UOM = (string)drec["UOM"];
            if (drec["UID"] != DBNull.Value)                       
                this.UserID = (string)drec["UID"];                 
            if (drec["TID"] != DBNull.Value)                       
                this.TimeID = (string)drec["TID"];   
		}

		public override void SetData(IDataParameterCollection IParams)
		{
            foreach (IDataParameter param in IParams)            
            {                                                  
                // The @ prefix is stripped so names compare bare, and "@UOM" hits the UOM case.
                string paramName = param.ParameterName.Replace("@", "");
                switch (paramName)                                  
                {                                              
                    case "ID":                                 
                        param.Value = this.ID;                   
                        break;                                 
                    case "RollUpType":                                 
                        param.Value = this.RollUpType;                   
                        break;                                 
                    case "UOMTypeID":                                 
                        param.Value = this.UOMTypeID;                   
                        break;                                 
                    case "UOM":                                 
                        param.Value = this.UOM;                   
                        break;                                 
                    
                    // TID is filled with the current local time as month-day-year text on a
                    // 24-hour clock, not with the stored TimeID.
                    case "TID":                                
                        DateTime TimeID = DateTime.Now;         
                        string time = TimeID.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = time;                      
                        break;                                 
                }                                              
                // No case writes UID, so that parameter keeps its incoming value and becomes
                // DBNull only if that value is null.
                if(param.Value == null)                          
                    param.Value = DBNull.Value;                  
            }                                                  
		}
	}
}
