/*
 * Maps one row of the PESteamFormulaParams table to an object: CopyRecord loads the properties
 * from a data record by column name, and SetData fills named command parameters from them. All
 * mapped values are held as strings, including Priority and CurrentValue. Most setters call
 * SetDirtyFlag with the column name from the SymDataField attribute, and that name often differs
 * from the property name. CurrentValueInUIUOM and UIUOM have no column mapping and are neither
 * loaded nor saved here.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Globals;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("PESteamFormulaParams")]
    public class LRRPESteamFormulaParam : BaseObject
    {
        private string _id;
        private string _formulaID;
        private string _paramName;
        private string _sourceCollectioName;
        private string _sourceOBJID;
        private string _sourcePropertyName;
        private string _paramPath;
        private string _currentValue;
        private string _currentValueInUIUOM;
        private string _description;
        private string _propertyName;
        private string _modeID;
        private string _modeName;
        private string _uom;
        private string _uiuom;
        /// <summary>
        /// UserID and TimeID default to empty strings. Their setters, like ID's, set no dirty flag.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        private string _priority;
        private string _sourceLookupPropID;
        private string _sourceLookupQualifierID;
        private string _formulaOverrideID;

        public LRRPESteamFormulaParam()
        {
            // A fresh GUID string serves as the key until CopyRecord finds a non-null ID column.
            ID = Guid.NewGuid().ToString();
        }

        [SymDataField("ID", "ID", "ID")]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        
        [SymDataField("FormulaID", "FormulaID", "SID_FORMULAID")]
        public string FormulaID
        {
            get { return _formulaID; }
            set { _formulaID = value; SetDirtyFlag("FormulaID"); }
        }

        [SymDataField("ParamName", "ParamName", "SID_PARAMNAME")]
        public string ParamName
        {
            get { return _paramName; }
            set { _paramName = value; SetDirtyFlag("ParamName"); }
        }

        [SymDataField("ParamSourceCollection", "SourceCollectioName", "SID_SRCECOLLECNAME")]
        public string SourceCollectioName
        {
            get { return _sourceCollectioName; }
            // The dirty flag uses the column name ParamSourceCollection, not the property name.
            // SourceOBJID and SourcePropetyName likewise flag ParamSourceOBJID and
            // SrcObjPropertyName.
            set { _sourceCollectioName = value; SetDirtyFlag("ParamSourceCollection"); }
        }

        [SymDataField("ParamSourceOBJID", "SourceOBJID", "SID_SRCOBJID")]
        public string SourceOBJID
        {
            get { return _sourceOBJID; }
            set { _sourceOBJID = value; SetDirtyFlag("ParamSourceOBJID"); }
        }

        [SymDataField("SrcObjPropertyName", "SourcePropetyName", "SID_SRCPPTYNAME")]
        public string SourcePropetyName
        {
            get { return _sourcePropertyName; }
            set { _sourcePropertyName = value; SetDirtyFlag("SrcObjPropertyName"); }
        }

        [SymDataField("ParamPath", "ParamPath", "SID_PARAMPATH")]
        public string ParamPath
        {
            get { return _paramPath; }
            set { _paramPath = value; SetDirtyFlag("ParamPath"); }
        }

        [SymDataField("CurrentValue", "CurrentValue", "SID_CURRENTVALUE")]
        public string CurrentValue
        {
            get { return _currentValue; }
            set { _currentValue = value; SetDirtyFlag("CurrentValue"); }
        }

        /// <summary>
        /// Has no SymDataField and no dirty flag, and neither CopyRecord nor SetData touches it, so
        /// the value lives only in memory. UIUOM below is handled the same way.
        /// </summary>
        public string CurrentValueInUIUOM
        {
            get { return _currentValueInUIUOM; }
            set { _currentValueInUIUOM = value; }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION")]
        public string Description
        {
            get { return _description; }
            set { _description = value; SetDirtyFlag("Description"); }
        }

        [SymDataField("PropertyName", "PropertyName", "SID_PROPERTNAME")]
        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; SetDirtyFlag("PropertyName"); }
        }

        [SymDataField("ModeName", "ModeName", "SID_MODENAME")]
        public string ModeName
        {
            get { return _modeName; }
            set { _modeName = value; SetDirtyFlag("ModeName"); }
        }

        [SymDataField("ModeID", "ModeID", "SID_MODEID")]
        public string ModeID
        {
            get { return _modeID; }
            set { _modeID = value; SetDirtyFlag("ModeID"); }
        }

        /// <summary>
        /// The attributes link this column to LRRUOMs through Name, ID and UOMTypeID. This class
        /// itself only stores the UOM column's string and passes it back unchanged in SetData.
        /// </summary>
        [SymDataField("UOM", "UOM", "SID_UOMNAME", true, 3, DisplayTypes.List, DisplayEditTypes.Yes, .4)]
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        public string UOM
        {
            get { return _uom; }
            set { _uom = value; SetDirtyFlag("UOM"); }
        }

        public string UIUOM
        {
            get { return _uiuom; }
            set { _uiuom = value; }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        /// <summary>
        /// Priority is held and passed as a string, and CopyRecord casts the Priority column to
        /// string.
        /// </summary>
        [SymDataField("Priority", "Priority", "Priority", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string Priority
        {
            get { return _priority; }
            set { _priority = value; SetDirtyFlag("Priority"); }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        [SymDataField("SourceLookUpPropertyID", "SourceLookUpPropertyID", "SourceLookUpPropertyID", false, 10, DisplayTypes.Text, DisplayEditTypes.Yes)]
        public string SourceLookUpPropertyID
        {
            get { return _sourceLookupPropID; }
            set { _sourceLookupPropID = value; SetDirtyFlag("SourceLookUpPropertyID"); }
        }

        [SymDataField("SourceLookUpQualifierID", "SourceLookUpQualifierID", "SourceLookUpQualifierID", false, 11, DisplayTypes.Text, DisplayEditTypes.Yes)]
        public string SourceLookUpQualifierID
        {
            get { return _sourceLookupQualifierID; }
            set { _sourceLookupQualifierID = value; SetDirtyFlag("SourceLookUpQualifierID"); }
        }

        [SymDataField("FormulaOverrideID", "FormulaOverrideID", "SID_FORMULAOVERRIDEID")]
        public string FormulaOverrideID
        {
            get { return _formulaOverrideID; }
            set { _formulaOverrideID = value; SetDirtyFlag("FormulaOverrideID"); }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // Setters run for each non-null column, so loading a record sets a dirty flag for
            // every loaded column except ID, UID and TID. DBNull columns leave the existing value;
            // for example, ID keeps the constructor GUID. Every column is cast to string, which
            // throws InvalidCastException if the record holds another type.
            if (drec["ID"] != DBNull.Value)
                this.ID = (string)drec["ID"];
            if (drec["FormulaID"] != DBNull.Value)
                this.FormulaID = (string)drec["FormulaID"];
            if (drec["ParamName"] != DBNull.Value)
                this.ParamName = (string)drec["ParamName"];
            if (drec["ParamSourceCollection"] != DBNull.Value)
                this.SourceCollectioName = (string)drec["ParamSourceCollection"];
            if (drec["ParamSourceOBJID"] != DBNull.Value)
                this.SourceOBJID = (string)drec["ParamSourceOBJID"];
            if (drec["SrcObjPropertyName"] != DBNull.Value)
                this.SourcePropetyName = (string)drec["SrcObjPropertyName"];
            if (drec["ParamPath"] != DBNull.Value)
                this.ParamPath = (string)drec["ParamPath"];
            if (drec["CurrentValue"] != DBNull.Value)
                this.CurrentValue = (string)drec["CurrentValue"];
            if (drec["Description"] != DBNull.Value)
                this.Description = (string)drec["Description"];
            if (drec["PropertyName"] != DBNull.Value)
                this.PropertyName = (string)drec["PropertyName"];
            if (drec["ModeID"] != DBNull.Value)
                this.ModeID = (string)drec["ModeID"];
            if (drec["ModeName"] != DBNull.Value)
                this.ModeName = (string)drec["ModeName"];
            if (drec["UOM"] != DBNull.Value)
                this.UOM = (string)drec["UOM"];
            if (drec["Priority"] != DBNull.Value)
                this.Priority = (string)drec["Priority"];
            if (drec["UID"] != DBNull.Value)
                this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value)
                this.TimeID = (string)drec["TID"];
            if (drec["SourceLookUpPropertyID"] != DBNull.Value)
                this.SourceLookUpPropertyID = (string)drec["SourceLookUpPropertyID"];
            if (drec["SourceLookUpQualifierID"] != DBNull.Value)
                this.SourceLookUpQualifierID = (string)drec["SourceLookUpQualifierID"];
            if (drec["FormulaOverrideID"] != DBNull.Value)
                this.FormulaOverrideID = (string)drec["FormulaOverrideID"];
            
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter idp in IParams)
            {
                // Names are matched after stripping every "@", and the match is case-sensitive.
                // Each parameter gets at most one value from the switch.
                switch (idp.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        idp.Value = this.ID;
                        break;
                    case "FormulaID":
                        idp.Value = this.FormulaID;
                        break;
                    case "ParamName":
                        idp.Value = this.ParamName;
                        break;
                    case "ParamSourceCollection":
                        idp.Value = this.SourceCollectioName;
                        break;
                    case "ParamSourceOBJID":
                        idp.Value = this.SourceOBJID;
                        break;
                    case "SrcObjPropertyName":
                        idp.Value = this.SourcePropetyName;
                        break;
                    case "ParamPath":
                        idp.Value = this.ParamPath;
                        break;
                    case "CurrentValue":
                        idp.Value = this.CurrentValue;
                        break;
                    case "Description":
                        idp.Value = this.Description;
                        break;
                    case "PropertyName":
                        idp.Value = this.PropertyName;
                        break;
                    case "ModeID":
                        idp.Value = this.ModeID;
                        break;
                    case "ModeName":
                        idp.Value = this.ModeName;
                        break;
                    case "UOM":
                        idp.Value = this.UOM;
                        break;
                    case "Priority":
                        idp.Value = this.Priority;
                        break;
                    // TID ignores the TimeID property and is stamped on every call with the
                    // current local time as month-day-year text with a 24-hour clock.
                    case "TID":
                        DateTime dt = DateTime.Now;
                        string s = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        idp.Value = s;
                        break;
                    case "SourceLookUpPropertyID":
                        idp.Value = this.SourceLookUpPropertyID;
                        break;
                    case "SourceLookUpQualifierID":
                        idp.Value = this.SourceLookUpQualifierID;
                        break;

                    case "FormulaOverrideID":
                        idp.Value = this.FormulaOverrideID;
                        break;
                  
                }
                // Applies to every parameter after the switch, so a null property such as an unset
                // Description goes out as DBNull. An unmatched parameter, for example UID, keeps
                // its previous value unless that value was null.
                if(idp.Value == null)
                    idp.Value = System.DBNull.Value;
            }

        }


    }
}
