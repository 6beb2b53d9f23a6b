#region Imports

using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Data;

#endregion

namespace Valnoria.LightRidge.BusinessObjects
{
   /// <summary>
   /// Represents a record from a table.
   /// </summary>
   [SymDataTable("ModeType")]
   public class BELLATORModeType : BaseObject
    {
		#region Private Members

		private string _modeTypeID;
        private string _name;
        private string _userID = "";
        private string _timeID = "";
        #endregion

        #region Constructors
        public BELLATORModeType()
		{
			// The key is a new GUID until CopyRecord supplies a stored ID.
			this.ID = System.Guid.NewGuid().ToString();
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Property for ID.
		/// </summary>
		[ SymKeyField( "ID" ) ]
		[ SymDataField( "ID", "ID", "Mode Type ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.Undefined, DisplayEditTypes.ReadOnly)]
		public  string ID
		{
			get
			{
				return _modeTypeID;
			}
			set
			{
				this._modeTypeID = value;
				SetDirtyFlag( "ID" );
			}
		}
		
		/// <summary>
		/// Property for Name.
		/// </summary>
		[ SymDataField( "Name", "Name", "SID_MODETYPE", true, 0, Valnoria.Globals.Enums.DisplayTypes.Undefined, DisplayEditTypes.Mandatory)]
		public  string Name
		{
			get
			{
				return _name ;
			}
			set
			{
                // The old name is logged only when it was non-empty, so loading a record into a
                // new object records no update.
                if (this._name != null && this._name != "")
                {
                    this.MarkForUpdation("Name", "Name", DateTime.Now.Ticks, this._name);
                }
				// The old value is saved before this assignment. Swapping the steps would record
				// the new name as the previous one.
				this._name = value ;
				SetDirtyFlag( "Name" ) ;
			}
		}
        /// <summary>
        /// Property for UID.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.Undefined, DisplayEditTypes.ReadOnly)]
        public string UserID
        {
            get { return _userID; }
            set
            {
                this._userID = value;
            }
        }

        /// <summary>
        /// Property for TID.
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.Undefined, DisplayEditTypes.ReadOnly)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set
            {
                this._timeID = value;
            }
        }


        #endregion

		#region Methods

		/// <summary>
		/// Copies the data from a record.
		/// </summary>
		/// <param name="drec">Record to be copied.</param>
		public override void CopyRecord(IDataRecord drec)
		{
			// DBNull columns leave the current values unchanged.
			if(drec["ID"] != System.DBNull.Value) this.ID = (string)drec["ID"];
			if(drec["Name"] != System.DBNull.Value) this.Name = (string)drec["Name"];
            if (drec["UID"] != System.DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) this.TimeID = (string)drec["TID"];
		}

		/// <summary>
		/// Populates the command parameters with the data from the business object.
		/// </summary>
		/// <param name="IParams">Parameters to be populated.</param>
		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter dataParameter in IParams)
			{
				string parameterName = dataParameter.ParameterName.Replace("@", "");
				switch(parameterName)
				{
					case "ID":
						dataParameter.Value = this.ID;
						break;
					case "Name":
						dataParameter.Value = this.Name ;
						break;
                    // TID always receives the current local time as month-day-year text with a
                    // 24-hour clock, for example "…-… 09:30:00". It ignores TimeID.
                    case "TID":
                        DateTime a = DateTime.Now;
                        string s = a.ToString("MM-dd-yyyy HH:mm:ss");
                        dataParameter.Value = s;
                        break;
                }
				// ADO.NET needs DBNull rather than null to send SQL NULL. Unmatched parameters
				// keep their prior values.
				if(dataParameter.Value == null )
					dataParameter.Value = DBNull.Value;
			}
		}
        #endregion
    }

    #region BELLATORModeTypes
	[Serializable]
	public class BELLATORModeTypes: CustomCollection
	{
        #region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public BELLATORModeTypes() : base()
		{
			// The base collection creates BELLATORModeType items for rows.
			base.ItemType = typeof( BELLATORModeType );
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Indexer of BELLATORModeTypes.
		/// </summary>
		public BELLATORModeType this[ int index]
		{
			get{ return (BELLATORModeType)base[ index ]; }
			set{ base[ index ] = value; }
		}
		/// <summary>
		/// Returns only the changed items from this collection.
		/// </summary>
		/// <returns></returns>
		public BELLATORModeTypes GetChanges()
		{
			return (BELLATORModeTypes)base.GetChanges();
		}
        #endregion

        #region Helper Functionss
        public void Sort()
        {
        }

        #endregion
    }
    #endregion
}
