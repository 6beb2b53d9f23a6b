/*
 * Maps a SearchCriteriaMasterItems row that ties a search criteria ID to a component ID under a
 * GUID key. SearchCriteriaID carries no foreign key attribute here, and all three fields are
 * marked hidden. CopyRecord reads the string columns that are not DBNull, and SetData writes the
 * properties to parameters matched by name after "@" is stripped. Every setter calls SetDirtyFlag.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchCriteriaMasterItems")]
    public class BELLATORSearchCriteriaMasterItem : BaseObject
    {
        private string _ID;
        /// <summary>
        /// ID
        /// </summary>
        [SymDataField("ID", "ID", "SID_ID", false, 0, DisplayTypes.HiddenControl, DisplayEditTypes.Hidden)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _ID; }
            set { _ID = value; SetDirtyFlag("ID"); }
        }

        private string _SearchCriteriaID;
        /// <summary>
        /// SearchCriteriaID
        /// </summary>
        [SymDataField("SearchCriteriaID", "SearchCriteriaID", "SID_SearchCriteriaID", false, 1, DisplayTypes.HiddenControl, DisplayEditTypes.Hidden)]
        public string SearchCriteriaID
        {
            get { return _SearchCriteriaID; }
            set { _SearchCriteriaID = value; SetDirtyFlag("SearchCriteriaID"); }
        }
        private string _ComponentID;
        /// <summary>
        /// ComponentID
        /// </summary>
        [SymDataField("ComponentID", "ComponentID", "SID_ComponentName", false, 2, DisplayTypes.HiddenControl, DisplayEditTypes.Hidden)]
        public string ComponentID
        {
            get { return _ComponentID; }
            set { _ComponentID = value; SetDirtyFlag("ComponentID"); }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // Each column is copied only when it is not DBNull. A null column leaves the property
            // as it was, for example the constructor's GUID for ID.
            if (drec["ID"] != System.DBNull.Value)
            {
                ID =(string)drec["ID"];
            }
            if (drec["SearchCriteriaID"] != System.DBNull.Value)
            {
                SearchCriteriaID = (string)drec["SearchCriteriaID"];
            }
            if (drec["ComponentID"] != System.DBNull.Value)
            {
            ComponentID= (string)drec["ComponentID"];
            }
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string param_name;
                // Every "@" is removed before the case-sensitive match, so "@ComponentID" maps to
                // ComponentID.
                param_name = param.ParameterName.Replace("@", "");
                switch (param_name)
                {
                    case "ID": param.Value = ID; break;
                    case "SearchCriteriaID": param.Value = SearchCriteriaID; break;
                    case "ComponentID": param.Value = ComponentID; break;
                }
                // Any parameter still null after the switch, matched or not, is set to
                // DBNull.Value.
                if (param.Value == null) param.Value = System.DBNull.Value;
            }
        }

        public BELLATORSearchCriteriaMasterItem()
        {
            // Although it sits last in the class, the constructor runs before any load. It assigns
            // a fresh GUID through the ID setter, so the ID field is flagged dirty from creation.
            ID = Guid.NewGuid().ToString();
        }
    }
}
