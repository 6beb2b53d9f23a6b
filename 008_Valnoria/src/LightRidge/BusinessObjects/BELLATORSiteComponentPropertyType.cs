/*
 * Stores one row of the SiteComponentPropertyTypes table as a business object, plus a typed
 * collection of such rows. CopyRecord loads fields from a data record through the setters, and
 * SetData writes them into command parameters matched by name. The PropertyType, Description and
 * IsDefault setters pass prior values to MarkForUpdation and flag their columns dirty, while ID,
 * UserID and TimeID are plain fields. The collection fixes its item type and adds a typed indexer
 * and GetChanges.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SiteComponentPropertyTypes")]
    public class BELLATORSiteComponentPropertyType : BaseObject
    {
        private string _id;
        /// <summary>
        /// Although named _direction, this field backs PropertyType.
        /// </summary>
        private string _direction;
        private string _description;
        private bool _isDefault;
        private string _userID = "";
        private string _timeID = "";

        public BELLATORSiteComponentPropertyType()
        {
            // Unlike the ID setter in the component property class, this one does not flag dirty,
            // so the new GUID is assigned silently.
            this.ID = Guid.NewGuid().ToString();
        }

        #region Properties

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        public string ID
        {
            get { return this._id; }
            set { this._id = value; }
        }

        [SymDataField("PropertyType", "PropertyType", "SID_PROPERTYTYPE", true, 0, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public string PropertyType
        {
            get { return this._direction; }
            set {
                // Only a non-empty previous value is logged, while SetDirtyFlag runs on every
                // assignment, even an unchanged one.
                if (_direction != null)
                    if (_direction != "")
                    {
                        MarkForUpdation("PropertyType", "PropertyType", DateTime.Now.Ticks, this._direction);
                    }
                this._direction = value;
                SetDirtyFlag("PropertyType");
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public string Description
        {
            get { return this._description; }
            set
            {
                if (this._description != null)
                    if (this._description != "")
                    {
                        MarkForUpdation("Description", "Description", DateTime.Now.Ticks, this._description);
                    }
                this._description = value;
                SetDirtyFlag("Description");
            }
        }
        [SymDataField("IsDefault", "IsDefault", "SID_ISDEFAULT", true, 1, DisplayTypes.CheckBox, DisplayEditTypes.Editable)]
        public bool IsDefault
        {
            get { return this._isDefault; }
            set {
                // Logs the previous value on every assignment, whether or not it changes.
                MarkForUpdation("IsDefault", "IsDefault", DateTime.Now.Ticks, _isDefault);
                this._isDefault = value;
                SetDirtyFlag("IsDefault");
            }
        }
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        #endregion

        #region Overrided functions

        /// <summary>
        /// DBNull columns are skipped and keep the current value; the other columns go through the
        /// setters, so loading logs old values and flags columns dirty.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];
            if (drec["PropertyType"] != System.DBNull.Value)
                PropertyType = (string)drec["PropertyType"];
            if (drec["Description"] != System.DBNull.Value)
                Description = (string)drec["Description"];
            if (drec["IsDefault"] != System.DBNull.Value)
                IsDefault = (bool)drec["IsDefault"];

            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Parameter names are matched with every "@" removed. TID gets the current local
                // time, and UID or unmatched parameters keep their value, or become DBNull if
                // null.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "PropertyType":
                        param.Value = PropertyType;
                        break;
                    case "Description":
                        param.Value = Description;
                        break;
                    case "IsDefault":
                        param.Value = IsDefault;
                        break;
                    case "TID":
                        DateTime ctime = DateTime.Now;
                        string time = ctime.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = time;
                        break;
                }
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
        #endregion
    }

    #region ComponentPropertyTypes
    public class BELLATORSiteComponentPropertyTypes : CustomCollection
    {
        public BELLATORSiteComponentPropertyTypes()
        {
            // Records the element type so the base collection knows what items it holds.
            this.ItemType = typeof(BELLATORSiteComponentPropertyType);
        }


        #region Properties

        public BELLATORSiteComponentPropertyType this[int index]
        {
            get
            {
                // The cast throws InvalidCastException if the base collection holds an item of
                // another type.
                return (BELLATORSiteComponentPropertyType)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public BELLATORSiteComponentPropertyTypes GetChanges()
        {
            // The cast succeeds only if the base GetChanges returns an instance of this collection
            // type.
            return (BELLATORSiteComponentPropertyTypes)base.GetChanges();
        }

        #endregion
    }
    #endregion
}
