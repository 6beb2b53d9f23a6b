using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
    /// Represents a Level Object
	/// </summary>
	[SymDataTable("Levels")]	
    public class BELLATORLevel : BaseObject
	{
		/// <summary>
		/// _id holds the value saved to the "ID" column, exposed as LevelID.
		/// </summary>
		private string _id;
		private string _name;
		private string _description;

		private BELLATORSiteComponents _site=null;

        private BELLATORLevelLinks _levelLink = null;
		
		//BaseObject
		private string _userID="";
		private string _timeID="";

		/// <summary>
		/// Constructor
		/// </summary>
		public BELLATORLevel ()
		{
			// A new level gets a GUID key and empty child collections, so SiteComps and LevelLinks
			// are never null until a caller assigns null.
			LevelID = System.Guid.NewGuid().ToString();
			_site = new BELLATORSiteComponents();
            _levelLink = new BELLATORLevelLinks();

		}
		
		/// <summary>
        /// Property to hold the value of ID
		/// </summary>
        [SymDataField("ID", "LevelID", "LevelID", false, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eString)]		
		[SymKeyField("ID")]
		public string LevelID
		{
			get {
				return _id;
			}
			set {
				_id=value;
				// The dirty flag is named after the column "ID", not after the property LevelID.
				SetDirtyFlag("ID");
			}
		}		

 		/// <summary>
		/// Holds the name of the level.
		/// </summary>
        [SymDataField("Name", "Name", "SID_LEVELNAME", true, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eReadOnly)]
        public string Name
		{
			get {
				return _name;
			}
			set {
                // Replacing a non-empty Name records the old value first; the first assignment on
                // a new or loaded object is not recorded.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
				_name=value;
				SetDirtyFlag("Name");
			}
		}


        /// <summary>
        /// Holds the value of Description
        /// </summary>
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true,3,Valnoria.Globals.Enums.DisplayTypes.ptString,Valnoria.Globals.Enums.DisplayEditTypes.eReadOnly)]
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
		/// Collection of Site Components.
		/// </summary>
        [SymChildData("LevelID", typeof(BELLATORSiteComponents), "PlantUnit", "PlantUnit")]
		public BELLATORSiteComponents SiteComps
		{
			get {
				return _site;
			}
			set {
				_site=value;
			}
		}

        /// <summary>
        /// Level links are attached by LevelID, using ChildID as the key column.
        /// </summary>
        [SymChildData("LevelID", typeof(BELLATORLevelLinks), "ChildID", "ChildID")]
        public BELLATORLevelLinks LevelLinks
        {
            get {
                return _levelLink;
            }
            set {
                _levelLink=value;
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

		/// <summary>
		/// Function that assigns values from a Data Record.
		/// </summary>
		/// <param name="drec">Contains the data that is retrieved from the Database.</param>
		public override void CopyRecord(IDataRecord drec)
		{
			if(drec["ID"]!=System.DBNull.Value)
				LevelID = (string)drec["ID"];
			if(drec["Name"]!=System.DBNull.Value)
				Name = (string)drec["Name"];
			if(drec["Description"]!=System.DBNull.Value)
				Description = (string)drec["Description"];
 			if(drec["UID"]!=System.DBNull.Value)
				UserID = (string)drec["UID"];
			if(drec["TID"]!=System.DBNull.Value)
				TimeID = (string)drec["TID"];
		}

		/// <summary>
		/// Function that assigns values to the data parameters that are used for inserting 
		/// data into the database.
		/// </summary>
		/// <param name="IParams">Contains the data that needs to be stored in the database.</param>
		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter p in IParams)
			{
				switch(p.ParameterName.Replace("@",""))
				{
                    case "ID": p.Value = LevelID; break;
                   
					case "Name": p.Value = Name; break;
					case "Description": p.Value = Description; break;
                    case "TID":
                        // TID is the save time, not the TimeID property; format gives e.g.
                        // "07-04-2012 09:15:00".
                        DateTime tmm = System.DateTime.Now;
                       string strd = tmm.ToString("MM-dd-yyyy HH:mm:ss");
                        p.Value = strd; 
                       break;

				}
				// Converts null to DBNull so that an unset Description is stored as a database
				// NULL.
				if(p.Value==null) p.Value=DBNull.Value;
			}
		}
	
	}
}
