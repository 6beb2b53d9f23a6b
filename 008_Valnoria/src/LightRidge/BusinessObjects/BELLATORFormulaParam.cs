/*
 * Maps one row of the FormulaParams table onto a BaseObject and back. CopyRecord fills the
 * properties from an IDataRecord and skips DBNull columns. SetData writes them into a command's
 * parameters, matching each parameter name, with its '@' removed, against the column names. Most
 * setters call SetDirtyFlag with the column name, but ID, UserID, TimeID and the two UI-unit
 * properties do not. The Sym attributes pair each property with a column name, a property name and
 * a label. CurrentValueInUIUOM and UIUOM carry no attributes and are neither loaded nor saved
 * here.
 */
#region Using directives
using System;
using System.Data;

using Valnoria.Globals;
using Valnoria.BusinessObjects;
using Valnoria.Utils;
#endregion

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Declaration of the FormulaParams Data Table
    /// </summary>
    [SymDataTable("FormulaParams")]

    public class BELLATORFormulaParam : BaseObject
    {                
        /// <summary>
        /// Backing fields for the string properties below. Apart from _userID and _timeID they
        /// start as null, so a property whose column was DBNull or never loaded reads null, and
        /// SetData turns that null into DBNull.
        /// </summary>
        string _id,_formulaID, _paramName, _sourceCollectioName, _sourceOBJID, _sourcePropertyName, _paramPath;
        string _currentValue,_currentValueInUIUOM, _description, _propertyName, _modeID, _modeName, _uom, _uiuom;
        /// <summary>
        /// _userID and _timeID start as empty strings rather than null, so they read as "" until
        /// CopyRecord finds a UID or TID value; _priority has no initializer and starts null.
        /// </summary>
        string _userID = "", _timeID = "",_priority;
        string _sourceLookupPropID,_formulaOverrideID;
        string _sourceLookupQualifierID;
        string _peSteamFormulaID;
        /// <summary>
        /// Defaults to false, and keeps that value when the IsPESteamParam column is DBNull.
        /// </summary>
        bool _isPESteamParam;


        /// <summary>
        /// Constructor that intializaes the guid
        /// </summary>
        public BELLATORFormulaParam()
        {
            // Each new object gets a fresh GUID string as its key, so a param built in code
            // already has an ID before it is saved; CopyRecord replaces it when the row's ID
            // column is not DBNull.
            ID = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Property that denotes the Param ID of the FormulaParams Data Table
        /// </summary>
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID")]
        public string ID
        {
            get { return _id; }
            // Setting ID does not call SetDirtyFlag, unlike the column setters below.
            set { _id = value; }
        }

        /// <summary>
        /// Property that denotes the Formula object ID of the FormulaParams Data Table
        /// </summary>
        [SymDataField("FormulaID", "FormulaID", "SID_FORMULAID")]
        public string FormulaID
        {
            // BELLATORFormulaParams groups params by this value when they are added to it, using
            // the value at the moment of the add.
            get { return _formulaID; }
            set { _formulaID = value; SetDirtyFlag("FormulaID"); }
        }

        /// <summary>
        /// Property that denotes the Param Name of the FormulaParams Data Table
        /// </summary>

        [SymDataField("ParamName", "ParamName", "SID_PARAMNAME")]
        public string ParamName
        {
            get { return _paramName; }
            set { _paramName = value; SetDirtyFlag("ParamName"); }
        }

        /// <summary>
        /// Property that denotes the Param Source Collection of the FormulaParams Data Table
        /// </summary>

        [SymDataField("ParamSourceCollection", "SourceCollectioName", "SID_SRCECOLLECNAME")]
        public string SourceCollectioName
        {
            get { return _sourceCollectioName; }
            // The dirty flag uses the column name ParamSourceCollection rather than the property
            // name; every flagged setter here passes the first argument of its own SymDataField.
            set { _sourceCollectioName = value; SetDirtyFlag("ParamSourceCollection"); }
        }

        /// <summary>
        /// Property that denotes the Param Source OBJID of the FormulaParams Data Table
        /// </summary>

        [SymDataField("ParamSourceOBJID", "SourceOBJID", "SID_SRCOBJID")]
        public string SourceOBJID
        {
            get { return _sourceOBJID; }
            set { _sourceOBJID = value; SetDirtyFlag("ParamSourceOBJID"); }
        }

        /// <summary>
        /// Property that denotes the Source Property Name of the FormulaParams Data Table
        /// </summary>

        [SymDataField("SrcObjPropertyName", "SourcePropetyName", "SID_SRCPPTYNAME")]
        public string SourcePropetyName
        {
            get { return _sourcePropertyName; }
            set { _sourcePropertyName = value; SetDirtyFlag("SrcObjPropertyName"); }
        }

        /// <summary>
        /// Property that denotes the Param Path of the FormulaParams Data Table
        /// </summary>

        [SymDataField("ParamPath", "ParamPath", "SID_PARAMPATH")]
        public string ParamPath
        {
            get { return _paramPath; }
            set { _paramPath = value; SetDirtyFlag("ParamPath"); }
        }

         /// <summary>
        /// Property that denotes the Current Value of the FormulaParams Data Table
        /// </summary>
        
        [SymDataField("CurrentValue", "CurrentValue", "SID_CURRENTVALUE")]
        public string CurrentValue
        {
            get { return _currentValue; }
            set { _currentValue = value; SetDirtyFlag("CurrentValue"); }
        }

        /// <summary>
        /// Has no SymDataField and sets no dirty flag, and neither CopyRecord nor SetData reads or
        /// writes it, so its value exists only in memory.
        /// </summary>
        public string CurrentValueInUIUOM
        {
            get { return _currentValueInUIUOM; }
            set { _currentValueInUIUOM = value; }
        }

         /// <summary>
        /// Property that denotes the Param Description of the FormulaParams Data Table
        /// </summary>

        [SymDataField("Description", "Description", "SID_DESCRIPTION")]
        public string Description
        {
            get { return _description; }
            set { _description = value; SetDirtyFlag("Description"); }
        }
        

        /// <summary>
        /// Property that denotes the Property Name of the FormulaParams Data Table
        /// </summary>

        [SymDataField("PropertyName", "PropertyName", "SID_PROPERTNAME")]
        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; SetDirtyFlag("PropertyName"); }
        }

        /// <summary>
        /// Property that denotes the Param Mode Name of the FormulaParams Data Table
        /// </summary>

        [SymDataField("ModeName", "ModeName", "SID_MODENAME")]
        public string ModeName
        {
            get { return _modeName; }
            set { _modeName = value; SetDirtyFlag("ModeName"); }
        }

        /// <summary>
        /// Property that denotes the Param Mode ID of the FormulaParams Data Table
        /// </summary>

        [SymDataField("ModeID", "ModeID", "SID_MODEID")]
        public string ModeID
        {
            get { return _modeID; }
            set { _modeID = value; SetDirtyFlag("ModeID"); }
        }

        /// <summary>
        /// Property that denotes the UOM of the FormulaParams Data Table
        /// </summary>

        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        [SymDataField("UOM", "UOM", "SID_UOMNAME", true, 3, Valnoria.Globals.Enums.DisplayTypes.DROPDOWN, Valnoria.Globals.Enums.DisplayEditTypes.AUTOSELECT, 0.4)]
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        public string UOM
        {
            get { return _uom; }
            // UOM is stored as the text read from the UOM column; UIUOM below is a separate value
            // that no load or save path in this class changes.
            set { _uom = value; SetDirtyFlag("UOM"); }
        }

        /// <summary>
        /// Like CurrentValueInUIUOM, it has no data attributes or dirty flag, and CopyRecord and
        /// SetData do not touch it.
        /// </summary>
        public string UIUOM
        {
            get { return _uiuom; }
            set { _uiuom = value; }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.READONLY)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            // UserID is filled from the UID column but sets no dirty flag. SetData has no UID
            // case, so a UID parameter keeps whatever value it already had, or DBNull if that
            // value was null.
            set { _userID = value; }
        }

        /// <summary>
        /// Priority is kept as a string and moves between the Priority column and the property as
        /// text, with no conversion.
        /// </summary>
        [SymDataField("Priority", "Priority", "Priority", false, 0, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.READONLY)]
        public string Priority
        {
            get { return _priority; }
            set { _priority = value; SetDirtyFlag("Priority"); }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.READONLY)]
        [SymTimeField("TID")]
        public string TimeID
        {
            // TimeID only holds what was loaded; SetData ignores it and writes the current local
            // time for TID instead.
            get { return _timeID; }
            set
            {
                _timeID = value;
            }
        }

        [SymDataField("SourceLookUpPropertyID", "SourceLookUpPropertyID", "SourceLookUpPropertyID", false, 10, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.AUTOSELECT)]
        public string SourceLookUpPropertyID
        {
            get { return _sourceLookupPropID; }
            set { _sourceLookupPropID = value; SetDirtyFlag("SourceLookUpPropertyID"); }
        }

        [SymDataField("SourceLookUpQualifierID", "SourceLookUpQualifierID", "SourceLookUpQualifierID", false, 11, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.AUTOSELECT)]
        public string SourceLookUpQualifierID
        {
            get { return _sourceLookupQualifierID; }
            set { _sourceLookupQualifierID = value; SetDirtyFlag("SourceLookUpQualifierID"); }
        }
        /// <summary>
        /// A non-empty FormulaOverrideID also places the param in the override index of
        /// BELLATORFormulaParams when it is added to that collection.
        /// </summary>
        [SymDataField("FormulaOverrideID", "FormulaOverrideID", "SID_FORMULAOVERRIDEID")]
        public string FormulaOverrideID
        {
            get { return _formulaOverrideID; }
            set { _formulaOverrideID = value; SetDirtyFlag("FormulaOverrideID"); }
        }
        /// <summary>
        /// IsPESteamParam is the only non-string column: CopyRecord casts the raw value to bool,
        /// and SetData passes the bool to the parameter unchanged.
        /// </summary>
        [SymDataField("IsPESteamParam", "IsPESteamParam", "IsPESteamParam", false, 10,  Valnoria.Globals.Enums.DisplayTypes.CHECK, Valnoria.Globals.Enums.DisplayEditTypes.AUTOSELECT)]
         public bool  IsPESteamParam
        {
            get { return _isPESteamParam; }
            set { _isPESteamParam = value; SetDirtyFlag("IsPESteamParam"); }
        }
         [SymDataField("PESteamFormulaID", "PESteamFormulaID","PESteamFormulaID", false, 4, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.AUTOSELECT)]

         public string PESteamFormulaID
         {
             get { return _peSteamFormulaID; }
             // This setter sets a dirty flag, like IsPESteamParam, so changing it alone marks
             // the record as changed.
             set { _peSteamFormulaID = value; SetDirtyFlag("PESteamFormulaID"); }
         }

        /// <summary>
        /// Copies each non-DBNull column through the property setters, so SetDirtyFlag runs for
        /// every loaded column except ID, UID and TID. A DBNull column leaves its property at its
        /// current value, such as the constructor's GUID for ID. All 21 columns are read by name,
        /// so the record must expose every one of them. Each value is cast directly, so a column
        /// whose runtime type is not string (or bool for IsPESteamParam) makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["FormulaID"] != DBNull.Value) FormulaID = (string)drec["FormulaID"];
            if (drec["ParamName"] != DBNull.Value) ParamName = (string)drec["ParamName"];
            if (drec["ParamSourceCollection"] != DBNull.Value) SourceCollectioName = (string)drec["ParamSourceCollection"];
            if (drec["ParamSourceOBJID"] != DBNull.Value) SourceOBJID = (string)drec["ParamSourceOBJID"];
            if (drec["SrcObjPropertyName"] != DBNull.Value) SourcePropetyName = (string)drec["SrcObjPropertyName"];
            if (drec["ParamPath"] != DBNull.Value) ParamPath = (string)drec["ParamPath"];
            if (drec["CurrentValue"] != DBNull.Value) CurrentValue = (string)drec["CurrentValue"];
            if (drec["Description"] != DBNull.Value) Description = (string)drec["Description"];
            if (drec["PropertyName"] != DBNull.Value) PropertyName = (string)drec["PropertyName"];
            if (drec["ModeID"] != DBNull.Value) ModeID = (string)drec["ModeID"];
            if (drec["ModeName"] != DBNull.Value) ModeName = (string)drec["ModeName"];
            if (drec["UOM"] != DBNull.Value) UOM = (string)drec["UOM"];
            if (drec["Priority"] != DBNull.Value) Priority = (string)drec["Priority"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];

            if ((drec["SourceLookUpPropertyID"] != DBNull.Value)) SourceLookUpPropertyID = (string)drec["SourceLookUpPropertyID"];
            if ((drec["SourceLookUpQualifierID"] != DBNull.Value)) SourceLookUpQualifierID = (string)drec["SourceLookUpQualifierID"];

            if (drec["FormulaOverrideID"] != DBNull.Value) FormulaOverrideID = (string)drec["FormulaOverrideID"];

            if ((drec["IsPESteamParam"] != DBNull.Value)) IsPESteamParam = (bool)drec["IsPESteamParam"];
           if ((drec["PESteamFormulaID"] != DBNull.Value)) PESteamFormulaID = (string)drec["PESteamFormulaID"];

        }

        public override void SetData(IDataParameterCollection IParams)
        { 
            foreach (IDataParameter dParam in IParams)
            {
                // Replace removes every '@', not just a leading one. The switch is case-sensitive,
                // so "@formulaid" matches no case.
                switch (dParam.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        dParam.Value = ID;
                        break;
                    case "FormulaID":
                        dParam.Value = FormulaID;
                        break;
                    case "ParamName":
                       dParam.Value = ParamName;
                        break;
                    case "ParamSourceCollection":
                       dParam.Value = SourceCollectioName;
                        break;
                    case "ParamSourceOBJID":
                        dParam.Value = SourceOBJID;
                        break;
                    case "SrcObjPropertyName":
                        dParam.Value = SourcePropetyName;
                        break;
                    case "ParamPath":
                        dParam.Value = ParamPath;
                        break;
                    case "CurrentValue":
                        dParam.Value = CurrentValue;
                        break;
                    case "Description":
                       dParam.Value = Description;
                        break;
                    case "PropertyName":
                        dParam.Value = PropertyName;
                        break;
                    case "ModeID":
                        dParam.Value = ModeID;
                        break;
                    case "ModeName":
                        dParam.Value = ModeName;
                        break;
                    case "UOM":
                        dParam.Value = UOM;
                        break;
                    case "Priority":
                        dParam.Value = Priority;
                        break;
                    case "TID":
                        // TID is written as the current local time, formatted month-day-year with
                        // a 24-hour clock (HH gives 14 for 2 PM), and not from the TimeID
                        // property, so each save stamps its own time.
                        DateTime _now = DateTime.Now;
                        string _objStr = _now.ToString("MM-dd-yyyy HH:mm:ss");
                        dParam.Value = _objStr;
                        break;
                    case "SourceLookUpPropertyID":
                        dParam.Value = SourceLookUpPropertyID;
                        break;
                    case "SourceLookUpQualifierID":
                        dParam.Value = SourceLookUpQualifierID;
                        break;

                    case "FormulaOverrideID":
                        dParam.Value = FormulaOverrideID;
                        break;

                    case "IsPESteamParam":
                        // The bool is passed in as-is and is never null, so the DBNull check below
                        // does not apply to it.
                        dParam.Value = IsPESteamParam;
                        break;
                    case "PESteamFormulaID":
                        dParam.Value = PESteamFormulaID;
                        break;
                    
                }
                // Runs for every parameter, matched or not. Any null value, whether from a null
                // property or an unmatched parameter that was null, becomes DBNull.Value so the
                // provider receives a database null.
                if (dParam.Value == null)
                    dParam.Value = DBNull.Value;
            }
        }
    }
}
