/*
 * Represents one site component as a row of the DynamicSiteComponents table and exposes it through
 * IComponent. Most setters pass the previous value to MarkForUpdation with the current tick count
 * and then call SetDirtyFlag with the column name, so history and dirty state are keyed by column,
 * not by property. Two child collections, the component properties and the history mappings, are
 * tied to this row through SiteComponentID as declared by SymChildData. CopyRecord fills the
 * object from a data record through the setters, and SetData writes the values into named
 * parameters. The Description setter also raises CollectionChanged.
 */
using System;
using System.Text;
using System.Data;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTableAttribute("DynamicSiteComponents")]
    public class BELLATORDynamicSiteComponent : BaseObject, IComponent
    {
        ////////////////////////////////////////////////////////////////////////////////
        //--------------------class variables go here--------------------------------//
        ////////////////////////////////////////////////////////////////////////////////
        private string _siteComponentID = null;
        private string _name = null;
        private string _description = null;
        private string _equipmentTag = null;
        private string _plantMeterTag = null;
        private string _comments = null;
        /// <summary>
        /// Child collection of this component's properties; the SymChildData attribute on
        /// Properties links its ComponentID values to SiteComponentID.
        /// </summary>
        private BELLATORDynamicSiteComponentProperties _properties = new BELLATORDynamicSiteComponentProperties();
        private BELLATORDynamicHistPropCompPropMappings _histMappings = new BELLATORDynamicHistPropCompPropMappings();
        private string _masterComponentType = null;
        private string _unit = null;

        /// <summary>
        /// Holds DateTime.MinValue until set, and that is the value the first EffectivePlantTime
        /// assignment records as history.
        /// </summary>
        private DateTime _effectivePlantTime;
        private string _dynamicCaseID;
        private string _userID = "";
        private string _timeID = "";
        private int _internalSortIndex;
        

        ////////////////////////////////////////////////////////////////////////////////
        //-------------------------constructors go here------------------------------//
        ////////////////////////////////////////////////////////////////////////////////

        
        public BELLATORDynamicSiteComponent()
        {
            // A fresh GUID string is used as the key; CopyRecord overwrites it when a loaded row
            // has a non-null SiteComponentID.
            SiteComponentID = System.Guid.NewGuid().ToString();
            _properties = new BELLATORDynamicSiteComponentProperties();
            _histMappings = new BELLATORDynamicHistPropCompPropMappings();
        }
        ////////////////////////////////////////////////////////////////////////////////
        //------------------------public  variables go here--------------------------//
        ////////////////////////////////////////////////////////////////////////////////
        
        [SymKeyField("SiteComponentID")]
        [SymDataField("SiteComponentID", "SiteComponentID", "Site Component ID", false)]
        public string SiteComponentID
        {
            get { return _siteComponentID; }
            set { _siteComponentID= value; SetDirtyFlag("SiteComponentID"); }
        }

        [SymDataField("Name", "Name", "SID_PLANTITEM", true, 0, Valnoria.Globals.Enums.DisplayTypes.Textbox, Valnoria.Globals.Enums.DisplayEditTypes.ReadWrite)]
        public string Name
        {
            get { return _name; }
            set 
            {
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value; SetDirtyFlag("Name"); 
            }
        }
        [SymDataField("ComponentTypeID", "MasterComponentType", "SID_MASTERPLANTITEM", true, 1, Valnoria.Globals.Enums.DisplayTypes.ComboBox, Valnoria.Globals.Enums.DisplayEditTypes.ReadWrite)]
        [SymForeignKeyField("ComponentTypeID", typeof(BELLATORMasterComponents), "ComponentName", "ID", "MasterComponentType")]

        public string MasterComponentType
        {
            get { return _masterComponentType; }
            set
            {
                // Assigning the same id again is a no-op: nothing is recorded and the field is not
                // marked dirty, unlike Name. History is keyed by the column "ComponentTypeID",
                // with the property name as the second argument.
                if (value != _masterComponentType)
                {
                    if (_masterComponentType != null && _masterComponentType != "")
                    {
                        MarkForUpdation("ComponentTypeID", "MasterComponentType", DateTime.Now.Ticks, _masterComponentType);
                    }


                    _masterComponentType=value;
                    SetDirtyFlag("ComponentTypeID");
                }
            }
        }
        [SymDataField("PlantUnit", "PlantUnit", "SID_LEVEL", true, 1, Valnoria.Globals.Enums.DisplayTypes.ComboBox, Valnoria.Globals.Enums.DisplayEditTypes.ReadWrite)]
        [SymForeignKeyField("PlantUnit", typeof(BELLATORLevels), "Name", "LevelID")]
        public string PlantUnit
        {
            get { return _unit; }
            set
            {
                // Same guard as MasterComponentType: the history and the dirty flag change only
                // when the level id actually differs, and a null or empty old value is not
                // recorded.
                if (value != _unit)
                {
                    if (_unit != null && _unit != "")
                    {
                        MarkForUpdation("PlantUnit", "PlantUnit", DateTime.Now.Ticks, _unit);
                    }


                    _unit = value;
                    SetDirtyFlag("PlantUnit");
                }
            }
        }

       
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 2, Valnoria.Globals.Enums.DisplayTypes.Textbox, Valnoria.Globals.Enums.DisplayEditTypes.ReadWrite)]
        public string Description
        {
            get { return _description; }
            set 
            {
                if(_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value; 
                // Raised after the new value is stored, so handlers read the updated Description;
                // the null check skips it when there are no subscribers. It fires on every
                // assignment, including one from CopyRecord.
                if (CollectionChanged != null)
                {
                    CollectionChanged(this, "CollectionChanged");
                }
                SetDirtyFlag("Description"); 
            }
        }
        [SymDataField("Tag", "EquipmentTag", "SID_EQUIPTAG", true, 3, Valnoria.Globals.Enums.DisplayTypes.Textbox, Valnoria.Globals.Enums.DisplayEditTypes.ReadWrite)]
        public string EquipmentTag
        {
            get { return _equipmentTag; }
            set 
            {
                if (_equipmentTag != null && _equipmentTag != "")
                {
                    // History and the dirty flag use the column name "Tag", not the property name,
                    // which matches the key used in CopyRecord and SetData.
                    MarkForUpdation("Tag", "EquipmentTag", DateTime.Now.Ticks, _equipmentTag);
                }
                _equipmentTag = value; 
                SetDirtyFlag("Tag"); 
            }
        }
         [SymDataField("Comments", "Comments", "SID_COMMENTS", true, 5, Valnoria.Globals.Enums.DisplayTypes.Textbox, Valnoria.Globals.Enums.DisplayEditTypes.ReadWrite)]
        public string Comments
        {
            get { return _comments; }
            set 
            {
                if (_comments != null && _comments != "")
                {
                    MarkForUpdation("Comments", "Comments", DateTime.Now.Ticks, _comments);
                }
                _comments = value; 
                SetDirtyFlag("Comments"); 
            }
        }

         [SymDataField("InternalSortIndex", "InternalSortIndex", "InternalSortIndex", false, 50, Valnoria.Globals.Enums.DisplayTypes.Textbox, Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
         public int InternalSortIndex
         {
             get { return _internalSortIndex; }
             set
             {
                 // The sort index is marked dirty but its old value is never recorded through
                 // MarkForUpdation.
                 _internalSortIndex = value; 
                 SetDirtyFlag("InternalSortIndex");
             }
         }

         
         
        [SymDataField("EffectivePlantTime", "EffectivePlantTime", "SID_EFFECTIVEPLANTTIME", true, 6, Valnoria.Globals.Enums.DisplayTypes.Date, Valnoria.Globals.Enums.DisplayEditTypes.ReadWrite, .2)]
        public DateTime EffectivePlantTime
        {
            get { return _effectivePlantTime; }
            set
            {
                // Unlike the string setters, this always records the old value, even when it is
                // still DateTime.MinValue or equal to the new value. The date is stored as a short
                // date string in the current culture.
                MarkForUpdation("EffectivePlantTime", "EffectivePlantTime", DateTime.Now.Ticks, _effectivePlantTime.ToShortDateString());
                _effectivePlantTime = value;
                SetDirtyFlag("EffectivePlantTime");
            }
        }
        [SymDataField("DynamicCaseID", "DynamicCaseID", "Dynamic Case ID", false, 6, Valnoria.Globals.Enums.DisplayTypes.Textbox, Valnoria.Globals.Enums.DisplayEditTypes.ReadWrite, .2)]
        public string DynamicCaseID
        {
            get { return _dynamicCaseID; }
            set
            {
                // The case link is marked dirty but keeps no history of its previous value.
                _dynamicCaseID = value;
                SetDirtyFlag("DynamicCaseID");
            }
        }
        /// <summary>
        /// Replacing the collection through this setter neither marks the object dirty nor records
        /// history.
        /// </summary>
        [SymChildData("SiteComponentID", typeof(BELLATORDynamicSiteComponentProperties), "ComponentID", "ComponentID", typeof(BELLATORDynamicSiteComponentProperty))]
        public BELLATORDynamicSiteComponentProperties Properties
        {
            get { return _properties; }
            set{_properties=value;}
        }

        [SymChildData("SiteComponentID", typeof(BELLATORDynamicHistPropCompPropMappings), "ComponentID", "ComponentID")]
        public BELLATORDynamicHistPropCompPropMappings HisMaps
        {
            get { return _histMappings; }
            set{_histMappings=value;}
        }

        #region UpdationIdentifiers


        /// <summary>
        /// These setters only store the value; changing them does not call SetDirtyFlag.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false)]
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
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false)]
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
        ////////////////////////////////////////////////////////////////////////////////
        //-------------------------methods go here-----------------------------------//
        ////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Copies the values of an IDataRecord into this instance.
        /// </summary>
        /// <param name="drec">IDataRecord to read the values from.</param>
        public override void CopyRecord(IDataRecord drec)
        {
            // A DBNull column leaves the current value untouched. Because every value goes through
            // its setter, loading into a fresh object marks fields dirty (MasterComponentType and
            // PlantUnit start null, so any value differs), and loading into a populated object
            // records the previous values.
            if (drec["SiteComponentID"] != System.DBNull.Value)
                SiteComponentID = (string)drec["SiteComponentID"];
            if (drec["Name"] != System.DBNull.Value)
                Name = (string)drec["Name"];
            if (drec["ComponentTypeID"] != System.DBNull.Value)
                MasterComponentType = (string)drec["ComponentTypeID"];
            if (drec["PlantUnit"] != System.DBNull.Value)
                PlantUnit = (string)drec["PlantUnit"];
            if (drec["Description"] != System.DBNull.Value)
                Description = (string)drec["Description"];
            if (drec["Tag"] != System.DBNull.Value)
                EquipmentTag = (string)drec["Tag"];
            if (drec["Comments"] != System.DBNull.Value)
                Comments = (string)drec["Comments"];
            if (drec["DynamicCaseID"] != System.DBNull.Value)
                DynamicCaseID = (string)drec["DynamicCaseID"];
            if (drec["EffectivePlantTime"] != System.DBNull.Value)
            {
                // Converts from the column's runtime type to DateTime through SymConverter, taking
                // the target type from the current EffectivePlantTime value, which is always
                // DateTime.
                this.EffectivePlantTime = (DateTime)Valnoria.BusinessObjects.SymConverter.Convert(drec["EffectivePlantTime"].GetType(), drec["EffectivePlantTime"], this.EffectivePlantTime.GetType());
            }
            if (drec["InternalSortIndex"] != System.DBNull.Value)
                InternalSortIndex =(int)drec["InternalSortIndex"];
            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
        }
        /// <summary>
        /// This method is used to format the values of the member variables before their insertion
        /// into the database.
        /// </summary>
        /// <param name="IParams">The IParams collection that contains the fill formal list of parameters to be 
        /// replaced in SQL statement.
        /// </param>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (System.Data.IDataParameter param in IParams)
            {
                string fieldName = param.ParameterName.Replace("@", "");
                switch (fieldName)
                {
                    case "SiteComponentID":
                        param.Value = SiteComponentID;
                        break;
                    case "Name":
                        param.Value = Name;
                        break;
                    case "ComponentTypeID":
                        param.Value = MasterComponentType;
                        break;
                    case "PlantUnit":
                        param.Value = PlantUnit;
                        break;
                    case "Description":
                        param.Value = Description;
                        break;
                    case "Tag":
                        param.Value = EquipmentTag;
                        break;
                    case "Comments":
                        param.Value = Comments;
                        break;
                    case "DynamicCaseID":
                        param.Value = DynamicCaseID;
                        break;
                    case "EffectivePlantTime":
                        // The date is sent as a string produced by SymConverter, not as a DateTime
                        // value.
                        param.Value = Valnoria.BusinessObjects.SymConverter.Convert(typeof(System.DateTime), this.EffectivePlantTime, typeof(System.String));
                        break;
                    case "TID":
                        // The TID parameter gets the current local time, not the TimeID property,
                        // formatted as month-day-year with a 24-hour clock. The ':' in the format
                        // is replaced by the culture's time separator.
                        System.DateTime dt = System.DateTime.Now;
                        string time = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = time;
                        break;
                    case "InternalSortIndex":
                        param.Value = InternalSortIndex;
                        break;
                }
                // Parameters left null, such as an unset Name, are sent as DBNull.Value.
                if (param.Value == null)
                    param.Value = System.DBNull.Value;
            }
        }

        #region IComponent Members
        /// <summary>
        /// Raised only by the Description setter, with this object and the string
        /// "CollectionChanged" as its arguments.
        /// </summary>
        public event CollectionChanged CollectionChanged;

        public Valnoria.BusinessObjects.CustomCollection GetProperties()
        {
            return this.Properties;
        }

        public string GetName()
        {
            return this.Name;
        }

        public string GetID()
        {
            return this.SiteComponentID;
        }

        /// <summary>
        /// Returns the value loaded from the ComponentTypeID column, which is the master
        /// component's id, not its display name.
        /// </summary>
        public string GetMasterComponentID()
        {
            return this.MasterComponentType;
        }
        #endregion


        /// <summary>
        /// Returns the runtime type, so a subclass reports its own type rather than
        /// BELLATORDynamicSiteComponent.
        /// </summary>
        public System.Type GetObjectType()
        {
            return this.GetType();
        }
    }
}
