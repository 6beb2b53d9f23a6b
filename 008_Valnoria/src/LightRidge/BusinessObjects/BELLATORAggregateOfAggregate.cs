/*
 * Maps one row of the AggregateOfAggregates table, linking the aggregate in AggregateID to the one
 * in AggregateOfAggregatesID. New instances get a fresh GUID string as ID. CopyRecord fills the
 * properties from a data record, and SetData writes them into command parameters by name.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using System.ComponentModel;
using Valnoria.Globals;
using DisplayTypes = Valnoria.Globals.Enums.DisplayTypes;
using DisplayEditTypes = Valnoria.Globals.Enums.DisplayEditTypes;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("AggregateOfAggregates")]
    public class BELLATORAggregateOfAggregate : BaseObject
    {
        private string _aggregateID;
        private string _aggregateOfAggregatesID;
        private string _id;

        public BELLATORAggregateOfAggregate()
        {
            // Assigning through the ID setter calls SetDirtyFlag, so a new object starts with ID
            // marked dirty.
            ID = System.Guid.NewGuid().ToString();
        }

        [SymDataField("ID", "ID", "Id", false, 0, DisplayTypes.Hide, DisplayEditTypes.NotEditable, 0.2),
        SymKeyField("ID")]
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                SetDirtyFlag("ID");
            }
        }

        [Browsable(true)]
        [SymForeignKeyField("AggregateID", typeof(BELLATORAggregates), "Name", "AggregateID"),
        SymDataField("AggregateID", "AggregateID", "SID_AGGREGATE", true, 1, DisplayTypes.Show, DisplayEditTypes.Editable, 0.5)]
        public string AggregateID
        {
            get
            {
                return _aggregateID;
            }
            set
            {
                // The old value is passed to MarkForUpdation with the current tick count before it
                // is overwritten. The first assignment over null or "" is not recorded, and unlike
                // ID this setter sets no dirty flag.
                if (_aggregateID != "" && _aggregateID != null)
                {
                    MarkForUpdation("AggregateID", "AggregateID", System.DateTime.Now.Ticks, _aggregateID);
                }
                _aggregateID = value;
            }
        }

        [SymForeignKeyField("AggregateOfAggregatesID", typeof(BELLATORAggregates), "Name", "AggregateID"),
        SymDataField("AggregateOfAggregatesID", "AggregateOfAggregatesID", "AggregateOfAggregatesID", false, 0, DisplayTypes.Hide, DisplayEditTypes.Editable, 0.2)]
        public string AggregateOfAggregatesID
        {
            get
            {
                return _aggregateOfAggregatesID;
            }
            set
            {
                // Plain assignment, with no dirty flag and no update record.
                _aggregateOfAggregatesID = value;
            }
        }

       
        public override void CopyRecord(IDataRecord drec)
        {
            // A DBNull column leaves that property unchanged. Because AggregateID is loaded
            // through its setter, a second load into the same object records the previous value
            // through MarkForUpdation.
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["AggregateOfAggregatesID"] != DBNull.Value) AggregateOfAggregatesID = (string)drec["AggregateOfAggregatesID"];
            if (drec["AggregateID"] != DBNull.Value) AggregateID = (string)drec["AggregateID"];
        }

        
        public override void SetData(IDataParameterCollection IParams)
        {
            string col;
            foreach (IDataParameter param in IParams)
            {
                // Removes every "@", so "@AggregateID" maps to AggregateID; a parameter that
                // matches no case keeps its existing value.
                col = param.ParameterName.Replace("@", "");
                switch (col)
                {
                    case "ID":
                        param.Value = this.ID;
                        break;
                    case "AggregateOfAggregatesID":
                        param.Value = this.AggregateOfAggregatesID;
                        break;
                    case "AggregateID":
                        param.Value = this.AggregateID;
                        break;
                    default:
                        break;
                }
                // A null property value is sent as DBNull.Value.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }
    }
}
