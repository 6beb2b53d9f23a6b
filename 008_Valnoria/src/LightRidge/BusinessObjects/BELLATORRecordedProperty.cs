/*
 * Marks one site component property for recording, with flags for whether it is tracked and
 * trended, and maps it to and from database rows. A new instance gets a GUID ID. String setters
 * pass the previous non-empty value to MarkForUpdation and then set a dirty flag. The two flag
 * setters always record the old value and raise their change events before setting the flag.
 * CopyRecord and SetData move a subset of the columns between the object and the database by
 * column name.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORRecordedProperty : BaseObject
    {
        #region Class Level Variable Declaration

        private string _ID;
        private string _siteComponentID;
        private string _siteComponentPropertyID;
        private bool _isTracked;
        private bool _isTrended;
        /// <summary>
        /// Backing delegates for IsTrackedChanged and IsTrendedChanged, invoked by the matching
        /// setters with empty EventArgs.
        /// </summary>
        private EventHandler _isTrackedChangedEvent;
        private EventHandler _isTrendedChangedEvent;
        /// <summary>
        /// UserID, TimeID and Name start as empty strings, so their first assignment records no
        /// previous value.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        private string _name = "";
        #endregion
        /// <summary>
        /// A fresh GUID string gives each new record a unique key; CopyRecord replaces it on load.
        /// </summary>
        public BELLATORRecordedProperty()
        {
            this.ID = Guid.NewGuid().ToString();
        }

        #region "Public Properties"

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, Globals.Enums.DisplayTypes.ReferenceValue, Globals.Enums.DisplayEditTypes.Normal, .2)]
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                this.SetDirtyFlag("ID");
            }
        }
        [SymDataField("Name", "Name", "SID_ATTRIBUTENAME", true, 0, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Normal)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // A previous Name is recorded only if it was non-null and non-empty;
                // SiteComponentID and SiteComponentPropertyID follow the same rule.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }

                _name = value;
                this.SetDirtyFlag("Name");
            }
        }

		[SymForeignKeyField("SiteComponentID",typeof(BELLATORSiteComponents),"Name","SiteComponentID","Name",false)]
        [SymDataField("SiteComponentID", "SiteComponentID", "SID_SITECOMPONENT", true, 1, Globals.Enums.DisplayTypes.ReferenceValue, Globals.Enums.DisplayEditTypes.Normal, .2)]
        public string SiteComponentID
        {
            get
            {
                return _siteComponentID;
            }
            set
            {
                if (_siteComponentID != null && _siteComponentID != "")
                {
                    MarkForUpdation("SiteComponentID", "SiteComponentID", DateTime.Now.Ticks, _siteComponentID);
                }

                _siteComponentID = value;
                this.SetDirtyFlag("SiteComponentID");
            }
        }
        [SymForeignKeyField("ID", typeof(BELLATORSiteComponentProperties), "Name", "ID", "Name", true)]
        [SymDataField("SiteComponentPropertyID", "SiteComponentPropertyID", "SID_ATTRIBUTE", true, 2, Globals.Enums.DisplayTypes.ReferenceValue, Globals.Enums.DisplayEditTypes.Normal, .2)]
        public string SiteComponentPropertyID
        {
            get
            {
                return _siteComponentPropertyID;
            }
            set
            {
                if (_siteComponentPropertyID != null && _siteComponentPropertyID != "")
                {
                    MarkForUpdation("SiteComponentPropertyID", "SiteComponentPropertyID", DateTime.Now.Ticks, _siteComponentPropertyID);
                }

                _siteComponentPropertyID = value;
                this.SetDirtyFlag("SiteComponentPropertyID");
            }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, Globals.Enums.DisplayTypes.ReferenceValue, Globals.Enums.DisplayEditTypes.Normal)]
        [SymUserField("UID")]
        public string UserID
        {
            get
            {
                return _userID;
            }
            // This setter and the TimeID setter only store the value; they record nothing and set
            // no dirty flag.
            set
            {
                _userID = value;
            }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, Globals.Enums.DisplayTypes.ReferenceValue, Globals.Enums.DisplayEditTypes.Normal)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get
            {
                return _timeID;
            }
            set
            {
                _timeID = value;
            }

        }


        [SymDataField("IsTracked", "IsTracked", "SID_ISRECORDED", true, 15, Valnoria.Globals.Enums.DisplayTypes.RadioButton, Valnoria.Globals.Enums.DisplayEditTypes.Normal, .2)]
        public bool IsTracked
        {
            get
            {
                return _isTracked;
            }
            set
            {
                // The old flag value is always recorded, even when the new value is the same.
                MarkForUpdation("IsTracked", "IsTracked", DateTime.Now.Ticks, _isTracked);
                _isTracked = value;
                // The event fires after the field is updated, so handlers see the new value; it
                // fires on every assignment, not only on a real change.
                if (_isTrackedChangedEvent != null)
                {
                    _isTrackedChangedEvent(this, new EventArgs());
                }
                this.SetDirtyFlag("IsTracked");
            }
        }


        [SymDataField("IsTrended", "IsTrended", "Is Trended", true, 15, Valnoria.Globals.Enums.DisplayTypes.RadioButton, Valnoria.Globals.Enums.DisplayEditTypes.Normal, .2)]
        public bool IsTrended
        {
            get
            {
                return _isTrended;
            }
            set
            {
                // Same order as IsTracked: record the old value, store, notify, then flag dirty.
                MarkForUpdation("IsTrended", "IsTrended", DateTime.Now.Ticks, _isTrended);
                _isTrended = value;
                if (_isTrendedChangedEvent != null)
                {
                    _isTrendedChangedEvent(this, new EventArgs());
                }
                this.SetDirtyFlag("IsTrended");
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when IsTracked changes
        /// </summary>
        public event EventHandler IsTrackedChanged
        {
            add
            {
                _isTrackedChangedEvent += value;
            }
            remove
            {
                _isTrackedChangedEvent -= value;
            }
        }

        public event EventHandler IsTrendedChanged
        {
            add
            {
                _isTrendedChangedEvent += value;
            }
            remove
            {
                _isTrendedChangedEvent -= value;
            }
        }

        #endregion 


        #region "Base Object Implementation"
        /// <summary>
        /// Reads ID, SiteComponentID, SiteComponentPropertyID, UID and TID only. Name and the two
        /// flags keep their current values, and DBNull columns are skipped.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["SiteComponentID"] != System.DBNull.Value) SiteComponentID = (string)drec["SiteComponentID"];
            if (drec["SiteComponentPropertyID"] != System.DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];

        }
        /// <summary>
        /// Fills only the ID, SiteComponentID and SiteComponentPropertyID parameters after removing
        /// every "@"; parameters with other names are left as they are.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter par in IParams)
            {
                string colName = par.ParameterName.Replace("@", "");
                switch (colName)
                {
                    case "ID":
                        par.Value = this.ID;
                        break;
                    case "SiteComponentID":
                        par.Value = this.SiteComponentID;
                        break;
                    case "SiteComponentPropertyID":
                        par.Value = this.SiteComponentPropertyID;
                        break;
                }
            }
        }
        #endregion
    }
}
