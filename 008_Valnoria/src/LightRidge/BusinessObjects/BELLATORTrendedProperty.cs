using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Represents the trended property
	/// </summary>
    public class BELLATORTrendedProperty:BaseObject
    {
		#region Variable

		/// <summary>
		/// The ID
		/// </summary>
        private string _ID;

		/// <summary>
		/// The site component ID
		/// </summary>
        private string _siteComponentID;

		/// <summary>
		/// The site component property ID
		/// </summary>
		private string _siteComponentPropertyID;

		/// <summary>
		/// The is tracked
		/// </summary>
        private bool _isTracked;

		/// <summary>
		/// The is trended
		/// </summary>
		private bool _isTrended;

		/// <summary>
		/// The trended property name
		/// </summary>
		private string _name = "";
		
		#endregion

		#region Event Declaration

		/// <summary>
		/// Occurs when holds event for isTracked
		/// </summary>
		public event EventHandler IsTrackedChanged;

		
		/// <summary>
		/// Occurs when holds event for isTrended
		/// </summary>
		public event EventHandler IsTrendedChanged;

		#endregion

        /// <summary>
        /// Each new trended property gets a fresh GUID string as its key. A record loaded later
        /// through CopyRecord replaces it.
        /// </summary>
        public BELLATORTrendedProperty()
        {
			ID = Guid.NewGuid().ToString();
        }

        #region Properties
		/// <summary>
		/// <para>Represents the trend ID</para>
		/// </summary>
		[SymDataField("ID", "ID", "ID", Dock = 0.2)]
		[SymKeyField("ID")]
		public string ID
        {
            get { return _ID; }
            
			set
            {
				_ID = value;
                SetDirtyFlag("ID");
            }
        }

	    /// <summary>
		/// <para>Represents the trended property name</para>
		/// </summary>
		[SymDataField("Name", "Name", "SID_ATTRIBUTENAME", true, 0, DisplayTypes.Label, DisplayEditTypes.Editable)]
		public string Name
		{
			get { return _name; }
			set
			{
				// The old name is recorded only when there was one, so the first assignment leaves
				// no update entry.
				if (_name !=null && _name!="" )
				{
					MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
				}
				_name = value;
				SetDirtyFlag("Name");
			}
		}

		/// <summary>
		/// <para>Represent the site component ID</para>
		/// </summary>
		[SymForeignKeyField("SiteComponentID", typeof(BELLATORSiteComponents), "Name", "SiteComponentID", "Name", false)]
		[SymDataField("SiteComponentID", "SiteComponentID", "SID_SITECOMPONENT", true, 1, DisplayTypes.FKDropDown, Dock = 0.2)]
		public string SiteComponentID
		{
			get { return _siteComponentID; }
			set
			{
                // The old component ID is recorded only when it was non-empty. The first
                // assignment from CopyRecord is therefore not logged as a change.
                if (_siteComponentID != null && _siteComponentID != "")
                {
                    MarkForUpdation("SiteComponentID", "SiteComponentID", DateTime.Now.Ticks, _siteComponentID);
                }
			    _siteComponentID = value;
				SetDirtyFlag("SiteComponentID");
	
			}
		}

        /// <summary>
        /// <para>Represent the site component property ID</para>
        /// </summary>
        [SymDataField("SiteComponentPropertyID", "SiteComponentPropertyID", "SID_ATTRIBUTE", true, 2, DisplayTypes.FKDropDown, Dock = 0.2)]
		[SymForeignKeyField("ID", typeof(BELLATORSiteComponentProperties), "Name", "ID", "Name", true)]
		public string SiteComponentPropertyID
		{
            get { return _siteComponentPropertyID; }
            set
            {
                // The old value is recorded only when there was one, as for SiteComponentID.
                if (_siteComponentPropertyID != null && _siteComponentPropertyID != "")
                {
                    MarkForUpdation("SiteComponentPropertyID", "SiteComponentPropertyID", DateTime.Now.Ticks, _siteComponentPropertyID);
                }
				_siteComponentPropertyID = value;
                SetDirtyFlag("SiteComponentPropertyID");
	
            }
        }

		/// <summary>
		/// Represents the user ID
		/// </summary>
		private string _userID="";

		/// <summary>
		/// <para>Represents the user ID</para>
		/// </summary>
		[SymDataField("UID", "UserID", "User ID")]
		[SymUserField("UID")]
		public string UserID
		{
			get { return _userID; }
			set
			{
				// The user ID is stored as given, with no dirty flag or update record.
				_userID = value;
			}
		}
		
		/// <summary>
		/// Represents the time ID
		/// </summary>
		private string _timeID="";

		/// <summary>
		/// <para>Represents the time ID</para>
		/// </summary>
		[SymDataField("TID", "TimeID", "Time ID")]
		[SymTimeField("TID")]
		public string TimeID
		{
			get { return _timeID; }
			set
			{
				// The time ID is stored as given, with no dirty flag or update record.
				_timeID=value;
			}
		}

		/// <summary>
		/// <para>Represent the Tracked status</para>
		/// </summary>
		[SymDataField("IsTracked", "IsTracked", "SID_ISRECORDED", true, 15, DisplayTypes.Check, DisplayEditTypes.Editable, Dock = 0.2)]
		public bool IsTracked
		{
			get { return _isTracked; }
			set
			{
				// Unlike the string properties, the old flag is always recorded, even on the first
				// assignment and even when the value does not change.
				MarkForUpdation("IsTracked", "IsTracked", DateTime.Now.Ticks, _isTracked);
				_isTracked = value;

				// Subscribers are raised after the field is updated, so a handler reading
				// IsTracked sees the new value. The event fires on every set, including one to the
				// same value.
				if (IsTrackedChanged != null)
				{
					IsTrackedChanged(this, new EventArgs());
				}

				// The field is marked dirty only after the handlers return. An exception in a
				// handler leaves the new value set but not marked dirty.
				SetDirtyFlag("IsTracked");
			}
		}

		/// <summary>
		/// <para>Represents the trended status</para>
		/// </summary>
		[SymDataField("IsTrended", "IsTrended", "Is Trended", true, 15, DisplayTypes.Check, DisplayEditTypes.Editable, Dock = 0.2)]
		public bool IsTrended
		{
			get { return _isTrended; }
			set
			{
				// The old flag is always recorded, even on the first assignment.
				MarkForUpdation("IsTrended", "IsTrended", DateTime.Now.Ticks, _isTrended);
				_isTrended = value;

				// This is raised after the field changes, on every set, including one to the same
				// value.
				if (IsTrendedChanged != null)
				{
					IsTrendedChanged(this, new EventArgs());
				}

				// The field is marked dirty only after the handlers have run.
				SetDirtyFlag("IsTrended");
			}
		}

		#endregion

		#region Methods

        /// <summary>
        /// For copying the values from the record to variable names
        /// </summary>
        /// <param name="drec"> IDataRecord</param>
        /// <returns> void</returns>
        public override void CopyRecord(IDataRecord drec)
		{
			// DBNull columns are skipped, so the property keeps its current value. Name, IsTracked
			// and IsTrended are not read from the record.
			if (drec["ID"] != DBNull.Value)
				ID = (string)drec["ID"];
			if (drec["SiteComponentID"] != DBNull.Value)
				SiteComponentID = (string)drec["SiteComponentID"];
			if (drec["SiteComponentPropertyID"] != DBNull.Value)
				SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
			if (drec["UID"] != DBNull.Value)
				UserID = (string)drec["UID"];
			if (drec["TID"] != DBNull.Value)
				TimeID = (string)drec["TID"];
		}

        /// <summary>
        /// For setting the objects into parameters
        /// </summary>
        /// <param name="IParams"> IDataParameterCollection</param>
        /// <returns> void</returns>
        public override void SetData(IDataParameterCollection IParams)
		{
			// Parameters are matched by name with every "@" removed. Names not listed here keep
			// whatever value they already had.
			foreach (IDataParameter param in IParams)
			{
				string strParam = param.ParameterName.Replace("@", "");

				// Only the key and the two foreign keys are written to parameters. A null value
				// here is passed to the provider unchanged.
				switch (strParam)
				{
					case "ID":
						param.Value = ID;
						break;
					case "SiteComponentID":
						param.Value = SiteComponentID;
						break;
					case "SiteComponentPropertyID":
						param.Value = SiteComponentPropertyID;
						break;
				}
			}
		}

		#endregion
    }
}
