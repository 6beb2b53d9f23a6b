/*
 * Maps one row of the AggregateProperties table to an object and back. CopyRecord fills the
 * properties from a data record, and SetData copies them into the parameters of a command. The
 * attributes on each property name its column, its foreign-key link and the key field for code
 * that reads them. ID is the key: it gets a fresh GUID when the object is made and keeps it until
 * CopyRecord or a caller replaces it.
 */
using System;
using System.ComponentModel;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using DisplayTypes = Valnoria.Globals.Enums.DisplayTypes;
using DisplayEditTypes = Valnoria.Globals.Enums.DisplayEditTypes;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// One row of the AggregateProperties table, tying a master property to an aggregate.
    /// </summary>
    [CustomCollectionAttribute(typeof(BELLATORAggregateProperties))]
    [SymDataTable("AggregateProperties")]
    public class BELLATORAggregateProperty : BaseObject
    {
        #region Declarations
        private string _id;
        private string _name;
        private string _aggregateID;
        private string _masterPropertyID;

        #endregion Declarations

        public BELLATORAggregateProperty()
            : base()
        {
            // A new GUID key is assigned at construction so the object has a key before it is
            // saved.
            this.ID = System.Guid.NewGuid().ToString();
        }

        #region CLR Properties

        [Browsable(true)]
        [SymDataField("Name", "Name", "SID_NAME", true, 2, DisplayTypes.Show, DisplayEditTypes.Editable, 0.5)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                SetDirtyFlag("Name");
            }

        }

        [Browsable(false)]
        [SymDataField("AggregateID", "AggregateId", "AggregateId", false, 3, DisplayTypes.Hide, DisplayEditTypes.Editable, 0.25),
        SymForeignKeyField("AggregateID", typeof(BELLATORAggregates), "Name", "AggregateID")]
        public string AggregateID
        {
            get
            {
                return _aggregateID;
            }
            set
            {
                _aggregateID = value;
            }
        }

        [Browsable(false)]
        [SymForeignKeyField("MasterPropertyID", typeof(BELLATORMasterProperty), "Name", "ID"),
        SymDataField("MasterPropertyID", "MasterPropertyId", "MasterPropertyId", false, 1, DisplayTypes.Hide, DisplayEditTypes.NotEditable, 0.25)]
        public string MasterPropertyID
        {
            get
            {
                return _masterPropertyID;
            }
            set
            {
                // Unlike Name and ID, this setter goes through SetFieldValue rather than
                // SetDirtyFlag, and AggregateID sets no flag at all.
                SetFieldValue("MasterPropertyID", ref _masterPropertyID, value);
            }
        }

        [Browsable(false)]
        [SymDataFieldAttribute("ID", "Id", "Id", false, 0, DisplayTypes.Hide, DisplayEditTypes.NotEditable, 0.25),
        SymKeyFieldAttribute("ID")]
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

        #endregion CLR Properties

        #region Base Class Overrides

        /// <summary>
        /// DBNull columns are skipped, leaving the current value in place.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            // Values are cast to string, so a column of any other type throws
            // InvalidCastException. Columns are read in this order, so if one is missing the
            // indexer throws and the fields after it keep their old values. The values go through
            // the property setters, so Name and ID raise their dirty flags, MasterPropertyID goes
            // through SetFieldValue, and a non-null ID replaces the constructor's GUID.
            if (drec["MasterPropertyID"] != DBNull.Value) MasterPropertyID = (string)drec["MasterPropertyID"];
            if (drec["Name"] != DBNull.Value) Name = (string)drec["Name"];
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["AggregateID"] != DBNull.Value) AggregateID = (string)drec["AggregateID"];

        }

        /// <summary>
        /// Parameter names are matched without their "@" prefix; unknown names are left as they
        /// are, and null values become DBNull.
        /// </summary>
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            string col;
            foreach (IDataParameter param in IParams)
            {
                // Replace removes every '@', not only a leading one, so '@ID' and 'ID' both match
                // the ID case; matching is case-sensitive.
                col = param.ParameterName.Replace("@", "");
                switch (col)
                {
                    case "MasterPropertyID":
                        param.Value = this.MasterPropertyID;
                        break;
                    case "ID":
                        param.Value = this.ID;
                        break;
                    case "Name":
                        param.Value = this.Name;
                        break;
                    case "AggregateID":
                        param.Value = this.AggregateID;
                        break;
                    default:
                        break;
                }
                // This runs for every parameter, including ones no case matched, so an unmatched
                // parameter with no value is also sent as DBNull.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }

        #endregion Base Class Overrides
    }
}
