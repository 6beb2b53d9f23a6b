/*
 * Represents one relation row that links a search table, by SearchTableID, to an ancestor table
 * ID, keyed by its own GUID. Setters mark each changed field dirty. CopyRecord fills the fields
 * from a data record wherever columns are not DBNull, and SetData writes them into command
 * parameters matched by name without '@'.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchTableRelations")]
    public class BELLATORSearchTableRelation : BaseObject
    {
        string _id;
        private string _searchTableID;
        private string _ancestorTableID;

        public BELLATORSearchTableRelation ()
        {
            // Set through the property, so ID is dirty from construction; loading a stored row
            // replaces it.
            ID = Guid.NewGuid().ToString();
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

        /// <summary>
        /// SearchTableID is edited as a dropdown listing BELLATORSearchTables by TableName and storing
        /// the chosen table's ID.
        /// </summary>
        [SymForeignKeyField("SearchTableID", typeof(BELLATORSearchTables), "TableName", "ID")]
        [SymDataField("SearchTableID", "SearchTableID", "SearchTableID", DisplayTypes.Dropdown, DisplayEditTypes.Edited)]
        public string SearchTableID
        {
            get { return _searchTableID; }
            set
            {
                // Any string is accepted; nothing here checks that it matches an existing search
                // table's ID.
                _searchTableID = value;
                SetDirtyFlag("SearchTableID");
            }
        }

        /// <summary>
        /// AncestorTableID is free text, not a dropdown bound to BELLATORSearchTables.
        /// </summary>
        [SymDataField("AncestorTableID", "AncestorTableID", "AncestorTableID", DisplayTypes.Strings, DisplayEditTypes.Edited, 1)]
        public string AncestorTableID
        {
            get { return _ancestorTableID; }
            set
            {
                _ancestorTableID = value;
                SetDirtyFlag("AncestorTableID");
            }
        }
        #endregion

        #region Overrided_Methods

        public override void CopyRecord (IDataRecord drec)
        {
            // A DBNull column leaves the field unchanged, so a relation loaded without
            // AncestorTableID keeps null; a non-string column value makes the cast throw
            // InvalidCastException.
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["SearchTableID"] != System.DBNull.Value) SearchTableID = (string)drec["SearchTableID"];
            if (drec["AncestorTableID"] != System.DBNull.Value) AncestorTableID = (string)drec["AncestorTableID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            String key;

            foreach (IDataParameter p in IParams)
            {
                // "@SearchTableID" becomes "SearchTableID"; parameters with other names are left
                // as they were.
                key = p.ParameterName.Replace("@", "");
                switch (key)
                {
                    case "ID":
                        p.Value = ID;
                        break;

                    case "SearchTableID":
                        p.Value = SearchTableID;
                        break;

                    case "AncestorTableID":
                        p.Value = AncestorTableID;
                        break;                    
                }
                // Nulls, such as an unset AncestorTableID, are sent as DBNull.
                if (p.Value == null) p.Value = System.DBNull.Value;
            }
        }
        #endregion
    }
}
