/*
 * Maps one row of the DynamicSiteComponentGroupProperties table to an object and back. CopyRecord
 * fills the properties from a data record, and SetData copies them into the parameters of a
 * database command, matched by parameter name. Several setters pass the previous non-empty value
 * to MarkForUpdation with the current tick count, then store the new value and call SetDirtyFlag
 * with the field name. Because CopyRecord assigns through these setters, loading a record runs the
 * same tracking as an edit. The object also answers IProperty queries, mostly by returning one of
 * its stored fields.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace  Valnoria.LightRidge.BusinessObjects
{
    [SymDataTableAttribute("DynamicSiteComponentGroupProperties")]
    public class BELLATORDynamicSiteComponentGroupProperty : BaseObject, IProperty
    {
        private string _propID="";
        private string _name="";
        private string _description="";
        private string _componentID="";
        private string _uomTypeID="";
        /// <summary>
        /// A new object starts with ModeID true, and CopyRecord keeps that value when the record's
        /// ModeID is DBNull.
        /// </summary>
        private bool _modeID = true;
        private string _uom = "";
        private string _lookUpPropertiesID = "";
        private string _propertyID = "";
        private string _masterPropertyID = "";
        private  BELLATORDynamicSiteGroupPropertyQualifierValues _QualifierValues = new BELLATORDynamicSiteGroupPropertyQualifierValues();
        /// <summary>
        /// Unlike the other string fields, _histTagID and _dynamicCaseID start as null, so until
        /// they are set SetData sends them as DBNull.Value.
        /// </summary>
        private string _histTagID ;
        private string _userID = "";
        private string _timeID = "";
        private string _dynamicCaseID;
        /// <summary>
        /// Each new object gets a fresh GUID string as its key, assigned through the property so
        /// the key is dirty-flagged at once; CopyRecord replaces it when the record's
        /// GroupPropertyID is not DBNull.
        /// </summary>
        public BELLATORDynamicSiteComponentGroupProperty()
        {
            GroupPropertyID = Guid.NewGuid().ToString();
            _QualifierValues = new  BELLATORDynamicSiteGroupPropertyQualifierValues();
        }
         [SymKeyField("GroupPropertyID")]
        [SymDataField("GroupPropertyID", "GroupPropertyID", "GroupPropertyID")]
        public string GroupPropertyID
        {
            get { return _propID; }
            set { _propID = value; SetDirtyFlag("GroupPropertyID"); }
        }
        [SymDataField("AttributeName", "AttributeName", "AttributeName", true,0, Enums.DisplayTypes.ColumnMajor, Enums.DisplayEditTypes.Editable,0.4)]
        public string AttributeName
        {
            get { return _name; }
            set {
                // Only a previous non-empty name is passed to MarkForUpdation, so the first
                // assignment on a new object, where the field is still "", is not recorded; later
                // assignments send the field name, DateTime.Now.Ticks and the old value.
                if (_name != null && _name != "") MarkForUpdation("AttributeName", "AttributeName", DateTime.Now.Ticks, _name);
                _name = value; SetDirtyFlag("AttributeName"); 
            }
        }

        [SymDataField("AttributeDescription", "AttributeDescription", "SID_ATTRIBUTEDESCRIPTION", true, 1, Enums.DisplayTypes.ColumnMajor, Enums.DisplayEditTypes.Editable, 0.5)]
        public string AttributeDescription
        {
            get { return _description; }
            set {
                    // Same old-value rule as AttributeName: the first assignment over the initial
                    // "" is not passed to MarkForUpdation.
                    if (_description != null && _description != "") MarkForUpdation("AttributeDescription", "AttributeDescription", DateTime.Now.Ticks, _description);
                _description = value; SetDirtyFlag("AttributeDescription"); 
            }
        }

         [SymDataField("HistTagID", "HistTagID", "SID_HISTTAG",true, 2)]
         public string  HistTagID  
        {
           get { return _histTagID; }
            set {
                    // The field starts as null, so the null-or-empty check also skips recording
                    // the first assignment here.
                    if (_histTagID != null && _histTagID != "") MarkForUpdation("HistTagID", "HistTagID", DateTime.Now.Ticks, _histTagID); 
                    _histTagID = value; }

       }

        [SymDataField("SiteComponentPropID", "SiteComponentPropID", "SiteComponentPropID", false, 3, Enums.DisplayTypes.ColumnMajor, Enums.DisplayEditTypes.Editable)]
        [SymForeignKeyField("SiteComponentPropID", typeof(BELLATORDynamicSiteComponentProperties), "Name", "ID")]
    
        public string SiteComponentPropID
        {
            get { return _componentID; }
            set { _componentID = value; }
        }

        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID")]
        [SymDataField("UOM","UOM","SID_UOMNAME",true, 3, Enums.DisplayTypes.NotShown,Enums.DisplayEditTypes.Editable, 0.4)]
        public string UOM
        {
           get { return _uom; }
            set { 
            // Same old-value rule: only a replaced non-empty UOM is passed to MarkForUpdation.
            if (_uom != null && _uom != "")  MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
            _uom = value; SetDirtyFlag("UOM"); 
           }
        }
       
      
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        [SymDataField("UOMTypeID", "UOMTypeID", "SID_UOM_TYPE",true,4, Enums.DisplayTypes.NotShown, Enums.DisplayEditTypes.Editable, 0.4)]
        public string UOMTypeID
        {
            get { return _uomTypeID; }
            set {
                    // Same old-value rule as UOM.
                    if (_uomTypeID != null && _uomTypeID != "")  MarkForUpdation("UOMTypeID", "UOMTypeID", DateTime.Now.Ticks, _uomTypeID);
                _uomTypeID = value; SetDirtyFlag("UOMTypeID"); 
            }
        }

        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 5,Enums.DisplayTypes.MinimumSize, Enums.DisplayEditTypes.Editable, 0.2)]
        public bool  ModeID
        {
            get { return _modeID; }
            // A bool has no empty state, so the old value is recorded on every assignment,
            // including the first; on a new object that old value is the default true.
            set { MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID); _modeID = value; SetDirtyFlag("ModeID"); }
        }

        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 11, Enums.DisplayTypes.ColumnMajor,
               Enums.DisplayEditTypes.Editable, 0.2)]
        public string LookUpPropertiesID
        {
            get { return _lookUpPropertiesID; }
            set { _lookUpPropertiesID = value; SetDirtyFlag("LookUpPropertiesID"); }
        }

        [SymDataField("PropertyID", "PropertyID", "PropertyID", false, 2, Enums.DisplayTypes.ColumnMajor,
               Enums.DisplayEditTypes.Editable, 0.5)]
        public string PropertyID
        {
            get { return _propertyID; }
            set { _propertyID = value; SetDirtyFlag("PropertyID"); }
        }

        /// <summary>
        /// The child collection is created by the field initializer, so this getter returns null
        /// only if null is assigned through the setter.
        /// </summary>
        [SymChildData("GroupPropertyID", typeof(BELLATORDynamicSiteGroupPropertyQualifierValues), "SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID", typeof(BELLATORDynamicSiteGroupPropertyQualifierValue))]
        public BELLATORDynamicSiteGroupPropertyQualifierValues GroupPptiesQualifierValues
        {
            get { return _QualifierValues; }
            set { _QualifierValues = value; }
        }
       


        [SymDataField("DynamicCaseID", "DynamicCaseID", "Dynamic Case ID", false, 6, Enums.DisplayTypes.ColumnMajor,
               Enums.DisplayEditTypes.Editable, 0.2)]
        public string DynamicCaseID
        {
            get { return _dynamicCaseID; }
            set { _dynamicCaseID = value; SetDirtyFlag("DynamicCaseID"); }
        }

        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        [SymDataField("MasterPropID", "MasterPropID", "MasterPropID", false, 14, Enums.DisplayTypes.NotShown,
               Enums.DisplayEditTypes.Editable, 0.4)]

        public string MasterPropID
        {
            get { return _masterPropertyID; }
            set { _masterPropertyID = value; SetDirtyFlag("MasterPropID"); }
        }
        #region Overrides

        /// <summary>
        /// Each column is read only when it is not DBNull, so a null column leaves the current
        /// value in place, for example the constructor's GUID. The casts need string columns, or a
        /// bool column for ModeID, otherwise they throw InvalidCastException.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
             if (drec["GroupPropertyID"] != System.DBNull.Value) GroupPropertyID = (string)drec["GroupPropertyID"];
            if (drec["AttributeName"] != System.DBNull.Value) AttributeName = (string)drec["AttributeName"];
            if (drec["AttributeDescription"] != System.DBNull.Value) AttributeDescription =(string) drec["AttributeDescription"];
            if (drec["SiteComponentPropID"]!=System.DBNull.Value) SiteComponentPropID = (string)drec["SiteComponentPropID"];
            if (drec["UOMTypeID"] != System.DBNull.Value) UOMTypeID = (string)drec["UOMTypeID"];
            if (drec["ModeID"] != System.DBNull.Value) ModeID = (bool)drec["ModeID"];
            if (drec["UOM"] != System.DBNull.Value) UOM = (string)drec["UOM"];
            if (drec["LookUpPropertiesID"] != System.DBNull.Value) LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
            if (drec["PropertyID"] != System.DBNull.Value) PropertyID = (string)drec["PropertyID"];
            if (drec["HistTagID"] != System.DBNull.Value) HistTagID = (string)drec["HistTagID"];
            if (drec["MasterPropID"] != System.DBNull.Value) MasterPropID = (string)drec["MasterPropID"];
            if (drec["DynamicCaseID"] != System.DBNull.Value) DynamicCaseID = (string)drec["DynamicCaseID"];
            if (drec["UID"] != System.DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter ip in IParams)
            {
                switch (ip.ParameterName.Replace("@", ""))
                {


                    case "GroupPropertyID":
                        ip.Value = GroupPropertyID;
                        break;
                    case "AttributeName":
                        ip.Value = this.AttributeName;
                        break;
                    case "AttributeDescription":
                        ip.Value = this.AttributeDescription;
                        break;
                     case "SiteComponentPropID":
                        ip.Value = this.SiteComponentPropID;
                        break;
                    case "UOMTypeID":
                        ip.Value = UOMTypeID;
                        break;
                    case "ModeID":
                        ip.Value = ModeID;
                        break;
                    case "UOM":
                        ip.Value = UOM;
                        break;
                    case "LookUpPropertiesID":
                        ip.Value = LookUpPropertiesID;
                        break;
                    case "PropertyID":
                        ip.Value = PropertyID;
                        break;
                    case "HistTagID":
                        ip.Value = HistTagID;
                        break;
                    case "MasterPropID":
                        ip.Value = MasterPropID;
                        break;
                    case "DynamicCaseID":
                        ip.Value = DynamicCaseID;
                        break;
                    // TID does not come from the TimeID property. It gets the current local time
                    // as text in month-day-year order with a 24-hour clock and seconds.
                    case "TID":
                        DateTime dtime = DateTime.Now;
                        string str = dtime.ToString("MM-dd-yyyy HH:mm:ss");
                         ip.Value = str;
                        break;
                }
                // This runs for every parameter, matched or not, so a null value such as an unset
                // HistTagID or DynamicCaseID is written as DBNull.Value.
                if (ip.Value == null) ip.Value = DBNull.Value;
            }
        }

        
        #endregion
        #region IProperty Members

        /// <summary>
        /// Returns null when the object has no qualifier values at all, but returns an empty
        /// collection when values exist and none match. IDs are compared with string ==, which is
        /// ordinal and case-sensitive, so a null argument matches only items whose
        /// LookUpQualifierID is null.
        /// </summary>
        public BELLATORSiteGroupPropertyQualifierValues GetGrpPropQualifierValuesForQualifierID(string sLookUpQualifierID)
        {
            if (_QualifierValues.Count == 0)
                return null;
            BELLATORSiteGroupPropertyQualifierValues QualifierValues = new BELLATORSiteGroupPropertyQualifierValues();
            // Items are cast to BELLATORSiteGroupPropertyQualifierValue while the loop walks them; an
            // item of another type throws.
            foreach (BELLATORSiteGroupPropertyQualifierValue prop in _QualifierValues)
            {
                if (prop.LookUpQualifierID == sLookUpQualifierID)
                {
                    QualifierValues.Add(prop);
                }
            }
            return QualifierValues;
             
        }

        public string GetName()
        {
            return AttributeName;
        }

        /// <summary>
        /// GetID answers with LookUpPropertiesID, not with the GroupPropertyID key.
        /// </summary>
        public string GetID()
        {
            return LookUpPropertiesID;
        }

        public string GetMasterPropertyID()
        {
            return MasterPropID;
        }

        public string GetDataType()
        {
            return null; 
        }

        public string GetUIPrecision()
        {
            return null;
        }

        public string GetUOMType()
        {
            return UOMTypeID;
        }

        public string GetUOM()
        {
            return UOM;
        }

        public string GetUIUOMID()
        {
            return null;
        }

        /// <summary>
        /// The property type is read from PropertyID.
        /// </summary>
        public string GetPropertyType()
        {
            return PropertyID;
        }

       public bool GetModeDefinition()
        {
            return false; 
        }

        public void SetRecorded(bool recordedState)
        {
            
        }

        public void SetTrended(bool trendedState)
        {
        }

        public Valnoria.BusinessObjects.CustomCollection GetPropertyValues()
        {
            return null;
        }

        public Valnoria.BusinessObjects.CustomCollection GetGroupProperties()
        {
            return null;
        }

        public Valnoria.BusinessObjects.BaseObject GetPropertyValueForMode(string Mode)
        {
            return null;
        }
      
        public bool GetTrended()
        {
           return false;
        }

        public event EventHandler IsTrackChanged;

        public event EventHandler IsTrackedChanged;

        public bool GetRecordedValue()
        {
            return false;
        }

        public bool GetIsTrackedValue()
        {
            return false;
        }

        public event EventHandler IsTrendedChanged;

        #endregion

        #region IProperty Members


        public ConditionalFormats ConditionalFormatsObj
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public byte[] ConditionalFormatXML
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion
    }
}
