/*
 * Maps rows of the ModeSets and ModeSetDefinitions tables to editable objects and groups each kind
 * in a typed collection. A new object gets a new GUID string as its key. CopyRecord then fills
 * fields from a data record, skipping DBNull columns, and SetData later copies the fields into
 * command parameters matched by name. The text setters hand the previous value to MarkForUpdation
 * and call SetDirtyFlag, which is how the base class learns what changed. A definition row pairs
 * one mode set ID with one mode ID.
 */
#region Included Namespaces
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
#endregion

namespace Valnoria.LightRidge.BusinessObjects
{
   /// <summary>
   /// Represents a record from a table.
   /// </summary>
   [SymDataTable("ModeSets")]
   public class BELLATORModeSet : BaseObject
   {
		#region Private Memebers

		private string _id;
		private string _modeSetName;
		private string _description;
        /// <summary>
        /// Backs ActiveSet. Neither CopyRecord nor SetData reads or writes ActiveSet, so after
        /// loading it keeps its default false until it is assigned directly.
        /// </summary>
        private bool _ActiveSet;
        /// <summary>
        /// UserID and TimeID start as empty strings rather than null, so reading them on a new
        /// object never yields null.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";

		#endregion

		#region Constructors

		public BELLATORModeSet()
		{
			// A fresh GUID gives a new, unsaved mode set a unique key at once. CopyRecord replaces
			// it whenever the record's ID column is not DBNull.
			this.ID = System.Guid.NewGuid().ToString();
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Property for object ID
		/// </summary>
		[ SymDataField( "ID", "ID", "ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.ReadOnly, 0.2)]
		[ SymKeyField( "ID" ) ]
		public  string ID
		{
			get
			{
				return _id;
			}
			set
			{
				this._id = value;
				SetDirtyFlag( "ID" );
			}
		}
		
		/// <summary>
		/// Property for ModeSetName.
		/// </summary>
		[ SymDataField( "ModeSetName", "ModeSetName", "SID_MODESETNAME", true, 0, DisplayTypes.Undefined, DisplayEditTypes.Mandatory, 0.2)]
		public  string ModeSetName
		{
			get
			{
				return _modeSetName ;
			}
			set
			{
                // The old value goes to MarkForUpdation only when there was one. The first
                // assignment from null or empty, as when CopyRecord fills a new object, skips that
                // call, but SetDirtyFlag still runs after the new value is stored.
                if (_modeSetName != null && _modeSetName != "")
                {
                    MarkForUpdation("ModeSetName", "ModeSetName", DateTime.Now.Ticks, this._modeSetName);
                }
				this._modeSetName = value ;
				SetDirtyFlag( "ModeSetName" ) ;
			}
		}

		/// <summary>
		/// Property for Description.
		/// </summary>
		[ SymDataField( "Description", "Description", "SID_DESCRIPTION", true, 1, DisplayTypes.Undefined, DisplayEditTypes.Mandatory, 0.2)]
		public  string Description
		{
			get
			{
				return _description ;
			}
			set
			{
                if (_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, this._description);
                }
				this._description = value ;
				SetDirtyFlag( "Description" ) ;
			}
		}

       /// <summary>
       /// This is declared as a view field rather than a data field. Its setter records the old
       /// value on every assignment, even an unchanged one, and never calls SetDirtyFlag.
       /// </summary>
       [SymViewField("ActiveSet", "ActiveSet", "SID_ACTIVESET", true, 0, DisplayTypes.CheckBox, DisplayEditTypes.Mandatory, 0.5, typeof(bool))]
        public bool ActiveSet
        {
            get
            {
                return _ActiveSet;
            }
            set
            {
                MarkForUpdation("ActiveSet", "ActiveSet", DateTime.Now.Ticks, this._ActiveSet);
                this._ActiveSet = value;
            }
        }

        /// <summary>
        /// Property for UID.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.ReadOnly)]
        public string UserID
        {
            get { return _userID; }
            set
            {
                // Assigning UserID records nothing as changed. Its value arrives from the UID
                // column in CopyRecord.
                this._userID = value;
            }
        }

        /// <summary>
        /// Property for TID.
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.ReadOnly)]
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
			// A DBNull column leaves the current value in place, so a null ID keeps the
			// constructor's GUID. Values go through the property setters, so loading also calls
			// SetDirtyFlag and, for fields that already held text, MarkForUpdation.
			if(drec["ID"] != System.DBNull.Value) this.ID = (string)drec["ID"];
			if(drec["ModeSetName"] != System.DBNull.Value) this.ModeSetName = (string)drec["ModeSetName"];
			if(drec["Description"] != System.DBNull.Value) this.Description = (string)drec["Description"];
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
				// Every @ is stripped before matching, so @ModeSetName and ModeSetName both land
				// in the same case.
				string parameterName = dataParameter.ParameterName.Replace("@", "");
				switch(parameterName)
				{
					case "ID":
						dataParameter.Value = this.ID;
						break;
					case "ModeSetName":
						dataParameter.Value = this.ModeSetName ;
						break;
					case "Description":
						dataParameter.Value = this.Description ;
						break;
                    // TID is not taken from TimeID. Each call stamps the current local time as
                    // month-day-year text with a 24-hour clock. UID has no case here, so a UID
                    // parameter keeps whatever value it already carried.
                    case "TID":
                        DateTime a = DateTime.Now;
                        string s = a.ToString("MM-dd-yyyy HH:mm:ss");
                        dataParameter.Value = s;
                        break;
                    
                }
				// Any parameter still null is sent as DBNull. This covers a null property and an
				// unmatched name that had no value.
				if(dataParameter.Value == null )
					dataParameter.Value = DBNull.Value;
			}
		}

		#endregion
	}
    
   /// <summary>
   /// Represents one ModeSetDefinitions row that links a mode set to a mode. Its ModeSetID and
   /// ModeID setters follow the same old-value and dirty-flag rules as BELLATORModeSet.
   /// </summary>
   [SymDataTable("ModeSetDefinitions")]
   public class BELLATORModeSetDefinition : BaseObject
   {
		#region Private Memebers

		private string _id;
		private string _modeSetID;
		private string _modeID;

		#endregion

		#region Constructors

		public BELLATORModeSetDefinition()
		{
			this.ID = System.Guid.NewGuid().ToString();
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Property for ID.
		/// </summary>
		[ SymDataField( "ID", "ID", "ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.ReadOnly, 0.2)]
		[ SymKeyField( "ID" ) ]
		public  string ID
		{
			get
			{
				return _id;
			}
			set
			{
				this._id = value;
				SetDirtyFlag( "ID" );
			}
		}
		/// <summary>
		/// Property for ModeSetID.
		/// </summary>
		
		[ SymDataField( "ModeSetID", "ModeSetID", "SID_MODESETID", true, 0, DisplayTypes.Undefined, DisplayEditTypes.Mandatory, 0.2)]
		[ SymForeignKeyField( "ModeSetID", typeof( BELLATORModeSets ), "ModeSetName", "ID" )]
		public  string ModeSetID
		{
			// The foreign-key attribute names BELLATORModeSets together with its ModeSetName and
			// ID members. The string stored here is a mode set's ID.
			get
			{
				return _modeSetID ;
			}
			set
			{
                if (_modeSetID != null && _modeSetID != "")
                {
                    MarkForUpdation("ModeSetID", "ModeSetID", DateTime.Now.Ticks, this._modeSetID);
                }
				this._modeSetID = value ;
				SetDirtyFlag( "ModeSetID" ) ;
			}
		}
		/// <summary>
		/// Property for ModeID.
		/// </summary>
		[ SymForeignKeyField( "ModeID", typeof( BELLATORModes ), "ModeName", "ModeId")]
		[ SymDataField( "ModeID", "ModeID", "SID_MODEID", true, 1, DisplayTypes.Undefined, DisplayEditTypes.Mandatory, 0.2)]
		public  string ModeID
		{
			// The foreign-key attribute names BELLATORModes together with its ModeName and ModeId
			// members.
			get
			{
				return _modeID ;
			}
			set
			{
                if (_modeID != null && _modeID != "")
                {
                    MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, this._modeID);
                }
				this._modeID = value ;
				SetDirtyFlag( "ModeID" ) ;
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
			// Only ID, ModeSetID and ModeID are read; this record has no UID or TID columns to
			// copy.
			if(drec["ID"] != System.DBNull.Value) this.ID = (string)drec["ID"];
			if(drec["ModeSetID"] != System.DBNull.Value) this.ModeSetID = (string)drec["ModeSetID"];
			if(drec["ModeID"] != System.DBNull.Value) this.ModeID = (string)drec["ModeID"];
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
					// There is no TID case here, so rows of this table get no time stamp from
					// SetData.
					case "ID":
						dataParameter.Value = this.ID;
						break;
					case "ModeSetID":
						dataParameter.Value = this.ModeSetID ;
						break;
					case "ModeID":
						dataParameter.Value = this.ModeID ;
						break;
				}
				if(dataParameter.Value == null )
					dataParameter.Value = DBNull.Value;
			}
		}

		#endregion
	}

	#region class BELLATORModeSetDefinitions
	[Serializable]
	public class BELLATORModeSetDefinitions : CustomCollection
	{

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public BELLATORModeSetDefinitions() : base()
		{
			// ItemType records BELLATORModeSetDefinition as the item class for the base
			// collection.
			base.ItemType = typeof( BELLATORModeSetDefinition );
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Indexer of BELLATORModeSetDefinitions.
		/// </summary>
		public BELLATORModeSetDefinition this[ int index]
		{
			// The cast throws InvalidCastException if the slot holds an object of another type.
			get{ return (BELLATORModeSetDefinition)base[ index ]; }
			set{ base[ index ] = value; }
		}
		/// <summary>
		/// Returns only the changed items from this collection.
		/// </summary>
		/// <returns></returns>
		public BELLATORModeSetDefinitions GetChanges()
		{
			// The base result is cast, so base.GetChanges must return this same collection type or
			// the cast throws.
			return (BELLATORModeSetDefinitions)base.GetChanges();
		}

		#endregion

	}
	#endregion

    #region class BELLATORModeSets

	/// <summary>
	/// Typed collection of BELLATORModeSet items. The ModeSetID foreign-key attribute on
	/// BELLATORModeSetDefinition refers to this collection.
	/// </summary>
	[Serializable]
	public class BELLATORModeSets : CustomCollection
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public BELLATORModeSets() : base()
		{
			// Items built by this collection are BELLATORModeSet records.
			base.ItemType = typeof( BELLATORModeSet );
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Indexer of BELLATORModeSets.
		/// </summary>
		public BELLATORModeSet this[ int index]
		{
			get{ return (BELLATORModeSet)base[ index ]; }
			set{ base[ index ] = value; }
		}
		/// <summary>
		/// Returns only the changed items from this collection.
		/// </summary>
		/// <returns></returns>
		public BELLATORModeSets GetChanges()
		{
			return (BELLATORModeSets)base.GetChanges();
		}
		
		#endregion

	}
    #endregion
}
