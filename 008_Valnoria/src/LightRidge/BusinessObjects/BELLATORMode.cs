/*
 * Maps one row of the Mode table and owns the mode's child search-criteria collection. CopyRecord
 * loads each non-null column through the property setters, and SetData writes them back into
 * command parameters, stamping TID with the current time. Most editable setters pass the old value
 * to MarkForUpdation and call SetDirtyFlag with the column name. ModeTypeID is stored in the
 * column Type, so its log and flag use that name. SearchCriteriaItems is tied to its children by
 * ModeId through SymChildData, and neither CopyRecord nor SetData reads or writes it.
 */
using System;
using System.Data;
using System.ComponentModel;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Summary description for BELLATORMode.
    /// </summary>
    [SymDataTable("Mode")]
    public class BELLATORMode : BaseObject
    {
        #region Private variables for properties
        private string _modeId;
        private string _modeName;
        private string _modedescription;
        private BELLATORSearchCriteriaModes _bellatorSearchCriteriaModes;
        private bool _isDefault;
        private bool _selected;
        private string _modeTypeID;
        private bool _viewSelection;
        private string _modeDisplayName;
        /// <summary>
        /// UserID and TimeID default to empty strings rather than null.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";

        #endregion

        #region Class API

        /// <summary>
        /// Assigning ModeId through its setter calls SetDirtyFlag("ModeId"), so every new mode
        /// starts with that field flagged; CopyRecord calls it again with the stored key.
        /// </summary>
        public BELLATORMode()
        {
            //Create an instance of BELLATORSearchCriteriaModes object
            ModeId = System.Guid.NewGuid().ToString();
            // The child collection starts empty, so SearchCriteriaItems is non-null on a new mode
            // until a caller assigns null.
            _bellatorSearchCriteriaModes = new BELLATORSearchCriteriaModes();
        }

        [SymDataField("ModeId", "ModeId", "Mode Id", false, 0, Valnoria.Globals.Enums.DisplayTypes.StringType, Valnoria.Globals.Enums.DisplayEditTypes.Fixed, 0.2)]
        [SymKeyField("ModeId")]
        public string ModeId
        {
            get { return _modeId; }
            set { _modeId = value; SetDirtyFlag("ModeId"); }
        }

        [SymDataField("ModeName", "ModeName", "SID_MODENAME", true, 1, Valnoria.Globals.Enums.DisplayTypes.StringType, Valnoria.Globals.Enums.DisplayEditTypes.Editable, 0.2)]
        public string ModeName
        {
            get { return _modeName; }
            set {
                // Only a non-empty previous name is logged, so loading a name into a new object is
                // not recorded; ModeDescription and ModeTypeID follow the same rule.
                if (_modeName != null && _modeName !="")
                {
                    MarkForUpdation("ModeName", "ModeName", DateTime.Now.Ticks, _modeName);
                }
                _modeName = value;
                SetDirtyFlag("ModeName");
            }
        }

        [SymDataField("ModeDescription", "ModeDescription", "SID_MODEDESC", true, 2, Valnoria.Globals.Enums.DisplayTypes.StringType, Valnoria.Globals.Enums.DisplayEditTypes.Editable, 0.2)]
        public string ModeDescription
        {
            get { return _modedescription; }
            set { 
            if (_modedescription != null && _modedescription!="")
                {
                    MarkForUpdation("ModeDescription", "ModeDescription", DateTime.Now.Ticks, _modedescription);
                }
            _modedescription = value;SetDirtyFlag("ModeDescription"); }
        }

        /// <summary>
        /// Linked to BELLATORSearchCriteriaModes through ModeId. The setter accepts null and does not
        /// mark the record dirty.
        /// </summary>
        [SymChildData("ModeId", typeof(BELLATORSearchCriteriaModes), "ModeId", "ModeId", typeof(BELLATORSearchCriteriaMode))]
        public BELLATORSearchCriteriaModes SearchCriteriaItems
        {
            get { return _bellatorSearchCriteriaModes; }
            set { _bellatorSearchCriteriaModes = value; }
        }

        /// <summary>
        /// IsDefault logs every change and sets a dirty flag, so changing only this value marks
        /// the record as changed.
        /// </summary>
        [SymDataField("IsDefault", "IsDefault", "IsDefault", false, 0, Valnoria.Globals.Enums.DisplayTypes.StringType, Valnoria.Globals.Enums.DisplayEditTypes.Editable, 0.2)]
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                MarkForUpdation("IsDefault", "IsDefault", DateTime.Now.Ticks, _isDefault);
                _isDefault = value;
                SetDirtyFlag("IsDefault");
            }
        }

        [SymDataField("Selected", "Selected", "SID_SELECTED", true, 0, Valnoria.Globals.Enums.DisplayTypes.BooleanType, Valnoria.Globals.Enums.DisplayEditTypes.Editable, 0.2)]
        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Selected and ViewSelection log their old value on every assignment, so loading a
                // row through CopyRecord also records the default false.
                MarkForUpdation("Selected", "Selected", DateTime.Now.Ticks, _selected);
                _selected = value;
                SetDirtyFlag("Selected");
            }
        }

        [SymDataField("ViewSelection", "ViewSelection", "SID_VIEW_SELECTION", true, 0, Valnoria.Globals.Enums.DisplayTypes.BooleanType, Valnoria.Globals.Enums.DisplayEditTypes.Editable, 0.2)]
        public bool ViewSelection
        {
            get { return _viewSelection; }
            set
            {
                MarkForUpdation("ViewSelection", "ViewSelection", DateTime.Now.Ticks, _viewSelection);
                _viewSelection = value;
                SetDirtyFlag("ViewSelection");
            }
        }

        /// <summary>
        /// The row column and parameter are named Type while the property is ModeTypeID, and the
        /// foreign key points at BELLATORModeTypes.
        /// </summary>
        [SymForeignKeyField("Type", typeof(BELLATORModeTypes), "Name", "ID")]
        [Browsable(true)]
        [SymDataField("Type", "ModeTypeID", "SID_MODETYPE", true, 3, Valnoria.Globals.Enums.DisplayTypes.CodeType)]
        public string ModeTypeID
        {
            get { return _modeTypeID; }
            set
            {
                // MarkForUpdation and SetDirtyFlag receive the column name Type, not the property
                // name, which matches the key used in CopyRecord and SetData.
                if (_modeTypeID != null && _modeTypeID != "")
                {
                    MarkForUpdation("Type", "ModeTypeID", DateTime.Now.Ticks, _modeTypeID);
                }
                _modeTypeID = value;
                SetDirtyFlag("Type");
            }
        }

        [SymDataField("ModeDisplayName", "ModeDisplayName", "ModeDisplayName", false, 0, Valnoria.Globals.Enums.DisplayTypes.StringType, Valnoria.Globals.Enums.DisplayEditTypes.Editable, 0.2)]
        public string ModeDisplayName
        {
            get { return _modeDisplayName; }
            // Unlike the other editable fields, this setter calls neither MarkForUpdation nor
            // SetDirtyFlag, yet SetData still writes the value.
            set { _modeDisplayName = value; }
        }

        /// <summary>
        /// UserID and TimeID are assigned without dirty flags. SetData has no UID case and takes
        /// TID from the clock, so it never writes these property values.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.StringType, DisplayEditTypes.Fixed)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.StringType, DisplayEditTypes.Fixed)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        #endregion

        #region overriden methods
        public override void CopyRecord(IDataRecord drec)
        {
            // DBNull columns are skipped, so each property keeps its constructor default: the GUID
            // for ModeId, false for the flags, empty strings for UID and TID, and null for the
            // other strings.
            if (drec["ModeId"] != System.DBNull.Value)
                ModeId = (string)drec["ModeId"];
            if (drec["ModeName"] != System.DBNull.Value)
                ModeName = (string)drec["ModeName"];
            if (drec["ModeDescription"] != System.DBNull.Value)
                ModeDescription = (string)drec["ModeDescription"];
            if (drec["IsDefault"] != System.DBNull.Value)
                IsDefault = (bool)drec["IsDefault"];
            if (drec["Type"] != System.DBNull.Value)
                ModeTypeID = (string)drec["Type"];
            if (drec["Selected"] != System.DBNull.Value)
                Selected = (bool)drec["Selected"];
            if (drec["ViewSelection"] != System.DBNull.Value)
                ViewSelection = (bool)drec["ViewSelection"];
            if (drec["ModeDisplayName"] != System.DBNull.Value)
                ModeDisplayName = (string)drec["ModeDisplayName"];
            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Every @ is removed before matching, so "@ModeName" and "ModeName" are treated
                // alike; names are matched case-sensitively.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ModeId":
                        param.Value = ModeId;
                        break;
                    case "ModeName":
                        param.Value = ModeName;
                        break;
                    case "ModeDescription":
                        param.Value = ModeDescription;
                        break;
                    case "IsDefault":
                        param.Value = IsDefault;
                        break;
                    case "Type":
                        param.Value = ModeTypeID;
                        break;
                    case "ModeDisplayName":
                        param.Value = ModeDisplayName;
                        break;
                    case "Selected":
                        param.Value = Selected;
                        break;
                    case "ViewSelection":
                        param.Value = ViewSelection;
                        break;
                    // TID gets the current local time as a month-day-year string with a 24-hour
                    // clock, ignoring the TimeID property.
                    case "TID":
                        DateTime dt = DateTime.Now;
                        string newFormat = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = newFormat;
                        break;
                }
                // Unmatched parameters, such as UID, keep their previous value unless it is null,
                // and null values become DBNull.Value.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }
        #endregion
    }
}
