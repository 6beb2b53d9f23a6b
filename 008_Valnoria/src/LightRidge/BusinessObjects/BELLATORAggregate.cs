/*
 * Represents one row of the Aggregates table. It owns two child lists: equipment rows linked
 * through ParentAggregateID, and property rows linked through AggregateID, as declared by
 * SymChildData. CopyRecord and SetData move the scalar columns between records and command
 * parameters, and the child lists are not touched there. Setters pass earlier values to
 * MarkForUpdation before calling SetDirtyFlag. The Get methods at the end give the name, key,
 * master component, properties and runtime type.
 */
using System;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using System.Data;
using System.ComponentModel;


namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("Aggregates")]
    public class BELLATORAggregate : BaseObject, IComponent
    {      
        /// <summary>
        /// Primary key. The constructor sets it to a new GUID string, and child rows refer to it
        /// through the keys named in SymChildData.
        /// </summary>
        private string _aggregateID;
        [SymDataField("AggregateID", "AggregateID", "AggregateID", false, 0, DisplayTypes.None, DisplayEditTypes.None, 0.2)]
        [SymKeyField("AggregateID")]

        public string AggregateID
        {
            get { return _aggregateID; }
            set { _aggregateID = value; SetDirtyFlag("AggregateID"); }
        }

        private string _name;
        [SymDataField("Name", "Name", "SID_NAME", true, 0, DisplayTypes.None, DisplayEditTypes.TxtBoxEdit, 0.2)]
        public string Name
        {
            get { return _name; }
            set
            {
                // The previous name is recorded only when it was non-empty, so the first load of a
                // value is not marked.
                if (_name != "" && _name!=null)
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value; 
                SetDirtyFlag("Name"); 
            }

        }

        private string _description;
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, DisplayTypes.None, DisplayEditTypes.TxtBoxEdit, 0.2)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != "" && _description!=null)
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value; 
                SetDirtyFlag("Description"); 
            }

        }

        private bool _isAggregateOfAggregates = false;
        [SymDataField("IsAggregateOfAggregates", "IsAggregateOfAggregates", "SID_AGGREGATEOFAGGREGATE", true, 2, DisplayTypes.CheckBox, DisplayEditTypes.DropdownEdit, 0.2)]
        public bool IsAggregateOfAggregates
        {
            get { return _isAggregateOfAggregates; }
            set
            {
                // A bool has no empty state, so every assignment calls MarkForUpdation, including
                // the one made by CopyRecord.
                MarkForUpdation("IsAggregateOfAggregates", "IsAggregateOfAggregates", DateTime.Now.Ticks, _isAggregateOfAggregates); 
                _isAggregateOfAggregates = value; 
                SetDirtyFlag("IsAggregateOfAggregates"); 
            }
        }

        private string _equipmentType;
        /// <summary>
        /// Refers to BELLATORMasterComponents: ComponentName is shown and ID is stored.
        /// GetMasterComponentID returns this value.
        /// </summary>
        [SymForeignKeyField("EquipmentTypeID", typeof(BELLATORMasterComponents), "ComponentName", "ID")]
        [SymDataField("EquipmentTypeID", "EquipmentTypeID", "SID_EQUIPTYPE", true, 3, DisplayTypes.Hyperlink, DisplayEditTypes.DropdownEdit, 0.2)]
        public string EquipmentTypeID
        {
            get { return _equipmentType; }
            set 
            {
                if (_equipmentType != "" && _equipmentType!=null)
                {
                    MarkForUpdation("EquipmentTypeID", "EquipmentTypeID", DateTime.Now.Ticks, _equipmentType);
                }
                _equipmentType = value; 
                SetDirtyFlag("EquipmentTypeID"); 
            }

        }

        private string _formulaID;
        /// <summary>
        /// Refers to BELLATORGenericFormulas: Name is shown and FormulaID is stored.
        /// </summary>
        [SymForeignKeyField("FormulaID", typeof(BELLATORGenericFormulas), "Name", "FormulaID")]
        [SymDataField("FormulaID", "FormulaID", "Fomula", false, 4, DisplayTypes.Hyperlink, DisplayEditTypes.DropdownEdit, 0.4)]
        public string FormulaID
        {
            get { return _formulaID; }
            set 
            {
                if (_formulaID != "" && _formulaID!=null)
                {
                    MarkForUpdation("FormulaID", "FormulaID", DateTime.Now.Ticks, _formulaID);
                }
                _formulaID = value; 
                SetDirtyFlag("FormulaID"); 
            }

        }

        
        private BELLATORAggregateEquipments _aggregateEquipments;
        /// <summary>
        /// Equipment rows whose ParentAggregateID equals this AggregateID.
        /// </summary>
        [SymChildData("AggregateID", typeof(BELLATORAggregateEquipments), "ParentAggregateID", "ParentAggregateID",
            typeof(BELLATORAggregateEquipment))]
        public BELLATORAggregateEquipments AggregateEquipments
        {
            // Synchronized locks on this instance, so both child-list accessors share one lock and
            // serialize against each other.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get { return _aggregateEquipments; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _aggregateEquipments = value; }
        }

        private BELLATORAggregateProperties _aggregateProperties;
        /// <summary>
        /// Property rows whose AggregateID equals this aggregate's AggregateID.
        /// </summary>
        [SymChildData("AggregateID", typeof(BELLATORAggregateProperties), "AggregateID", "AggregateID",
            typeof(BELLATORAggregateProperty))]
        public BELLATORAggregateProperties AggregateProperties
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get { return _aggregateProperties; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _aggregateProperties = value; }
        }

        /// <summary>
        /// As with TimeID below, the setter does not call SetDirtyFlag.
        /// </summary>
        private string _userID = "";
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.None, DisplayEditTypes.None)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        private string _timeID = "";
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.None, DisplayEditTypes.None)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        
        /// <summary>
        /// Both child lists are created empty, so code that walks them never sees null from a new
        /// object. Items added later do not get AggregateID filled in here.
        /// </summary>
        public BELLATORAggregate()
        {
            AggregateID = System.Guid.NewGuid().ToString();
            _aggregateEquipments = new BELLATORAggregateEquipments();
            _aggregateProperties = new BELLATORAggregateProperties();
        }
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["AggregateID"] != System.DBNull.Value)
                AggregateID = (string)drec["AggregateID"];
            if (drec["Name"] != System.DBNull.Value)
                Name = (string)drec["Name"];
            if (drec["Description"] != System.DBNull.Value)
                Description = (string)drec["Description"];
            if (drec["EquipmentTypeID"] != System.DBNull.Value)
                EquipmentTypeID = (string)drec["EquipmentTypeID"];
            // The cast needs a boolean or bit column; any other type throws.
            if (drec["IsAggregateOfAggregates"] != System.DBNull.Value)
                IsAggregateOfAggregates = ((bool)drec["IsAggregateOfAggregates"]);
            if (drec["FormulaID"] != System.DBNull.Value)
                FormulaID = (string)drec["FormulaID"];
            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];

        }
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter oParam in IParams)
            {
                string columnName = oParam.ParameterName.Replace("@", "");
                switch (columnName)
                {
                    case "AggregateID":
                        oParam.Value = AggregateID;
                        break;
                    case "Name":
                        oParam.Value = Name;
                        break;
                    case "Description":
                        oParam.Value = Description;
                        break;
                    case "EquipmentTypeID":
                        oParam.Value = EquipmentTypeID;
                        break;
                    case "FormulaID":
                        oParam.Value = FormulaID;
                        break;
                    case "IsAggregateOfAggregates":
                        // The boolean goes into the parameter as it is, not as text.
                        oParam.Value = IsAggregateOfAggregates;
                        break;                                      
                    // Gets the current time as text, not TimeID, in the same way BELLATORAction
                    // does.
                    case "TID":
                        DateTime dtNow = DateTime.Now;
                        string strDtNow = dtNow.ToString("MM-dd-yyyy HH:mm:ss");
                        oParam.Value = strDtNow;
                        break;

                }
                if (oParam.Value == null)
                    oParam.Value = System.DBNull.Value;
            }
        }
        //Returns BELLATORAggregateProperty corresponding to the given master property id
        public BELLATORAggregateProperty GetPropertyFromMasterPropID(string masterPropID)
        {
            // Linear scan that returns the first property whose MasterPropertyID equals
            // masterPropID by ordinal string comparison. It returns null when there is no match or
            // the list is null or empty. Each access to AggregateProperties takes the instance
            // lock.
            BELLATORAggregateProperty foundProp = null; int i;
           
            if (AggregateProperties != null && AggregateProperties.Count > 0)
            {
                for (i = 0; i < AggregateProperties.Count; i++)
                {
                    BELLATORAggregateProperty aggProp = AggregateProperties[i];
                    if (aggProp.MasterPropertyID == masterPropID)
                    {   
                        foundProp = aggProp;
                        break; 
                    }
                }
                return foundProp;
            }
            else
            {
                return foundProp;
            }
        }

        public CustomCollection GetProperties()
        {
            // Returns the aggregate's own list and not a copy, so changes made by the caller
            // change this aggregate.
            return AggregateProperties;
        }

        public string GetName()
        {
            return Name;
        }

        public string GetID()
        {
            return AggregateID;
        }
        public string GetMasterComponentID()
        {
            return EquipmentTypeID;
        }

        public Type GetObjectType()
        {
            // GetType gives the runtime type, so a subclass reports itself.
            return this.GetType();
        }
    }
}
