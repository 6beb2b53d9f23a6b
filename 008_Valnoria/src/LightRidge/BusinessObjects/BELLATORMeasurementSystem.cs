/*
 * Maps a row of the MeasurementSystems table to a unit set identified by a GUID string, with
 * Locale and Description text and the flags Base, UIUOM and ModelUOM. The UIUOM flag is kept
 * exclusive within its owning collection. Setting it to true on one item sets it to false on every
 * other BELLATORMeasurementSystem in Parent, then calls the collection's RaiseUIUomChanged.
 * CopyRecord and SetData move the columns in and out, with TID written from the clock at save
 * time.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("MeasurementSystems")]
    public class BELLATORMeasurementSystem : BaseObject
    {
        /// <summary>
        /// Backing field for Base. It starts as false and is loaded from the Base column.
        /// </summary>
        bool _base;
        #region Properties
        private string _id;
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID")]
        public string ID
        {
            get { return _id; }
            set
            {
                // ID changes set no dirty flag and record no earlier value. The constructor fills
                // ID with a new GUID, and CopyRecord overwrites it with the stored ID.
                _id = value;
            }
        }

        private string _locale;
        [SymDataField("Locale", "Locale", "SID_UOMSET", true, 0, Valnoria.Globals.Enums.DisplayTypes.String, Valnoria.Globals.Enums.DisplayEditTypes.Text)]
        public string Locale
        {
            get { return _locale; }
            set
            {
                // Locale and Description start as null, so their first assignment records nothing
                // and only flags the column dirty.
                if (_locale != null && _locale != "")
                {
                    MarkForUpdation("Locale", "Locale", DateTime.Now.Ticks, _locale.ToString());
                }
                _locale = value;
                SetDirtyFlag("Locale");
            }
        }

        private string _description;
        [SymDataField("Description", "Description", "SID_UOMDESC", true, 1, Valnoria.Globals.Enums.DisplayTypes.String, Valnoria.Globals.Enums.DisplayEditTypes.Text)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description.ToString());
                }
                _description = value;
                SetDirtyFlag("Description");
            }
        }

        private bool _UIUOM;
        [SymViewField("UIUOM", "UIUOM", "SID_UIUOM", true, 2, Valnoria.Globals.Enums.DisplayTypes.Bool, Valnoria.Globals.Enums.DisplayEditTypes.Text, 0.5, typeof(bool))]
        [SymDataField("UIUOM", "UIUOM", "SID_UIUOM", true, 10, Valnoria.Globals.Enums.DisplayTypes.Bool, Valnoria.Globals.Enums.DisplayEditTypes.Text)]
        public bool UIUOM
        {
            get { return _UIUOM; }
            set
            {
                MarkForUpdation("UIUOM", "UIUOM", DateTime.Now.Ticks, _UIUOM);
                _UIUOM = value;
                // Only true triggers the sweep. For a collection A, B, C with A true, setting C to
                // true clears A and B, skips C, and then raises the change once. Setting false
                // touches no sibling, so a collection can be left with no item marked.
                if (_UIUOM)
                {
                    if (this.Parent != null)
                    {
                        // Items in Parent that are not BELLATORMeasurementSystem fail the as-cast
                        // and are skipped.
                        for (int index = 0; index < Parent.Count; index++)
                        {
                            BELLATORMeasurementSystem lobject = Parent[index] as BELLATORMeasurementSystem;
                            if (lobject != null)
                            {
                                if (!lobject.Equals(this))
                                {
                                    // The sibling's setter runs with false, so it records its old
                                    // value, clears the flag and marks itself dirty without
                                    // starting another sweep.
                                    lobject.UIUOM = false;
                                }
                            }
                        }
                        BELLATORMeasurementSystems colMeasurementSystems = (BELLATORMeasurementSystems)Parent;
                        if (colMeasurementSystems != null)
                        {
                            // Raised only after every sibling has been cleared, so any handler
                            // sees exactly one item with UIUOM set.
                            colMeasurementSystems.RaiseUIUomChanged();
                        }
                    }
                }
                SetDirtyFlag("UIUOM");
            }
        }
        
        private bool _modelUOM;
        [SymDataField("ModelUOM", "ModelUOM", "SID_MODELUOM", true, 20, Valnoria.Globals.Enums.DisplayTypes.Bool, Valnoria.Globals.Enums.DisplayEditTypes.Disable)]
        [SymViewField("ModelUOM", "ModelUOM", "SID_MODELUOM", true, 3, Valnoria.Globals.Enums.DisplayTypes.Bool, Valnoria.Globals.Enums.DisplayEditTypes.Disable, 0.5, typeof(bool))]
        public bool ModelUOM
        {
            get { return _modelUOM; }
            set
            {
                // The old value is recorded on every assignment, as with UIUOM, but nothing here
                // touches sibling items, so several items can carry ModelUOM at once.
                MarkForUpdation("ModelUOM", "ModelUOM", DateTime.Now.Ticks, _modelUOM);
                _modelUOM = value;
                SetDirtyFlag("ModelUOM");
            }
        }

        [SymDataField("Base", "Base", "Base", false, 4, Valnoria.Globals.Enums.DisplayTypes.Bool, Valnoria.Globals.Enums.DisplayEditTypes.Disable)]
        public bool Base
        {
            get { return _base; }
            set
            {
                MarkForUpdation("Base", "Base", DateTime.Now.Ticks, _base);
                _base = value;
                SetDirtyFlag("Base");
            }
        }
        private string _userID = "";
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID")]
        public string UserID
        {
            get { return _userID; }
            set
            {
                _userID = value;
            }
        }

        private string _timeID = "";
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID")]
        public string TimeID
        {
            get { return _timeID; }
            set
            {
                _timeID = value;
            }
        }

        #endregion

        #region Constructor
        public BELLATORMeasurementSystem()
        {
            // Through the setter, so no dirty flag is set. Unlike BELLATORMasterProperty, a new
            // object is not flagged dirty by its key.
            ID = Guid.NewGuid().ToString();
        }
        #endregion

        #region Copy Record
        /// <summary>
        /// Base is loaded before UIUOM. If this object already belongs to a collection when loaded,
        /// a stored true in UIUOM clears the flag on its siblings, as an edit would.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];
            if (drec["Locale"] != System.DBNull.Value)
                Locale = (string)drec["Locale"];
            if (drec["Description"] != System.DBNull.Value)
                Description = (string)drec["Description"];
            if (drec["Base"] != System.DBNull.Value)
                Base = (bool)drec["Base"];
            if (drec["UIUOM"] != System.DBNull.Value)
                UIUOM = (bool)drec["UIUOM"];
            if (drec["ModelUOM"] != System.DBNull.Value)
                ModelUOM = (bool)drec["ModelUOM"];
            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];

        }
        #endregion

        #region SetData
        /// <summary>
        /// Matches parameters by name with @ removed. UID has no case here, and TID is stamped with
        /// the current local time rather than TimeID. Null values become DBNull afterwards.
        /// </summary>
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter parameter in IParams)
            {
                switch (parameter.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        parameter.Value = ID;
                        break;
                    case "Locale":
                        parameter.Value = Locale;
                        break;
                    case "Description":
                        parameter.Value = Description;
                        break;
                    case "Base":
                        parameter.Value = Base;
                        break;
                    case "ModelUOM":
                        parameter.Value = ModelUOM;
                        break;
                    case "UIUOM":
                        parameter.Value = UIUOM;
                        break;
                    case "TID":
                        DateTime dtTime = DateTime.Now;
                        string strDtTime = dtTime.ToString("MM-dd-yyyy HH:mm:ss");
                        parameter.Value = strDtTime;
                        break;

                }
                if (parameter.Value == null)
                    parameter.Value = System.DBNull.Value;
            }
        }
        #endregion
    }
}
