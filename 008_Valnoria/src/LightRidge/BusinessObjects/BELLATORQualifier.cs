/*
 * Models a named qualifier with a description and user and time stamps, mapped to the "Qualifier"
 * table. A new instance gets a GUID key at once. CopyRecord loads a row into the properties and
 * overwrites that key, and SetData fills insert or update parameters by column name. The Name and
 * Description setters pass the previous non-empty value to MarkForUpdation before they change it.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("Qualifier")]
    public class BELLATORQualifier : BaseObject
    {
        #region Class Level Variable Declaration
        private string _QualifierID;
        private string _name;
        private string _description;
        /// <summary>
        /// UserID and TimeID start empty rather than null.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        #endregion

        /// <summary>
        /// A fresh GUID string gives each new qualifier a unique key before it is saved; loading a
        /// record replaces it.
        /// </summary>
        public BELLATORQualifier()
        {
            this.QualifierID = System.Guid.NewGuid().ToString();
        }
        #region "Public Properties"

        [SymDataField("QualifierID", "QualifierID", "QualifierID", false, 0, Globals.Enums.DisplayTypes.ReferenceValue, Globals.Enums.DisplayEditTypes.Normal, .2)]
        [SymKeyField("QualifierID")]
        public string QualifierID
        {
            get
            {
                return _QualifierID;
            }
            set
            {
                // The key setter sets the dirty flag but records no previous value.
                _QualifierID = value;
                SetDirtyFlag("QualifierID");
            }
        }

        [SymDataField("Name", "Name", "SID_NAME", true, 0, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Normal, .2)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // A previous Name goes to MarkForUpdation only if it was non-null and non-empty.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }

                _name = value;
                SetDirtyFlag("Name");
            }
        }

		[SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Normal, .2)]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                if (_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }

                _description = value;
                SetDirtyFlag("Description");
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
            // Neither this setter nor the TimeID setter records the old value or sets a dirty
            // flag.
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

        #endregion

        /// <summary>
        /// Columns holding DBNull are skipped, so the constructor's GUID and the empty user and
        /// time IDs stay in place.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["QualifierID"] != System.DBNull.Value) QualifierID = (string)drec["QualifierID"];
            if (drec["Name"] != System.DBNull.Value) Name = (string)drec["Name"];
            if (drec["Description"] != System.DBNull.Value) Description = (string)drec["Description"];
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter par in IParams)
            {
                string colName = par.ParameterName.Replace("@", "");
                switch (colName)
                {
                    case "QualifierID":
                        par.Value = this.QualifierID;
                        break;

                    case "Name":
                        par.Value = this.Name;
                        break;

                    case "Description":
                        par.Value = this.Description;
                        break;

                    // The TID parameter gets the current local time in the form "MM-dd-yyyy
                    // HH:mm:ss", not the TimeID property. The local variable shadows that
                    // property.
                    case "TID":
                        DateTime TrueTime = DateTime.Now;
                        string TimeID = TrueTime.ToString("MM-dd-yyyy HH:mm:ss");
                        par.Value = TimeID;
                        break;
                }

                // Parameters with no value become DBNull; UID has no case here, so it ends as
                // DBNull unless a value was already set.
                if (par.Value == null)
                    par.Value = System.DBNull.Value;
            }
        }
    }
}
