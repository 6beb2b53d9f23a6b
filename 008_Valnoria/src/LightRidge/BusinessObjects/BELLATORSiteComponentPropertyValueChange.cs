/*
 * Defines a stored record of a change to a site component property value, a typed collection of
 * such records, and a wider record that adds run, plant item, mode and timing details. Attributes
 * on each property tie it to a table column. CopyRecord loads properties from an IDataRecord and
 * skips DBNull columns. SetData fills command parameters by name and turns nulls into DBNull. Most
 * setters call SetDirtyFlag so the base class can see changes, and a few also pass the old value
 * to MarkForUpdation. The change record owns a formula object whose FormulaChanged event is
 * forwarded into FormulaID.
 */
#region

using System;
using System.Data;
using Valnoria.BusinessObjects;

#endregion

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// A change to the value of a site component property.
    /// </summary>
    [SymDataTable("SiteComponentPropertyValueChanges")]
    public class BELLATORSiteComponentPropertyValueChange : BaseObject
    {
        #region Identifiers

        #region Private Data Members
        /// <summary>
        /// Key of the change. The constructor sets it to a new GUID string, and CopyRecord replaces
        /// it when the row has a non-null ID.
        /// </summary>
        private string _id;
        private string _siteComponentPropertyID;
        /// <summary>
        /// Starts as an empty string, not null. The FormulaID setter only hands a previous value to
        /// MarkForUpdation when it is non-empty, so the first real assignment records no old value.
        /// </summary>
        private string _formulaID = "";
        /// <summary>
        /// Replaced in the constructor by a new BELLATORFormula. The FormulaObj setter ignores
        /// null, so this field is not null after construction.
        /// </summary>
        private BELLATORFormula _formulaObj = null;
        private string _propertyValue;
        private string _modeID;
        /// <summary>
        /// UserID and TimeID start empty, and their setters do not call SetDirtyFlag.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        /// <summary>
        /// Holds DateTime.MinValue until set. The first assignment passes that default's text to
        /// MarkForUpdation as the old value.
        /// </summary>
        private DateTime _effectivePlantTime;
        private string _siteComponentPropertyValueID;
        #endregion                

        #region Constructor

        /// <summary>
        /// Each new instance gets its own GUID key and a fresh formula object wired to
        /// FormulaObj_FormulaChanged.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChange()
        {
            // Assigned through the property, so a new object is already marked dirty on "ID".
            ID = Guid.NewGuid().ToString();
            // take care of the formula obj
            _formulaObj = new BELLATORFormula();
            // The removal finds nothing on a fresh object. Pairing it with the add keeps a single
            // subscription if this code runs again on the same object.
            FormulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
            // The formula is stored in the field, not through FormulaObj, so FormulaID stays empty
            // and "FormulaObj" is not marked dirty until the formula reports a change.
            FormulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);
        }
        #endregion
        // need a handler to fwd the formula objecct's events
        void FormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            // Assumes the sender is an BELLATORFormula; any other sender leaves pBELLATORFormula null and
            // the next line throws.
            BELLATORFormula pBELLATORFormula = sender as BELLATORFormula;
            // update the formula id back
            this.FormulaID = pBELLATORFormula.ID;
        }

        /// <summary>
        /// Key field of the table. It is hidden and not editable in displays.
        /// </summary>
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID"); }
        }
        /// <summary>
        /// The foreign key attribute names BELLATORSiteComponentProperties with "Name" and "ID" as
        /// its display and match columns.
        /// </summary>
        [SymDataField("SiteComponentPropertyID", "SiteComponentPropertyID", "SiteComponentPropertyID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        [SymForeignKeyField("SiteComponentPropertyID", typeof(BELLATORSiteComponentProperties), "Name", "ID")]
        public String SiteComponentPropertyID
        {
            get { return _siteComponentPropertyID; }
            set { _siteComponentPropertyID = value; SetDirtyFlag("SiteComponentPropertyID"); }
        }

        [SymDataField("PropertyValue", "PropertyValue", "SID_PROPERTYVALUE", true, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_EDIT)]
        public String PropertyValue
        {
            get { return _propertyValue; }
            // Raises PropertyValueChanged with the name "PropertyValue" before marking dirty. It
            // fires on every assignment, including loads in CopyRecord and values equal to the old
            // one.
            set { _propertyValue = value; if (PropertyValueChanged != null) PropertyValueChanged(this, "PropertyValue"); SetDirtyFlag("PropertyValue"); }
        }

        [SymDataField("SiteComponentPropertyValueID", "SiteComponentPropertyValueID", "SiteComponentPropertyValueID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_EDIT)]
        public String SiteComponentPropertyValueID
        {
            get { return _siteComponentPropertyValueID; }
            set { _siteComponentPropertyValueID = value; SetDirtyFlag("SiteComponentPropertyValueID"); }
        }

        /// <summary>
        /// Shown in displays but not editable. The foreign key attribute points at BELLATORModes
        /// with "ModeName" and "ModeId".
        /// </summary>
        [SymDataField("ModeID", "ModeID", "Mode", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_SHOW, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        [SymForeignKeyField("ModeID", typeof(BELLATORModes), "ModeName", "ModeId")]
        public String ModeID
        {
            get { return _modeID; }
            set { _modeID = value; SetDirtyFlag("ModeID"); }
        }

        [SymDataField("EffectivePlantTime", "EffectivePlantTime", "SID_EFFECTIVEPLANTTIME", true, 1, Valnoria.Globals.Enums.DisplayTypes.DT_DATETIME, Valnoria.Globals.Enums.DisplayEditTypes.DE_EDIT, 0.2)]
        public DateTime EffectivePlantTime
        {
            get { return _effectivePlantTime; }
            // MarkForUpdation gets the old value's string and the current tick count before the
            // field is overwritten. Swapping these steps would record the new value as the old
            // one.
            set { MarkForUpdation("EffectivePlantTime", "EffectivePlantTime", DateTime.Now.Ticks, _effectivePlantTime.ToString()); _effectivePlantTime = value; SetDirtyFlag("EffectivePlantTime"); }
        }

        /// <summary>
        /// The column and dirty-flag name is "Formula", not "FormulaID". CopyRecord and SetData use
        /// the same name.
        /// </summary>
        [SymDataField("Formula", "Formula", "Formula", false, 95 , Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_EDIT, 0.8, typeof(BELLATORFormula))]
        [SymComplexField("Formula", typeof(BELLATORFormula), "ID", "FormulaID", "FormulaObj")]
        public String FormulaID
        {
            get { return _formulaID; }
            set
            {
                // Null is ignored. Since the field starts as "" and CopyRecord skips DBNull,
                // FormulaID is never null.
                if (value != null)
                {
                    // Records only a prior non-empty value. For example, "" to "F1" records
                    // nothing, and "F1" to "F2" passes "F1" to MarkForUpdation.
                    if (_formulaID != null && _formulaID != "")
                    {
                        MarkForUpdation("Formula", "Formula", DateTime.Now.Ticks, _formulaID);
                    }
                    // Marks "Formula" dirty even when the new ID equals the old one.
                    _formulaID = value; SetDirtyFlag("Formula");
                }
            }
        }

        /// <summary>
        /// The view field displays the formula object itself, while FormulaID carries its ID to the
        /// column.
        /// </summary>
        [SymViewField("FormulaObj", "FormulaObj", "Formula", false, 95 , Valnoria.Globals.Enums.DisplayTypes.DT_FORMULA, Valnoria.Globals.Enums.DisplayEditTypes.DE_EDIT, 0.8, typeof(BELLATORFormula))]
        public BELLATORFormula FormulaObj
        {
            get { return _formulaObj; }
            set
            {
                // Null is ignored and the current formula object stays in place.
                if (value != null)
                {
                    _formulaObj = value;
                    // Goes through the FormulaID setter, so a non-empty previous ID is passed to
                    // MarkForUpdation.
                    FormulaID = _formulaObj.ID;
                    // Removing first keeps one handler on this object even if the same formula is
                    // assigned twice.
                    _formulaObj.FormulaChanged -= new EventHandler(FormulaObj_FormulaChanged);
                    _formulaObj.FormulaChanged += new EventHandler(FormulaObj_FormulaChanged);
                    SetDirtyFlag("FormulaObj");
                }
            }
        }

        /// <summary>
        /// Maps to the "UID" column. The setter marks nothing dirty, and SetData has no "UID" case.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                _userID = value;
            }
        }

        /// <summary>
        /// Maps to the "TID" column. SetData fills that parameter from the clock, not from this
        /// property.
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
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
        /// Each column is read only when it is not DBNull, so null columns leave current values in
        /// place, such as the constructor's GUID or an empty formula ID. Casts throw if a column
        /// has another type. Because loading goes through the setters, it marks fields dirty,
        /// raises PropertyValueChanged and may call MarkForUpdation.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            //Getting values from the underlying data base
            if (drec["SiteComponentPropertyID"] != System.DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
            if (drec["ID"] != System.DBNull.Value) ID = (String)drec["ID"];
            if (drec["PropertyValue"] != System.DBNull.Value) PropertyValue = (String)drec["PropertyValue"];
            if (drec["SiteComponentPropertyValueID"] != System.DBNull.Value) SiteComponentPropertyValueID = (String)drec["SiteComponentPropertyValueID"];
            // Only FormulaID is loaded here. FormulaObj is not replaced, so its ID can differ from
            // FormulaID after a load.
            if (drec["Formula"] != System.DBNull.Value) FormulaID = (String)drec["Formula"];
            // SymConverter converts from the column's runtime type to DateTime, so the value need
            // not arrive as a DateTime.
            if (drec["EffectivePlantTime"] != System.DBNull.Value) EffectivePlantTime = (DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], typeof(System.DateTime));
            if (drec["ModeID"] != System.DBNull.Value) ModeID = (String)drec["ModeID"];
            if (drec["UID"] != System.DBNull.Value) UserID = (String)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (String)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            //Setting values to the underlying data base
            //Binding data to data base
            foreach (IDataParameter IParam in IParams)
            {
                // Replace removes every "@" in the name, not only a leading one.
                switch (IParam.ParameterName.Replace("@", ""))
                {
                    case "SiteComponentPropertyID":
                        {
                            IParam.Value = SiteComponentPropertyID;
                            break;
                        }
                    case "ID":
                        {
                            IParam.Value = ID;
                            break;
                        }
                    case "PropertyValue":
                        {
                            IParam.Value = PropertyValue;
                            break;
                        }
                    case "SiteComponentPropertyValueID":
                        {
                            IParam.Value = SiteComponentPropertyValueID;
                            break;
                        }
                    case "Formula":
                        {
                            // The "Formula" parameter takes FormulaID, which is never null.
                            IParam.Value = FormulaID;
                            break;
                        }
                    case "ModeID":
                        {
                            IParam.Value = ModeID;
                            break;
                        }
                    case "EffectivePlantTime":
                        {
                            // The date is converted to a string before binding.
                            IParam.Value = SymConverter.Convert(typeof(DateTime), EffectivePlantTime, typeof(System.String));
                            break;
                        }
                    case "TID":
                        {
                            // TID always gets the current local time and ignores the TimeID
                            // property. The format is month-day-year with two-digit fields and a
                            // 24-hour clock.
                            DateTime dt = System.DateTime.Now;
                            System.String dateTimeString = dt.ToString("MM-dd-yyyy HH:mm:ss");
                            IParam.Value = dateTimeString;
                            break;
                        }
                }
                // if the value for the IParam is null, insert DBNull.Value
                if (IParam.Value == null) IParam.Value = DBNull.Value;
            }
        }

        #region Events
        /// <summary>
        /// Raised by the PropertyValue setter with the sender and the property name.
        /// </summary>
        public event PropertyChanged PropertyValueChanged;
        #endregion
    }
    #region Site Component Property Value Change Collection
    /// <summary>
    /// Site Component Property Value Change Collection
    /// </summary>
    public class BELLATORSiteComponentPropertyValueChanges : CustomCollection
    {
        /// <summary>
        /// constructor
        /// </summary>
        public BELLATORSiteComponentPropertyValueChanges()
            : base()
        {
            // Items of the collection are BELLATORSiteComponentPropertyValueChange; the indexer below
            // casts to that type.
            this.ItemType = typeof(BELLATORSiteComponentPropertyValueChange);
        }

        /// <summary>
        /// gets the site component property value change from the collection
        /// </summary>
        public BELLATORSiteComponentPropertyValueChange this[int index]
        {
            // The cast throws InvalidCastException if a stored item is not a
            // BELLATORSiteComponentPropertyValueChange.
            get { return (BELLATORSiteComponentPropertyValueChange)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// gets the site component property value changes
        /// </summary>
        public new BELLATORSiteComponentPropertyValueChanges GetChanges()
        {
            // Hides the base GetChanges and casts its result. This depends on the base returning
            // an instance of this collection type.
            return (BELLATORSiteComponentPropertyValueChanges)base.GetChanges();
        }
    }
    #endregion

    /// <summary>
    /// A site component property value change with its run, plant item and timing details.
    /// </summary>
    [SymDataTable("SiteComponentPropertyValueChangeUserAndTime")]
    public class BELLATORSiteComponentPropertyValueChangeUserAndTime : BaseObject
    {
        #region Identifiers

        #region Private Data Members
        /// <summary>
        /// Key of the record. It gets a new GUID in the constructor unless a loaded row supplies
        /// one.
        /// </summary>
        private string _id;
        private string _siteComponentPropertyID;
        private string _propertyValue;
        /// <summary>
        /// The _SCEN and _SS values are stored alongside PropertyValue, and each has its own column
        /// of the same name.
        /// </summary>
        private string _propertyValue_SCEN;
        private string _propertyValue_SS;
        private string _runID;
        private string _masterPlantItemName;
        private string _siteComponentPropertyValueID;
        /// <summary>
        /// Start and end times are kept as text exactly as read, with no parsing.
        /// </summary>
        private string _startTime;
        private string _endTime;
        /// <summary>
        /// Defaults to false when the IsRecorded column is DBNull.
        /// </summary>
        private bool _isRecorded;
        private string _masterPlantItemAttributeName;
        private string _plantItemName;
        private string _modeName;
        private string _equipmentTag;
        private string _gpAndDADetails;

        #endregion                

        #region Constructor

        /// <summary>
        /// Unlike the change record, this class owns no formula object and has no events.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTime()
        {
            // Assigned through the property, so a new instance is already marked dirty on "ID".
            ID = Guid.NewGuid().ToString();
        }
        #endregion


        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID"); }
        }
        
        [SymDataField("SiteComponentPropertyID", "SiteComponentPropertyID", "SiteComponentPropertyID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String SiteComponentPropertyID
        {
            get { return _siteComponentPropertyID; }
            set { _siteComponentPropertyID = value; SetDirtyFlag("SiteComponentPropertyID"); }
        }

        /// <summary>
        /// Unlike the change record's PropertyValue, this setter raises no event.
        /// </summary>
        [SymDataField("PropertyValue", "PropertyValue", "Property Value", false, 1, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_EDIT)]
        public String PropertyValue
        {
            get { return _propertyValue; }
            set { _propertyValue = value; SetDirtyFlag("PropertyValue"); }
        }

        [SymDataField("PropertyValue_SS", "PropertyValue_SS", "Property Value SS", false, 1, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_EDIT)]
        public String PropertyValue_SS
        {
            get { return _propertyValue_SS; }
            set { _propertyValue_SS = value; SetDirtyFlag("PropertyValue_SS"); }
        }

        [SymDataField("PropertyValue_SCEN", "PropertyValue_SCEN", "Property Value SCEN", false, 1, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_EDIT)]
        public String PropertyValue_SCEN
        {
            get { return _propertyValue_SCEN; }
            set { _propertyValue_SCEN = value; SetDirtyFlag("PropertyValue_SCEN"); }
        }
        [SymDataField("RunID", "RunID", "RunID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String RunID
        {
            get { return _runID; }
            set { _runID = value; SetDirtyFlag("RunID"); }
        }
        [SymDataField("SiteComponentPropertyValueID", "SiteComponentPropertyValueID", "SiteComponentPropertyValueID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String SiteComponentPropertyValueID
        {
            get { return _siteComponentPropertyValueID; }
            set { _siteComponentPropertyValueID = value; SetDirtyFlag("SiteComponentPropertyValueID"); }
        }
        [SymDataField("MasterPlantItemName", "MasterPlantItemName", "MasterPlantItemName", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String MasterPlantItemName
        {
            get { return _masterPlantItemName; }
            set { _masterPlantItemName = value; SetDirtyFlag("MasterPlantItemName"); }
        }

        [SymDataField("MasterPlantItemAttributeName", "MasterPlantItemAttributeName", "MasterPlantItemAttributeName", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String MasterPlantItemAttributeName
        {
            get { return _masterPlantItemAttributeName; }
            set { _masterPlantItemAttributeName = value; SetDirtyFlag("MasterPlantItemAttributeName"); }
        }

        [SymDataField("PlantItemName", "PlantItemName", "PlantItemName", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String PlantItemName
        {
            get { return _plantItemName; }
            set { _plantItemName = value; SetDirtyFlag("PlantItemName"); }
        }

        [SymDataField("ModeName", "ModeName", "ModeName", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String ModeName
        {
            get { return _modeName; }
            set { _modeName =  value; SetDirtyFlag("ModeName"); }
        }
        [SymDataField("GPAndDADetails", "GPAndDADetails", "GPAndDADetails", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String GPAndDADetails
        {
            get { return _gpAndDADetails; }
            set { _gpAndDADetails = value; SetDirtyFlag("GPAndDADetails"); }
        }
        [SymDataField("EquipmentTag", "EquipmentTag", "EquipmentTag", false, 0, Valnoria.Globals.Enums.DisplayTypes.DT_HIDE, Valnoria.Globals.Enums.DisplayEditTypes.DE_NOEDIT)]
        public String EquipmentTag
        {
            get { return _equipmentTag; }
            set { _equipmentTag = value; SetDirtyFlag("EquipmentTag"); }
        }
  
        /// <summary>
        /// StartTime and EndTime are shown in displays, while most other fields here are hidden.
        /// </summary>
        [SymDataField("StartTime", "StartTime", "StartTime", false, 1, Valnoria.Globals.Enums.DisplayTypes.DT_SHOW)]
        public String StartTime
        {
            get { return _startTime; }
            set { _startTime = value; SetDirtyFlag("StartTime"); }
        }
        
        [SymDataField("EndTime", "EndTime", "EndTime", false, 1, Valnoria.Globals.Enums.DisplayTypes.DT_SHOW)]
        public String EndTime
        {
            get { return _endTime; }
            set { _endTime = value; SetDirtyFlag("EndTime"); }
        }

        /// <summary>
        /// Displayed as a checkbox.
        /// </summary>
        [SymDataField("IsRecorded", "IsRecorded", "IsRecorded", false, 1, Valnoria.Globals.Enums.DisplayTypes.DT_CHECKBOX)]
        public bool IsRecorded
        {
            get { return _isRecorded; }
            set { _isRecorded = value; SetDirtyFlag("IsRecorded"); }
        }

        #endregion

        /// <summary>
        /// Same pattern as the change record: DBNull columns are skipped and the rest are cast and
        /// set through their setters, which marks each loaded field dirty.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            //Getting values from the underlying data base
            if (drec["ID"] != System.DBNull.Value) ID = (String)drec["ID"];
            if (drec["SiteComponentPropertyID"] != System.DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
            if (drec["PropertyValue"] != System.DBNull.Value) PropertyValue = (String)drec["PropertyValue"];
            if (drec["PropertyValue_SS"] != System.DBNull.Value) PropertyValue_SS = (String)drec["PropertyValue_SS"];
            if (drec["PropertyValue_SCEN"] != System.DBNull.Value) PropertyValue_SCEN = (String)drec["PropertyValue_SCEN"];
            if (drec["RunID"] != System.DBNull.Value) RunID = (String)drec["RunID"];
            if (drec["SiteComponentPropertyValueID"] != System.DBNull.Value) SiteComponentPropertyValueID = (String)drec["SiteComponentPropertyValueID"];
            if (drec["MasterPlantItemName"] != System.DBNull.Value) MasterPlantItemName = (String)drec["MasterPlantItemName"];
            if (drec["MasterPlantItemAttributeName"] != System.DBNull.Value) MasterPlantItemAttributeName = (String)drec["MasterPlantItemAttributeName"];
            if (drec["PlantItemName"] != System.DBNull.Value) PlantItemName = (String)drec["PlantItemName"];
            if (drec["ModeName"] != System.DBNull.Value) ModeName = (String)drec["ModeName"];
            if (drec["EquipmentTag"] != System.DBNull.Value) EquipmentTag = (String)drec["EquipmentTag"];
            if (drec["GPAndDADetails"] != System.DBNull.Value) GPAndDADetails = (String)drec["GPAndDADetails"];
            if (drec["StartTime"] != System.DBNull.Value) StartTime = (String)drec["StartTime"];
            if (drec["EndTime"] != System.DBNull.Value) EndTime = (String)drec["EndTime"];
            // The cast to bool requires a boolean column type, and other types throw.
            if (drec["IsRecorded"] != System.DBNull.Value) IsRecorded = (bool)drec["IsRecorded"];
        }

        /// <summary>
        /// Every property of this class has a case. Names are matched after removing "@", and
        /// parameters with unknown names are left alone apart from the null check.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            //Setting values to the underlying data base
            //Binding data to data base
            foreach (IDataParameter IParam in IParams)
            {
                switch (IParam.ParameterName.Replace("@", ""))
                {
                    case "SiteComponentPropertyID":
                        {
                            IParam.Value = SiteComponentPropertyID;
                            break;
                        }
                    case "ID":
                        {
                            IParam.Value = ID;
                            break;
                        }
                    case "PropertyValue":
                        {
                            IParam.Value = PropertyValue;
                            break;
                        }
                    case "PropertyValue_SS":
                        {
                            IParam.Value = PropertyValue_SS;
                            break;
                        }
                    case "PropertyValue_SCEN":
                        {
                            IParam.Value = PropertyValue_SCEN;
                            break;
                        }
                    case "RunID":
                        {
                            IParam.Value = RunID;
                            break;
                        }
                    case "SiteComponentPropertyValueID":
                        {
                            IParam.Value = SiteComponentPropertyValueID;
                            break;
                        }
                    case "MasterPlantItemName":
                        {
                            IParam.Value = MasterPlantItemName;
                            break;
                        }
                    case "MasterPlantItemAttributeName":
                        {
                            IParam.Value = MasterPlantItemAttributeName;
                            break;
                        }
                    case "PlantItemName":
                        {
                            IParam.Value = PlantItemName;
                            break;
                        }
                    case "ModeName":
                        {
                            IParam.Value = ModeName;
                            break;
                        }
                    case "EquipmentTag":
                        {
                            IParam.Value = EquipmentTag;
                            break;
                        }
                    case "GPAndDADetails":
                        {
                            IParam.Value = GPAndDADetails;
                            break;
                        }
                    case "EndTime":
                        {
                            IParam.Value = EndTime;
                            break;
                        }
                    case "StartTime":
                        {
                            IParam.Value = StartTime;
                            break;
                        }
                    case "IsRecorded":
                        {
                            // A boxed bool is never null, so this parameter is never replaced with
                            // DBNull.
                            IParam.Value = IsRecorded;
                            break;
                        }
                }
                // if the value for the IParam is null, insert DBNull.Value
                if (IParam.Value == null) IParam.Value = DBNull.Value;
            }
        }
    }
}
