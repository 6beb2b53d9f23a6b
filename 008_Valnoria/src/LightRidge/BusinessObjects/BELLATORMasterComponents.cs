/*
 * Maps a master component record, stored in the MasterComponentTypes table, to an object that
 * carries data-binding attributes, and keeps a collection of such objects. CopyRecord reads a
 * component's columns from an IDataRecord, and SetData writes them to command parameters. The
 * Name, ComponentID and Description setters pass each replaced non-empty value to MarkForUpdation
 * and then set the dirty flag. The collection indexes its items by ID as they are added, finds
 * them by name with a scan, and builds collections by component type that share the same item
 * objects.
 */
using System;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
    [Valnoria.BusinessObjects.SymDataTable("MasterComponentTypes")]
    public class BELLATORMasterComponent : Valnoria.BusinessObjects.BaseObject, System.ComponentModel.IDataErrorInfo
    {
        string _componentID;
        BELLATORSiteComponents _siteComponentsObj;
        string _description;
        /// <summary>
        /// The constructor replaces this with a new GUID string, so each new object has its own ID
        /// until CopyRecord or a caller sets another.
        /// </summary>
        string _id = "GUID";
        string _name = "";
        string _userID = "";
        string _timeID = "";
        BELLATORMasterProperties _properties = null;

        /// <summary>
        /// Gives each new object a fresh GUID as ID and empty child collections, so Properties and
        /// SiteComponentsObj are not null unless a caller sets them so.
        /// </summary>
        public BELLATORMasterComponent()
        {
            ID = System.Guid.NewGuid().ToString();
            _properties = new BELLATORMasterProperties();
            _siteComponentsObj = new BELLATORSiteComponents();
        }

        [Valnoria.BusinessObjects.SymKeyField("ID")]
        [Valnoria.BusinessObjects.SymDataField("ID", "ID", "Component ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.Disabled)]
        public string ID
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
                this.SetDirtyFlag("ID");
            }
        }

        [Valnoria.BusinessObjects.SymDataField("Name", "ComponentName", "SID_MASTER_PLANT_ITEMS", true, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.Disabled, 0.5, true)]
        public string ComponentName
        {
            get
            {
                return _name;
            }

            // The old name goes to MarkForUpdation, with the current tick count, only if it was
            // neither null nor empty. Setting "Pump" on a new object records nothing; changing it
            // then to "Valve" records "Pump". The dirty flag is set in both cases.
            set
            {
                if (_name != "" && _name != null)
                {
                    this.MarkForUpdation("Name", "ComponentName", System.DateTime.Now.Ticks, _name);
                }

                _name = value;
                this.SetDirtyFlag("Name");
            }
        }

        [Valnoria.BusinessObjects.SymForeignKeyField("ComponentID", typeof(LightRidge.BusinessObjects.BELLATORComponentTypes), "Name", "ID")]
        [Valnoria.BusinessObjects.SymDataField("ComponentID", "ComponentID", "SID_MASTERPLANTITEMTYPE", true, 3, Valnoria.Globals.Enums.DisplayTypes.ComboBox, Valnoria.Globals.Enums.DisplayEditTypes.Disabled, 0.5, true)]
        [System.ComponentModel.Browsable(true)]
        public string ComponentID
        {
            get
            {
                return _componentID;
            }
            // Same rule as ComponentName: only a replaced value that is neither null nor empty is
            // passed to MarkForUpdation.
            set
            {
                if (_componentID != "" && _componentID != null)
                {
                    this.MarkForUpdation("ComponentID", "ComponentID", System.DateTime.Now.Ticks, _componentID);
                }

                _componentID = value;
                this.SetDirtyFlag("ComponentID");
            }
        }

        [Valnoria.BusinessObjects.SymDataField("Description", "Description", "SID_DESCRIPTION", true, 2, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.Disabled, 0.5)]
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (_description != "" && _description != null)
                {
                    this.MarkForUpdation("Description", "Description", System.DateTime.Now.Ticks, _description);
                }

                _description = value;
                this.SetDirtyFlag("Description");
            }
        }

        [Valnoria.BusinessObjects.SymUserField("UID"), Valnoria.BusinessObjects.SymDataField("UID", "UserID", "User ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        public string UserID
        {
            get
            {
                return _userID;
            }
            // Unlike the editable fields, UserID and TimeID set no dirty flag. CopyRecord fills
            // them from the UID and TID columns.
            set
            {
                _userID = value;
            }
        }

        [Valnoria.BusinessObjects.SymTimeField("TID"), Valnoria.BusinessObjects.SymDataField("TID", "TimeID", "Time ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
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

        [Valnoria.BusinessObjects.SymChildData("ID", typeof(BELLATORMasterProperties), "ComponentID", "ComponentTypeID")]
        public BELLATORMasterProperties Properties
        {
            get { return _properties; }
            // Any collection, null included, replaces the one the constructor made.
            set { _properties = value; }
        }

        [Valnoria.BusinessObjects.SymChildData("ID", typeof(BELLATORSiteComponents), "ComponentID", "ComponentTypeID")]
        public BELLATORSiteComponents SiteComponentsObj
        {
            get { return _siteComponentsObj; }
            set { _siteComponentsObj = value; }
        }

        /// <summary>
        /// Copies each column that is not DBNull through the property setters. A DBNull column
        /// leaves the current value, so ID keeps the constructor's GUID. Copying onto an object
        /// that already has a name or description records the old value through MarkForUpdation.
        /// Each non-null column must hold a string, or the cast throws InvalidCastException.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["Name"] != System.DBNull.Value) ComponentName = (string)drec["Name"];
            if (drec["ComponentID"] != System.DBNull.Value) ComponentID = (string)drec["ComponentID"];
            if (drec["Description"] != System.DBNull.Value) Description = (string)drec["Description"];
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            string ColumnName;

            foreach (System.Data.IDataParameter prm in IParams)
            {
                // Every "@" is removed, so "@Name" matches "Name". Parameters whose names are not
                // in the switch, UID among them, keep the value they had.
                ColumnName = prm.ParameterName.Replace("@", "");

                switch (ColumnName)
                {
                    case "ID":
                        prm.Value = this.ID;
                        break;
                    case "Name":
                        prm.Value = this.ComponentName;
                        break;
                    case "ComponentID":
                        prm.Value = this.ComponentID;
                        break;
                    case "Description":
                        prm.Value = this.Description;
                        break;
                    case "TID":
                        // TID is stamped with the local time of the call as month-day-year text,
                        // not taken from TimeID.
                        string CurrentDate = DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss");
                        prm.Value = CurrentDate;
                        break;
                }

                // Any value still null, from a null property or an untouched parameter, is sent as
                // DBNull.Value, since ADO.NET treats a null parameter value as not supplied.
                if (prm.Value == null)
                    prm.Value = System.DBNull.Value;

            }
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Data-binding validation returns an error text only when ComponentName is exactly "TEST".
        /// Every other column and value returns null, meaning no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "ComponentName")
                {
                    if (ComponentName == "TEST")
                    {
                        return "Big Error";
                    }
                }

                return null;
            }
        }

        public string Error
        {
            // Null reports no error for the object as a whole.
            get { return null; }
        }

        #endregion
    }
    

    public class BELLATORMasterComponents : Valnoria.BusinessObjects.CustomCollection
    {
        /// <summary>
        /// Keyed by ID and filled only through ItemAdded. When IDs repeat, the first item added
        /// keeps the entry.
        /// </summary>
        Dictionary<string, BELLATORMasterComponent> _mastCompFinder = new Dictionary<string, BELLATORMasterComponent>();

        public BELLATORMasterComponents()
            : base()
        {
            this.ItemType = typeof(BELLATORMasterComponent);
            ItemAdded += new EventHandler(BELLATORMasterComponents_ItemAdded);
        }

        public new BELLATORMasterComponent this[int index]
        {
            get
            {

                return (BELLATORMasterComponent)base[index];

            }

            // Replacing an item by index raises no ItemAdded, so the ID lookup is not updated for
            // the new item.
            set
            {
                base[index] = value;
            }

        }

        public new BELLATORMasterComponents GetChanges()
        {
            return (BELLATORMasterComponents)base.GetChanges();
        }

        /// <summary>
        /// Scans the items that ItemFilter shows and compares each ComponentName, case-sensitively,
        /// with the argument. Returns the first match, or null when none matches.
        /// </summary>
        public BELLATORMasterComponent GetMasterComponentTypeByName(string masterCompID)
        {
            System.Collections.IEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                BELLATORMasterComponent mastcomp = enumerator.Current as BELLATORMasterComponent;
                if (mastcomp.ComponentName == masterCompID)
                {
                    return mastcomp;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for a null or unknown ID. Items are found even when ItemFilter hides them.
        /// </summary>
        public BELLATORMasterComponent GetMasterComponentByID(string ID)
        {
            if (ID != null && _mastCompFinder.ContainsKey(ID))
            {
                return _mastCompFinder[ID];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// After this, items already in the collection are not found by GetMasterComponentByID
        /// until they are added again.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (_mastCompFinder != null)
                _mastCompFinder.Clear();
        }

        void BELLATORMasterComponents_ItemAdded(object sender, EventArgs e)
        {
            // The sender is the inserted item itself, as OnInsertComplete raises it.
            LightRidge.BusinessObjects.BELLATORMasterComponent masterComponent = sender as LightRidge.BusinessObjects.BELLATORMasterComponent;
            if (!_mastCompFinder.ContainsKey(masterComponent.ID))
                _mastCompFinder.Add(masterComponent.ID, masterComponent);
        }

        /// <summary>
        /// Builds a new collection of the shown items whose ComponentID equals the argument. Edits
        /// to those objects appear in both collections, and they keep their existing Parent, since
        /// OnInsertComplete sets it only when null. Removing one from the new collection puts it in
        /// that collection's DeletedItems. If the item came from the database, it is also marked
        /// for deletion.
        /// </summary>
        public BELLATORMasterComponents FilterMasterComponentsByComponentTypeID(string compTypeID)
        {
            BELLATORMasterComponents filteredCollection = new BELLATORMasterComponents();

            System.Collections.IEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                BELLATORMasterComponent mastcomp = enumerator.Current as BELLATORMasterComponent;
                if (mastcomp.ComponentID == compTypeID)
                {
                    filteredCollection.Add(mastcomp);
                }
            }

            return filteredCollection;
        }
    }
}
