/*
 * Maps one saved-case property value between a database row and command parameters, with
 * attributes naming the table, columns, key and foreign keys. The constructor gives each instance
 * a new key. CopyRecord fills the properties from an IDataRecord, and SetData copies them into
 * command parameters. Most setters call SetDirtyFlag to record which fields changed. The ModeID
 * and ModeTypeID setters also pass their previous non-empty value to MarkForUpdation before
 * overwriting it.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;
using System.Runtime.CompilerServices;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Drawing;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SiteComponentPropertyValueSavedCase")]
    public class BELLATORSiteComponentPropertyValueSavedCase : BaseObject
    {
        /// <summary>
        /// A new GUID string means an object built in code has a key before it is saved. CopyRecord
        /// replaces it when the row's ID is not DBNull.
        /// </summary>
        public BELLATORSiteComponentPropertyValueSavedCase()
        {
            ID = Guid.NewGuid().ToString();
        }

        private string _id;
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.Dropdown)]
        [SymKeyField("ID")]
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                // ID is marked dirty on every assignment, even when the value does not change.
                SetDirtyFlag("ID");
            }
        }

        private string _siteComponentPropertyID;
        [SymForeignKeyField("SiteComponentPropertyID", typeof(BELLATORSiteComponentProperties), "Name", "ID")]
        [SymDataField("SiteComponentPropertyID", "SiteComponentPropertyID", "SiteComponentPropertyID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.Dropdown)]
        public string SiteComponentPropertyID
        {
            get
            {
                return _siteComponentPropertyID;
            }
            set
            {
                bool isDeferred = false;
                // Only a real change marks the field dirty, so assigning the same string, or null
                // over null, leaves its dirty state as it was.
                if (_siteComponentPropertyID != value)
                {
                    isDeferred = true;
                }
                _siteComponentPropertyID = value;
                if (isDeferred)
                    SetDirtyFlag("SiteComponentPropertyID");
            }
        }

        private string _propertyValue;
        [SymDataField("PropertyValue", "PropertyValue", "Property Value", true, 1, DisplayTypes.TextBox, DisplayEditTypes.Enum)]
        public string PropertyValue
        {
            // Synchronized makes both accessors lock on this instance, so a read cannot overlap a
            // write on the same object.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _propertyValue;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The value is stored before SetDirtyFlag runs. Any exception is discarded, so the
                // setter does not throw and the value stays assigned even if flagging fails.
                try
                {
                    _propertyValue = value;
                    SetDirtyFlag("PropertyValue");
                }
                catch
                {

                }
            }
        }

        private string _modeID;
        [SymDataField("ModeID", "ModeID", "Mode", true, 0, DisplayTypes.ComboBox, DisplayEditTypes.Dropdown)]
        [SymForeignKeyField("ModeID", typeof(BELLATORDefinedModes), "ModeName", "ModeId")]
        public string ModeID
        {
            get
            {
                return _modeID;
            }
            set
            {
                // The first assignment, from null or "", skips this step. For example, changing
                // "M1" to "M2" first calls MarkForUpdation("ModeID", "ModeID", ticks, "M1") with
                // the current tick count.
                if (_modeID != null && _modeID != "")
                {
                    MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                }
                _modeID = value;
                SetDirtyFlag("ModeID");
            }
        }

        private string _actualPropertyValue;
        private DateTime _effectivePlantTime;
        private bool _isDefault;
        private string _derivation;
        private string _direction;
        private string _histTagID;
        private string _bellatorDataType;
        private string _overridedValue;
        private string _actualOverridedValue;
        private bool _isOverrided;
        private bool _isEditable;
        private string _dataConfidenceLevelID;
        private Color _backColor;
        private Color _foreColor;
        private Color _borderColor;
        private Color _grphxBGColor;
        private int _borderThickness;
        private ErrorCode _errCode;
        private string _trustedState;
        private bool _underLine;
        private string _modelUom;

        private string _modeTypeID;
        [SymDataField("ModeTypeID", "ModeTypeID", "ModeTypeID", true, 0, DisplayTypes.TextBox, DisplayEditTypes.Dropdown)]
        public string ModeTypeID
        {
            get
            {
                return _modeTypeID;
            }
            set
            {
                // Same rule as ModeID: a non-empty previous value is handed to MarkForUpdation
                // before being replaced.
                if (_modeTypeID != null && _modeTypeID != "")
                {
                    MarkForUpdation("ModeTypeID", "ModeTypeID", DateTime.Now.Ticks, _modeTypeID);
                }
                _modeTypeID = value;
                SetDirtyFlag("ModeTypeID");
            }
        }
        private string _savedCaseID;
        [SymDataField("SavedCaseID", "SavedCaseID", "SavedCaseID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.Dropdown)]
        public string SavedCaseID
        {
            get
            {
                return _savedCaseID;
            }
            set
            {
                _savedCaseID = value;
                SetDirtyFlag("SavedCaseID");
            }
        }



        private string _formulaID = "";

        private BELLATORFormula _formulaObj = null;
        private string _userID = "";
        /// <summary>
        /// The setter does not call SetDirtyFlag, so changing UserID on its own marks nothing
        /// dirty.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.Dropdown)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        private string _timeID = "";
        /// <summary>
        /// SetData does not read this property. It fills the TID parameter from the current clock
        /// instead.
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.Dropdown)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

       
        

        #region IBaseObject
        /// <summary>
        /// Columns holding DBNull are skipped, so the current value stays, for example the
        /// constructor's GUID for ID. Every assignment goes through the setters, so loaded fields
        /// are marked dirty. If ModeID or ModeTypeID already held a value, they also call
        /// MarkForUpdation. TimeID is not read.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["SiteComponentPropertyID"] != System.DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
            if (drec["ModeID"] != System.DBNull.Value) ModeID = (string)drec["ModeID"];
            if (drec["ModeTypeID"] != System.DBNull.Value) ModeTypeID = (string)drec["ModeTypeID"];
            if (drec["PropertyValue"] != System.DBNull.Value) PropertyValue = (string)drec["PropertyValue"];
            if (drec["SavedCaseID"] != System.DBNull.Value) SavedCaseID = (string)drec["SavedCaseID"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];

        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            
            foreach (IDataParameter param in IParams)
            {
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "SiteComponentPropertyID":
                        param.Value = SiteComponentPropertyID;
                        break;
                    case "ModeID":
                        param.Value = ModeID;
                        break;
                    case "ModeTypeID":
                        param.Value = ModeTypeID;
                        break;
                    case "PropertyValue":
                        param.Value = PropertyValue;
                        break;
                    case "SavedCaseID":
                        param.Value = SavedCaseID;
                        break;
                    case "TID":
                        DateTime ctime = DateTime.Now;
                        // The timestamp is written as month-day-year with 24-hour time and is
                        // taken when SetData runs, not from TimeID.
                        string strParseCtime = ctime.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = strParseCtime;
                        break;
                }
                // Any parameter still null, from a null property or an unmatched name, becomes
                // DBNull so the provider sends a database NULL.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }
        #endregion
    }
}
