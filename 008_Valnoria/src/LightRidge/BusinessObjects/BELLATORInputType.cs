/*
 * Represents one row of the InputType table: an input type key, a name and a description, plus UID
 * and TID columns. The constructor gives each instance a GUID key, CopyRecord loads columns
 * through the property setters, and SetData fills named command parameters. The Name and
 * Description setters both flag the field dirty, and when they replace an existing non-empty value
 * they first pass that old value to MarkForUpdation.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("InputType")]
    public class BELLATORInputType : BaseObject
	{
        private string _inputTypeID;
        private string _name;
		private string _description;

        // Common Data
		private string _userID="";
		private string _timeID="";

		public BELLATORInputType ()
		{
			// Assigning through the property rather than the field means a new object already has
			// InputTypeID flagged dirty.
			InputTypeID = System.Guid.NewGuid().ToString();
		}

        /// <summary>
        /// Holds  unique key.
        /// </summary>
        [SymKeyField("InputTypeID")]
        [SymDataField("InputTypeID", "InputTypeID", "InputTypeID", false, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eString,0.2)]
		public string InputTypeID
		{
			get {
				return _inputTypeID;
			}
			set {
				_inputTypeID=value;
				SetDirtyFlag("InputTypeID");

			}
		}


        [SymDataField("Name", "Name", "SID_NAME", true, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eReadOnly, 0.2)]
        public string Name
        {
            get {
                return _name;
            }
            set {
                // Null or empty prior values are skipped, so the first assignment, such as loading
                // a fresh object in CopyRecord, records nothing. A later change from "Pump" to
                // "Valve" passes "Pump" with the current tick count. The call must come before the
                // assignment, or the old value would be lost.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name=value;
                SetDirtyFlag("Name");
            }
        }
		/// <summary>
        /// Holds the value of InputType Description
		/// </summary>
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eReadOnly, 0.2)]
        public string Description
		{
			get {
				return _description;
			}
			set {
                if (_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description=value;
                SetDirtyFlag("Description");
			}
		}


        /// <summary>
        /// Contains User ID
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false,0,Valnoria.Globals.Enums.DisplayTypes.ptString,Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string UserID
        {
			get {
				return _userID;
			}
			set {
				_userID=value;
			}
		}

        /// <summary>
        /// Contains Time ID
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false,0,Valnoria.Globals.Enums.DisplayTypes.ptString,Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        [SymTimeField("TID")]
        public string TimeID
        {
			get {
				return _timeID;
			}
			set {
				_timeID=value;
			}
		}

		public override void CopyRecord(IDataRecord drec)
		{
			// Only non-null columns are copied. Because the setters run, loading onto an object
			// that already holds a Name or Description also records the replaced values.
			if(drec["InputTypeID"]!=System.DBNull.Value)
                InputTypeID = (string)drec["InputTypeID"];
            if (drec["Name"] != System.DBNull.Value)
                Name = (string)drec["Name"];
			if(drec["Description"]!=System.DBNull.Value)
				Description = (string)drec["Description"];
 			if(drec["UID"]!=System.DBNull.Value)
				UserID = (string)drec["UID"];
			if(drec["TID"]!=System.DBNull.Value)
				TimeID = (string)drec["TID"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter p in IParams)
			{
				switch(p.ParameterName.Replace("@",""))
				{
                    case "InputTypeID": p.Value = InputTypeID; break;
                    case "Name": p.Value = Name; break;
					case "Description": p.Value = Description; break;
                    // The stamp uses the current local time, not TimeID. UID has no case here, so
                    // that parameter keeps its existing value or becomes DBNull below.
                    case "TID":
                        DateTime tmm = System.DateTime.Now;
                        string strd = tmm.ToString("MM-dd-yyyy HH:mm:ss");
                        p.Value = strd;
                        break;

				}
				if(p.Value==null) p.Value=DBNull.Value;
			}
		}
	}
}
