/*
 * Represents one row of AggregateEquipments. It links a parent aggregate (ParentAggregateID) to a
 * site component (EquipmentID) and/or to another aggregate (ChildAggregateID). BELLATORAggregate
 * loads these rows into its AggregateEquipments list by matching ParentAggregateID. CopyRecord and
 * SetData move the four columns between data records and command parameters.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;


namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("AggregateEquipments")]
    public class BELLATORAggregateEquipment : BaseObject
    {
        /// <summary>
        /// Key value: it starts as a new GUID and is replaced by the stored ID when a row is
        /// loaded.
        /// </summary>
        private string _id;
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "Id", false, 0, DisplayTypes.Hyperlink, DisplayEditTypes.None, 0.2)]
        public string ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID"); }
        }

        /// <summary>
        /// Matches the parent's AggregateID. The setter calls neither SetDirtyFlag nor
        /// MarkForUpdation.
        /// </summary>
        private string _parentAggregateID;

        [SymForeignKeyField("ParentAggregateID", typeof(BELLATORAggregates), "Name", "AggregateID")]
        [System.ComponentModel.Browsable(true)]
        [SymDataField("ParentAggregateID", "ParentAggregateID", "Aggregate Id", false, 1, DisplayTypes.Hyperlink, DisplayEditTypes.DropdownEdit, 0.5)]
        public string ParentAggregateID
        {
            get { return _parentAggregateID; }
            set { _parentAggregateID = value; }
        }

        private string _equipmentID;   
        /// <summary>
        /// Refers to BELLATORSiteComponents: Name is shown and SiteComponentID is stored.
        /// </summary>
        [SymForeignKeyField("EquipmentID", typeof(BELLATORSiteComponents),"Name", "SiteComponentID")]
        [SymDataField("EquipmentID", "EquipmentID", "SID_EQUIPNAME", true, 0, DisplayTypes.Hyperlink, DisplayEditTypes.DropdownEdit, 0.2)]
        public string EquipmentID
        {
            get { return _equipmentID; }
            set 
            {
                // The earlier non-empty value is passed to MarkForUpdation. Unlike ID, this setter
                // does not call SetDirtyFlag.
                if (_equipmentID != "" && _equipmentID!=null)
                {
                    MarkForUpdation("EquipmentID", "EquipmentID", DateTime.Now.Ticks, _equipmentID);
                }
                _equipmentID = value; 
               
            }
        }


        /// <summary>
        /// Points at a BELLATORAggregates entry, shown by Name and stored as AggregateID. The
        /// setter records no change.
        /// </summary>
        private string _childAggregateID;
        [SymDataField("ChildAggregateID", "ChildAggregateID", "Aggregate Id", false, 1, DisplayTypes.Hyperlink, DisplayEditTypes.DropdownEdit, 0.5)]
        [SymForeignKeyField("ChildAggregateID", typeof(BELLATORAggregates), "Name", "AggregateID")]
        [System.ComponentModel.Browsable(true)]
        public string ChildAggregateID
        {
            get { return _childAggregateID; }
            set { _childAggregateID = value; }
        }
        public BELLATORAggregateEquipment()
        {
            ID = System.Guid.NewGuid().ToString();
        }
        /// <summary>
        /// A DBNull column leaves its property as it was, so ID keeps the constructor's GUID.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];
            if (drec["ParentAggregateID"] != System.DBNull.Value)
                ParentAggregateID = (string)drec["ParentAggregateID"];            
            if (drec["EquipmentID"] != System.DBNull.Value)
                EquipmentID = (string)drec["EquipmentID"];          
            if (drec["ChildAggregateID"] != System.DBNull.Value)
                ChildAggregateID = (string)drec["ChildAggregateID"];          
        }
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter oParam in IParams)
            {
                string columnName = oParam.ParameterName.Replace("@", "");

                // No case writes a time or user value, so parameters such as TID keep whatever
                // value they already had.
                switch (columnName)
                {
                    case "ID":
                        oParam.Value = ID;
                        break;
                    case "ParentAggregateID":
                        oParam.Value = ParentAggregateID;
                        break;                                                      
                    case "EquipmentID":
                        oParam.Value = EquipmentID;
                        break;
                    case "ChildAggregateID":
                        oParam.Value = ChildAggregateID;
                        break;

                }
                // Null becomes DBNull so an unset reference is stored as a database NULL.
                if (oParam.Value == null)
                    oParam.Value = System.DBNull.Value;
            }
        }   
    }
}
