/*
 * Maps rows of the SavedCases table onto BELLATORSavedCase and back, and holds those objects in a
 * typed collection. Property setters call SetDirtyFlag with the column name, except UserID and
 * TimeID. Most string setters and IsDynamic also pass the outgoing value to MarkForUpdation before
 * replacing it. CopyRecord loads a data record through those same setters, and SetData writes the
 * properties into command parameters matched by name. BELLATORSavedCases adds a typed indexer, a
 * typed GetChanges and a linear search by ID.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Syncfusion.Grouping;
using FunctionsLibrary;
using System.Windows.Forms;
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Saved case entity bound to the SavedCases table; the SymDataField attributes on its
    /// properties supply the column names, and the extra arguments on the displayed fields give a
    /// label key and an order.
    /// </summary>
    [SymDataTableAttribute("SavedCases")]	
    public class BELLATORSavedCase : BaseObject
    {
        #region Constructor
        /// <summary>
        /// Each new case gets a fresh GUID string as its key; CopyRecord replaces it only when the
        /// record's ID column is not DBNull.
        /// </summary>
        public BELLATORSavedCase()
        {
            // Assigns through the property setter rather than the field, so SetDirtyFlag("ID")
            // runs during construction as well.
            ID = System.Guid.NewGuid().ToString();
        }
        #endregion

        #region Public Properties
        private string _ID;
        [SymDataField("ID", "ID", "ID")]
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

        private string _name;
        [SymDataField("Name", "Name", "SID_NAME", true, 0)]
        public string Name
        {
            get { return _name; }
            set
            {
                // The previous value is handed to MarkForUpdation only when it is non-empty. For
                // example, null to "A" records nothing, while "A" to "B" records "A" with the
                // current tick count.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
                SetDirtyFlag("Name");
            }
        }
        private string _desc;
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1)]
        public string Description
        {
            get { return _desc; }
            set
            {
                if (_desc != null && _desc != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _desc);
                }
                _desc = value;
                SetDirtyFlag("Description");
            }
        }

        private string _startTime;
        [SymDataField("StartTime", "StartTime", "SID_STARTTIME", true, 2)]
        public string StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != null && _startTime != "")
                {
                    MarkForUpdation("StartTime", "StartTime", DateTime.Now.Ticks, _startTime);
                }
                _startTime = value;
                SetDirtyFlag("StartTime");
            }
        }

        private string _endTime;
        [SymDataField("EndTime", "EndTime", "SID_ENDTIME", true, 3)]
        public string EndTime
        {
            get { return _endTime; }
            set
            {
                if (_endTime != null && _endTime != "")
                {
                    MarkForUpdation("EndTime", "EndTime", DateTime.Now.Ticks, _endTime);
                }
                _endTime = value;
                SetDirtyFlag("EndTime");
            }
        }

        /// <summary>
        /// The three comparison flags and IsPublished only set the dirty flag; they never call
        /// MarkForUpdation.
        /// </summary>
        private bool _compare1;
        [SymDataField("Compare1", "Compare1", "Compare1", false, 1, DisplayTypes.Boolean, DisplayEditTypes.NORMAL)]
        public bool Compare1
        {
            get { return _compare1; }
            set
            {                
                _compare1 = value;
                SetDirtyFlag("Compare1");
            }
        }

        private bool _compare2;
        [SymDataField("Compare2", "Compare2", "Compare2", false, 1, DisplayTypes.Boolean, DisplayEditTypes.NORMAL)]
        public bool Compare2
        {
            get { return _compare2; }
            set
            {
                _compare2 = value;
                SetDirtyFlag("Compare2");
            }
        }

        private bool _reference;
        [SymDataField("Reference", "Reference", "Reference", false, 1, DisplayTypes.Boolean, DisplayEditTypes.NORMAL)]
        public bool Reference
        {
            get { return _reference; }
            set
            {
                _reference = value;
                SetDirtyFlag("Reference");
            }
        }

        private bool _isPublished;
        [SymDataField("IsPublished", "IsPublished", "IsPublished", false, 1, DisplayTypes.Boolean, DisplayEditTypes.NORMAL)]
        public bool IsPublished
        {
            get { return _isPublished; }
            set
            {
                _isPublished = value;
                SetDirtyFlag("IsPublished");
            }
        }

        private bool _isDynamic;
        [SymDataField("IsDynamic", "IsDynamic", "SID_IS_DYNAMIC", true, 4, DisplayTypes.Boolean, DisplayEditTypes.NORMAL)]
        public bool IsDynamic
        {
            get { return _isDynamic; }
            set
            {
                // Because a bool is never null or empty, this call runs on every assignment,
                // including one that leaves the value unchanged.
                MarkForUpdation("IsDynamic", "IsDynamic", DateTime.Now.Ticks, _isDynamic);
                _isDynamic = value;
                SetDirtyFlag("IsDynamic");
            }
        }
        /// <summary>
        /// UserID and TimeID start as "" and their setters set no dirty flag; they are filled only
        /// by CopyRecord or by direct assignment.
        /// </summary>
        private string _userID="";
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
        [SymDataField("TID", "TimeID", "Time ID")]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set
            {
                _timeID = value;
            }
        }

        #endregion

        #region Public Methods

        #region Delegate Implementation
        /// <summary>
        /// Fills the object from one row. A DBNull column is skipped, so the property keeps its
        /// current value, such as the constructor's GUID or "". Every column named here must exist
        /// in the record, and each cast must match its column type.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["Name"] != DBNull.Value) Name = (string)drec["Name"];
            if (drec["Description"] != DBNull.Value) Description = (string)drec["Description"];
            if (drec["Compare1"] != DBNull.Value) Compare1 = (bool)drec["Compare1"];
            if (drec["Compare2"] != DBNull.Value) Compare2 = (bool)drec["Compare2"];
            if (drec["Reference"] != DBNull.Value) Reference = (bool)drec["Reference"];
            if (drec["IsPublished"] != DBNull.Value) IsPublished = (bool)drec["IsPublished"];
            if (drec["StartTime"] != DBNull.Value) StartTime = (string)drec["StartTime"];
            if (drec["EndTime"] != DBNull.Value) EndTime = (string)drec["EndTime"];
            if (drec["IsDynamic"] != DBNull.Value) IsDynamic = (bool)drec["IsDynamic"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];

        }
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        param.Value = ID;
                        break;

                    case "Name":
                        param.Value = Name;
                        break;

                    case "Description":
                        param.Value = Description;
                        break;

                    case "Compare1":
                        param.Value = Compare1;
                        break;

                    case "Compare2":
                        param.Value = Compare2;
                        break;

                    case "Reference":
                        param.Value = Reference;
                        break;

                    case "IsDynamic":
                        param.Value = IsDynamic;
                        break;

                    case "IsPublished":
                        param.Value = IsPublished;
                        break;

                    case "StartTime":
                        param.Value = StartTime;
                        break;

                    case "EndTime":
                        param.Value = EndTime;
                        break;
                }
                // Any parameter left null, whether it matched a property or not, is turned into
                // DBNull so the provider sends a database NULL.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }

        #endregion

        #endregion
    }
    /// <summary>
    /// Typed collection of saved cases; setting ItemType tells CustomCollection which element type
    /// it holds.
    /// </summary>
    public class BELLATORSavedCases : CustomCollection
    {
        public BELLATORSavedCases()
            : base()
        {
            ItemType = typeof(BELLATORSavedCase);
        }

        public BELLATORSavedCase this[int index]
        {
            get { return (BELLATORSavedCase)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Hides the base GetChanges and casts its result, so it depends on the base returning an
        /// instance of this collection type.
        /// </summary>
        public new BELLATORSavedCases GetChanges()
        {
            return (BELLATORSavedCases)base.GetChanges();
        }

        /// <summary>
        /// Scans the items in order and returns the first one whose ID is equal by ordinal,
        /// case-sensitive comparison. Returns null when no item matches.
        /// </summary>
        public BELLATORSavedCase GetSavedCaseByID(string savedCaseID)
        {
            foreach (BELLATORSavedCase savedCase in this)
            {
                if (savedCase.ID == savedCaseID)
                    return savedCase;
            }
            return null;
        }

    }
}
