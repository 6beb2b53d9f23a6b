/*
 * Represents one property of an aggregate as a data-bound record. CopyRecord fills it from a
 * database row through the property setters, and SetData writes its fields back into named command
 * parameters. Several setters pass the previous non-empty value to MarkForUpdation, with the
 * current tick count, before overwriting it, and many of them set a dirty flag. Per-mode values
 * sit in the Values collection and are looked up by mode string. Conditional formatting is stored
 * as UTF-8 XML bytes and deserialized lazily into a cached object. The IProperty getters expose
 * these fields and consult the global model for the UI unit and the master property type.
 */
using System;
using System.Text;
using System.Data;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Globals;
using System.Runtime.CompilerServices;
using Valnoria.LightRidge.BusinessObjects;
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Instances map to the AggregateProperties table. The first SymDataField argument is the
    /// column name that CopyRecord and SetData use, as with UOMType backing the UOMTypeID property.
    /// </summary>
    [SymDataTable("AggregateProperties")]
    public class BELLATORAggregateProperty : BaseObject, IProperty
    {
        #region Private Fields

        private string _id;
        private string _aggregateID;
        private string _name;
        private string _description;
        /// <summary>
        /// Backs MasterPropertyID; there is no property of this name.
        /// </summary>
        private string _propertyID;
        /// <summary>
        /// Backs MasterCompTypeID.
        /// </summary>
        private string _masterCompid;
        private string _uom;
        private string _uomTypeID;
        private string _histTagID;
        private string _propertyValue;
        /// <summary>
        /// Backs HistTagID.
        /// </summary>
        private string _histTagId;
        private string _formula;
        private string _uiUomID;
        /// <summary>
        /// Defaults to true, so a new instance reports its mode definition as true until CopyRecord
        /// or a caller assigns it.
        /// </summary>
        private bool _modeID = true;
        private BELLATORAggregatePropertyValues _values = new BELLATORAggregatePropertyValues();
        private BELLATORAggregateGroupedProperties _groupPpties = new BELLATORAggregateGroupedProperties();
        private string _userID = "";
        private string _timeID = "";
        private bool _isTracked = false;
        /// <summary>
        /// Raw XML bytes of the conditional formats; ConditionalFormatsObj reads and writes them.
        /// </summary>
        private byte[] _conditionalFormatXML;
        /// <summary>
        /// Cache of the deserialized ConditionalFormatXML. It is filled on the first read of
        /// ConditionalFormatsObj and replaced by that property's setter.
        /// </summary>
        private ConditionalFormats _condFormat;
        #endregion 

        #region Constructors

        public BELLATORAggregateProperty()
        {
            // Each new instance gets a fresh GUID string as its key. Assigning through the ID
            // property also flags ID as dirty.
            this.ID = System.Guid.NewGuid().ToString();
            _values =new BELLATORAggregatePropertyValues();
            _groupPpties = new BELLATORAggregateGroupedProperties();
 
        }

        #endregion

        #region Properties

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", " ID", false, 0,
            Valnoria.Globals.Enums.DisplayTypes.None,
            Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        public string ID
        {
            get { return _id; }
            set { _id = value; this.SetDirtyFlag("ID"); }
        }

        [SymForeignKeyField("AggregateID", typeof(BELLATORAggregates), "Name", "AggregateID")]
        [SymDataField("AggregateID", "AggregateID", "AggregateID", false, 0,
            Valnoria.Globals.Enums.DisplayTypes.Text,
            Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        public string AggregateID
        {
            get { return _aggregateID; }
            set { _aggregateID = value; this.SetDirtyFlag("AggregateID"); }
        }

        [SymDataField("Name", "Name", "SID_ATTRIBUTENAME", true, 0,
            Valnoria.Globals.Enums.DisplayTypes.None,
            Valnoria.Globals.Enums.DisplayEditTypes.EditBox)]
        public string Name
        {
            get { return _name; }
            set
            {
                // The previous value goes to MarkForUpdation only when it was non-empty. The first
                // assignment, such as CopyRecord on a fresh object, therefore records nothing,
                // while later changes do. The dirty flag is set on every assignment, even when the
                // value is unchanged.
                if (_name != "" && _name != null)
                {
                    this.MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;

                this.SetDirtyFlag("Name");
            }
        }

        [SymDataField("Description", "Description", "SID_ATTRIBUTEDESC", true, 1,
            Valnoria.Globals.Enums.DisplayTypes.None,
           Valnoria.Globals.Enums.DisplayEditTypes.EditBox)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != "" && _description != null)
                {
                    this.MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value;
                this.SetDirtyFlag("Description");
            }
        }

        [SymDataField("HistTagID", "HistTagID", "SID_HISTTAG", true, 5,
            Valnoria.Globals.Enums.DisplayTypes.None,
            Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        public string HistTagID
        {
            get { return _histTagId; }
            set
            {
                // Records the old value the same way as Name, but this setter sets no dirty flag.
                if (_histTagId != "" && _histTagId != null)
                {
                    this.MarkForUpdation("HistTagID", "HistTagID", DateTime.Now.Ticks, _histTagId);
                }
                _histTagId = value;
            }
        }


        [SymDataField("UOMType", "UOMTypeID", "SID_UOMTYPE", true, 2,
            Valnoria.Globals.Enums.DisplayTypes.ComboBox,
            Valnoria.Globals.Enums.DisplayEditTypes.EditBox, 0.4)]
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        public string UOMTypeID
        {
            get { return _uomTypeID; }
            set 
            {
                // Only a real change does anything, so assigning the same type keeps UOM intact.
                // Clearing UOM goes through its setter, so the old unit is recorded and flagged
                // dirty before the type itself changes.
                if(_uomTypeID!=value)
                {
                    this.UOM = "";
                    if (_uomTypeID != "" && _uomTypeID != null)
                    {
                        this.MarkForUpdation("UOMType", "UOMTypeID", DateTime.Now.Ticks, _uomTypeID);
                    }
                    _uomTypeID = value;
                    this.SetDirtyFlag("UOMType"); 
                }
            }
        }


        [SymDataField("IsTracked", "IsTracked", "SID_ISRECORDED", true, 15,
            DisplayTypes.OptionSet,DisplayEditTypes.EditBox,0.2)]

        public bool IsTracked
        {
            get { return _isTracked; }
            set
            {
                // Recording and the IsTrackedChanged event happen only when the value differs. The
                // event fires after the field is updated, so handlers see the new value. The dirty
                // flag below is set even when nothing changed.
                if (_isTracked != value)
                {
                    this.MarkForUpdation("IsTracked", "IsTracked", DateTime.Now.Ticks, _isTracked);
                    _isTracked = value;
                    if (IsTrackedChanged != null)
                    {
                        IsTrackedChanged(this, new EventArgs());
                    }
                }
                this.SetDirtyFlag("IsTracked"); 

            }

        }

        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID","UOMTypeID",true)]
        [SymDataField("UOM", "UOM", "SID_UOMNAME", true, 3,
            Valnoria.Globals.Enums.DisplayTypes.ComboBox,
            Valnoria.Globals.Enums.DisplayEditTypes.EditBox,0.4)]
        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        public string UOM
        {
            get { return _uom; }
            set 
            {
                if (_uom != "" && _uom != null)
                {
                    this.MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
                }
                _uom = value; this.SetDirtyFlag("UOM"); 
            }
        }

        [SymChildData("ID", typeof(BELLATORAggregatePropertyValues), "AggregateID", "AggregateID", typeof(BELLATORAggregatePropertyValue))]
        public BELLATORAggregatePropertyValues Values
        {
            // Synchronized locks on this instance for both getter and setter, so they exclude each
            // other and any other code locking the same object. The lock covers only reading or
            // swapping the reference, not enumerating the collection.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _values; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _values = value; }
        }

        [SymChildData("ID", typeof(BELLATORAggregateGroupedProperties), "AggregatePropertyID", "AggregatePropertyID", typeof(BELLATORAggregateGroupedProperty))]
        public BELLATORAggregateGroupedProperties GroupPpties
        {
            get { return _groupPpties; }
            set { _groupPpties = value; }
        }

        [SymDataField("MasterPropertyID", "MasterPropertyID", "MasterPropertyID", false, 14,
        Valnoria.Globals.Enums.DisplayTypes.Text,
            Valnoria.Globals.Enums.DisplayEditTypes.EditBox,0.4)]
        [SymForeignKeyField("MasterPropertyID", typeof(BELLATORMasterProperties), "Name", "PropID")]
        public string MasterPropertyID
        {
            get { return _propertyID; }
            set
            {
                // No old value is recorded for the master IDs; only the dirty flag is set.
                _propertyID = value;
                this.SetDirtyFlag("MasterPropertyID");
            }
        }

        [SymForeignKeyField("MasterCompTypeID", typeof(BELLATORMasterComponents), "ComponentName", "ID")]
        [SymDataField("MasterCompTypeID", "MasterCompTypeID", "MasterCompTypeID", false, 14,
       Valnoria.Globals.Enums.DisplayTypes.Text,
           Valnoria.Globals.Enums.DisplayEditTypes.EditBox, 0.4)]
        public string MasterCompTypeID
        {
            get { return _masterCompid; }
            set
            {
                _masterCompid = value;
                this.SetDirtyFlag("MasterCompTypeID");
            }
        }

        [SymDataField("Formula", "Formula", "SID_AGGRULE", true, 2,
           Valnoria.Globals.Enums.DisplayTypes.ComboBox,
           Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly, 0.4)]
        [SymForeignKeyField("Formula", typeof(BELLATORGenericFormulas), "Expression", "FormulaID")]
        public string Formula
        {
            get { return _formula; }
            set
            {
                if (_formula != "" && _formula != null)
                {
                    this.MarkForUpdation("Formula", "Formula", DateTime.Now.Ticks, _formula);
                }
                _formula = value;
                this.SetDirtyFlag("Formula");
            }
        }

        [SymDataField("ModeID", "ModeID", "SID_MODE", true, 11,
            Valnoria.Globals.Enums.DisplayTypes.OptionSet,
            Valnoria.Globals.Enums.DisplayEditTypes.EditBox, 0.2)]
        public bool ModeID
        {
            get { return _modeID; }
            set
            {
                // Unlike the string setters, this records the old value on every assignment. That
                // includes the first one from CopyRecord and assignments of an unchanged value.
                this.MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                _modeID = value;
                this.SetDirtyFlag("ModeID");

            }

        }

        [SymViewField("ConditionalFormat", "ConditionalFormat", "SID_COND_FORMAT", false, 6,
                Valnoria.Globals.Enums.DisplayTypes.Cell, Valnoria.Globals.Enums.DisplayEditTypes.EditBox, 0.8, typeof(ConditionalFormat))]
        public byte[] ConditionalFormatXML
        {
            get{ return _conditionalFormatXML; }
            set { _conditionalFormatXML = value; }
        }

        public string UIUomID
        {
            get { return _uiUomID; }
            set { _uiUomID = value; }
        }

        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0,
            Valnoria.Globals.Enums.DisplayTypes.None,
            Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0,
        Valnoria.Globals.Enums.DisplayTypes.None,
        Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

       
        public ConditionalFormats ConditionalFormatsObj
        {
            get
            {
		        // Deserializes ConditionalFormatXML once and caches the result. While the bytes
		        // are null the result stays null, and deserialization is tried again on the next
		        // read.
		        if (_condFormat == null)
		        {
			        if (this.ConditionalFormatXML != null)
			        {
                        System.IO.MemoryStream stream = new System.IO.MemoryStream(this.ConditionalFormatXML);
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Valnoria.LightRidge.BusinessObjects.ConditionalFormats));
                        _condFormat = serializer.Deserialize(stream) as ConditionalFormats;
                        stream.Close();
			        }
                }
		        return _condFormat;
            }
            set
            {
                // Serializes the new formats as UTF-8 XML into the byte field so the bytes and the
                // cache agree. It then revalidates this property's stored values so their error
                // codes reflect the new formatting.
                _condFormat = value;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ConditionalFormats));
                System.Xml.XmlTextWriter textWriter = new System.Xml.XmlTextWriter(ms, System.Text.Encoding.UTF8);
                serializer.Serialize(textWriter,_condFormat);
                // BaseStream is the MemoryStream passed to the writer, so the cast recovers ms.
                // ToArray returns every written byte regardless of the stream position.
                ms = (System.IO.MemoryStream)textWriter.BaseStream;
                byte[] data = ms.ToArray();
                this.ConditionalFormatXML = data;
                // The values to revalidate come from the model-wide collection filtered by this
                // ID, not from the local Values collection.
                BELLATORAggregatePropertyValues lstvals = BELLATORModel.AggregatePropertyValuesObj.GetPropValuesCollectionByPropID(this.ID);
                foreach (BELLATORAggregatePropertyValue val in lstvals)
                {
                    val.Validate();
                    val.RaiseErrorCodeChanged();
                }
            }
        }


        #endregion

        #region Other Members

        public event PropertyChanged PropertyValueChanged;
        public override void CopyRecord(IDataRecord drec)
        {
            // Null columns are skipped and leave the current field value. Every column is read by
            // name, so the record must expose all of them. Assignment goes through the setters, so
            // loading into an object that already holds values records those old values through
            // MarkForUpdation.
            if (drec["ID"] != System.DBNull.Value)
                this.ID = (string)drec["ID"];
            if (drec["AggregateID"] != System.DBNull.Value) 
               this.AggregateID = (string)drec["AggregateID"]; 
            if (drec["Name"] != System.DBNull.Value) 
                this.Name = (string)drec["Name"];
            if (drec["Description"] != System.DBNull.Value)
                this.Description = (string)drec["Description"];
            if (drec["ModeID"]!=System.DBNull.Value)
                this.ModeID = (bool)drec["ModeID"];
            if (drec["HistTagID"] != System.DBNull.Value)
                this.HistTagID = (string)drec["HistTagID"];
            if (drec["MasterPropertyID"] != System.DBNull.Value)
                this.MasterPropertyID = (string)drec["MasterPropertyID"];
            if (drec["MasterCompTypeID"] != System.DBNull.Value)
                this.MasterCompTypeID = (string)drec["MasterCompTypeID"];
            // UOMType must be copied before UOM. A change of type clears UOM, so the reverse order
            // would wipe the unit just loaded.
            if (drec["UOMType"] != System.DBNull.Value) 
               this.UOMTypeID = (string)drec["UOMType"];
            if (drec["UOM"] != System.DBNull.Value) 
               this.UOM = (string)drec["UOM"]; 
            
            if (drec["Formula"] != System.DBNull.Value)
                this.Formula =  (string)drec["Formula"];
           
            // UID and TID skip dirty tracking because their setters are plain assignments.
            if (drec["UID"] != System.DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) this.TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Parameter names are matched after every @ is removed, so @Name and Name both map
                // to the Name field. Parameters with other names keep the value they already had.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        param.Value = this.ID;
                        break;
                    case "AggregateID":						
                        param.Value = this.AggregateID;
						break;
                    case "Name":
                        param.Value = this.Name; 
						break;
                    case "Description":
                        param.Value = this.Description; 
						break; 
                    case "HistTagID":
                        param.Value = this.HistTagID;
                        break;
                    case "ModeID":
                        param.Value = this.ModeID; 
						break; 
                    case "MasterPropertyID":
                        param.Value = this.MasterPropertyID;
						break;
                    case "MasterCompTypeID":
                        param.Value = this.MasterCompTypeID;
                        break;
                    case "UOMType":
                        param.Value = this.UOMTypeID; 
						break; 
                    case "UOM":
                        param.Value = this.UOM; 
						break; 
                    case "Formula":
                        param.Value = this.Formula;
                        break;
                    case "TID":
                        // TID is not taken from TimeID. It is stamped from the local clock as a
                        // two-digit month and day, a four-digit year and 24-hour time.
                        DateTime dt = DateTime.Now;
                        string myDate = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = myDate; break;
                }

                // Nulls become DBNull so the provider sends a database NULL. For example, a new
                // object with no Formula writes NULL for @Formula.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }


        public string GetValueForPropertyMode(string mode)
        {
            // Returns the ActualPropertyValue of the first value whose ModeID equals mode under
            // case-sensitive ordinal ==. It returns an empty string both when there are no values
            // and when no mode matches.
            if (_values.Count == 0)
                return "";
            string retval = "";
            foreach (BELLATORAggregatePropertyValue val in _values)
            {
                if (val.ModeID == mode)
                {
                    retval = val.ActualPropertyValue;
                    break;
                }
            }
            return retval;

        }

        /// <summary>
        /// Same first-match lookup as GetValueForPropertyMode, but it returns the value object, or
        /// null when the collection is empty or nothing matches.
        /// </summary>
        public BELLATORAggregatePropertyValue GetValueObjectForPropertyMode(string mode)
        {
            if (_values.Count == 0)
                return null;
            foreach (BELLATORAggregatePropertyValue val in _values)
            {
                if (val.ModeID == mode)
                {
                    return val;
                }
            }
            return null;

        }

        public bool WriteValueForPropertyMode(string mode, string val)
        {
            // Returns false only for an empty collection. With values present it returns true even
            // if no mode matched and nothing was written. Only the first matching value is
            // updated.
            if (_values.Count == 0)
                return false;

            foreach (BELLATORAggregatePropertyValue objval in _values)
            {
                if (objval.ModeID == mode)
                {
                    objval.PropertyValue = val;
                    break;
                }
            }

            return true;
        }

        public string GetName()
        {
            return Name;
        }

        public string GetID()
        {
            return ID;
        }

        public string GetMasterPropertyID()
        {
            return MasterPropertyID;
        }

        /// <summary>
        /// The data type, the UI precision and GetPropertyValues below return null for this class.
        /// </summary>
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
            // A whitespace-only UIUomID counts as unset. The fallback asks the measurement system
            // definition for the locale unit of this property's UOM type under the project's
            // user-interface measurement system. It therefore relies on ChildModel and its project
            // configuration being loaded.
            if (UIUomID == null || UIUomID.Trim() == "")
            {
                BELLATORProjectConfiguration prjconfig = BELLATORModel.ChildModel.BELLATORProjConfigObj;
                return BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(prjconfig.MeasurementSystemUserInterfaceID, UOMTypeID);
            }
            else
                return UIUomID;
        }

        public string GetPropertyType()
        {
            string propertyid = this.MasterPropertyID;
            // The type comes from the master property whose ID is MasterPropertyID; the method
            // returns null when no master property matches.
            BELLATORMasterProperty mstrprop = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propertyid);
            if (mstrprop != null)
            {
                return mstrprop.Type;
            }
            return null;
        }

        public bool GetModeDefinition()
        {
            return ModeID;
        }

        public CustomCollection GetPropertyValues()
        {
            return null;
        }

        /// <summary>
        /// Returns the grouped properties as the base collection type. GetPropertyValues, by
        /// contrast, returns null rather than Values.
        /// </summary>
        public CustomCollection GetGroupProperties()
        {
            return _groupPpties;
        }

        /// <summary>
        /// Delegates to GetValueObjectForPropertyMode, so null means there is no value for that
        /// mode.
        /// </summary>
        public BaseObject GetPropertyValueForMode(string Mode)
        {
            return GetValueObjectForPropertyMode(Mode);
        }


        /// <summary>
        /// Does nothing: recorded and trended states are not stored here, and the matching getters
        /// below return false.
        /// </summary>
        public void SetRecorded(bool recordedState)
        {

        }

        public void SetTrended(bool trendedState)
        {

        }

        public bool GetTrended()
        {
            return false;
        }
        public event EventHandler IsTrackChanged;
        /// <summary>
        /// Raised only by the IsTracked setter, after the value has changed, with this object as
        /// sender and empty EventArgs.
        /// </summary>
        public event EventHandler IsTrackedChanged;
        public bool GetRecordedValue()
        {
            return false;
        }

        /// <summary>
        /// Returns false regardless of IsTracked; read IsTracked for the stored flag.
        /// </summary>
        public bool GetIsTrackedValue()
        {
            return false;
        }
        public event EventHandler IsTrendedChanged;


        #endregion
    }
}
