/*
 * Represents one row of a search-table table, a GUID ID and a table name, and owns a collection of
 * relations. The constructor creates the key and an empty relation collection. CopyRecord and
 * SetData move only ID and TableName between the object and the database, so neither method reads
 * or writes the relations.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchTables")]
    public class BELLATORSearchTable : BaseObject
    {
        string _id;
        string _tableName;
        BELLATORSearchTableRelations _bellatorSearchTableRelations;

        public BELLATORSearchTable()
        {
            ID = Guid.NewGuid().ToString();
            // Created here so SearchTableRelations is not null on a new instance; the setter can
            // replace it.
            _bellatorSearchTableRelations = new BELLATORSearchTableRelations();
        }

        #region Properties

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID")]
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
                SetDirtyFlag("ID");
            }
        }

        [SymDataField("TableName", "TableName", "TableName", DisplayTypes.Strings, DisplayEditTypes.Edited)]
        public string TableName
        {
            get { return _tableName; }
            set 
            { 
                _tableName = value;
                SetDirtyFlag("TableName");
            }
        }

        [SymChildData("ID", typeof(BELLATORSearchTableRelations), "SearchTableID", "SearchTableID", typeof(BELLATORSearchTableRelation))]
        public BELLATORSearchTableRelations SearchTableRelations
        {
            get { return _bellatorSearchTableRelations; }
            set { _bellatorSearchTableRelations = value; }
        }
        #endregion

        #region Overrided_Methods

        public override void CopyRecord(IDataRecord drec)
        {
            // Columns holding DBNull are skipped, leaving the constructor's GUID or an earlier
            // name in place; each copied value also marks its field dirty.
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["TableName"] != System.DBNull.Value) TableName = (string)drec["TableName"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            String key;

            foreach (IDataParameter p in IParams)
            {
                // With '@' removed, only "ID" and "TableName" are filled; any other parameter
                // keeps its value, and a null TableName goes out as DBNull.
                key = p.ParameterName.Replace("@", "");
                switch (key)
                {
                    case "ID":
                        p.Value = ID;
                        break;
                    case "TableName":
                        p.Value = TableName;
                        break;                    
                }
                if (p.Value == null) p.Value = System.DBNull.Value;
            }
        }
        #endregion
    }
}
