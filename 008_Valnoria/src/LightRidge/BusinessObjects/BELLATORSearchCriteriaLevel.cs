/*
 * Maps a SearchCriteriaLevels row that links a search criteria ID to a level ID under its own GUID
 * key. CopyRecord loads the three string columns, skipping any that are DBNull. SetData copies the
 * properties into parameters whose names, once "@" is removed, equal the property names. Each
 * setter reports its field name to SetDirtyFlag.
 */
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;


namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchCriteriaLevels")]
    public class BELLATORSearchCriteriaLevel : BaseObject
    {
        private string _id;
        private string _searchCriteriaID;
        private string _levelID;

        public BELLATORSearchCriteriaLevel()
        {
            // A fresh GUID string is the key until CopyRecord replaces it with a non-null ID from
            // the database row.
            ID = Guid.NewGuid().ToString();
        }

        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.HiddenControl, DisplayEditTypes.Hidden)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID"); }
        }

        [SymDataField("SearchCriteriaID", "SearchCriteriaID", "SearchCriteriaID", false, 0, DisplayTypes.ComboControl, DisplayEditTypes.AllowNulls)]
        [SymForeignKeyField("SearchCriteriaID", typeof(BELLATORSearchCriterias), "Name", "ID")]
        public string SearchCriteriaID
        {
            get { return _searchCriteriaID; }
            set { _searchCriteriaID = value; SetDirtyFlag("SearchCriteriaID"); }
        }
        /// <summary>
        /// LevelID is a foreign key into BELLATORLevels, and the "Name" column is shown in the combo.
        /// </summary>
        [SymForeignKeyField("LevelID", typeof(BELLATORLevels), "Name", "LevelID")]
        [SymDataField("LevelID", "LevelID", "LevelID", false, 1, DisplayTypes.ComboControl, DisplayEditTypes.AllowNulls)]
        public string LevelID
        {
            get { return _levelID; }
            set { _levelID = value; SetDirtyFlag("LevelID"); }
        }
        public override void CopyRecord(IDataRecord drec)
        {
            // A DBNull column leaves its property unchanged. So a null LevelID in the row keeps
            // any earlier value instead of clearing it.
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["SearchCriteriaID"] != System.DBNull.Value) SearchCriteriaID = (string)drec["SearchCriteriaID"];
            if (drec["LevelID"] != System.DBNull.Value) LevelID = (string)drec["LevelID"];

        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string param_name;
                // Replace strips every "@", so "@LevelID" matches the case "LevelID". An unmatched
                // name skips the switch.
                param_name = param.ParameterName.Replace("@", "");
                switch (param_name)
                {
                    case "ID": param.Value = ID; break;
                    case "SearchCriteriaID": param.Value = SearchCriteriaID; break;
                    case "LevelID": param.Value = LevelID; break;
                }
                // Applied to every parameter after the switch, so an unmatched parameter whose
                // value is null also becomes DBNull.Value.
                if (param.Value == null) param.Value = System.DBNull.Value;
            }
        }

    }
}
