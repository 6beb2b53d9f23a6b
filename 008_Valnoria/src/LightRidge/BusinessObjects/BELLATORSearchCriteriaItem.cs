/*
 * Maps one row of the SearchCriteriaItems table to a BaseObject. CopyRecord reads the row's string
 * columns in through the property setters, and SetData writes the properties out to command
 * parameters that share their names. Every setter passes its field name to SetDirtyFlag. The
 * Source setter first hands any earlier non-empty value to MarkForUpdation.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// This class defined for managing the search criteria object
    /// </summary>
    [SymDataTable("SearchCriteriaItems")]
    public class BELLATORSearchCriteriaItem : BaseObject
    {
        //This is for assigning the values
        private string _id;
        private string _searchCriteriaID;
        private string _itemID;
        private string _source;

        public BELLATORSearchCriteriaItem()
        {
            // The key is assigned through the setter, so SetDirtyFlag("ID") runs as soon as the
            // object is built. CopyRecord replaces this GUID only when the row's ID is not DBNull.
            ID = Guid.NewGuid().ToString();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.HiddenControl, DisplayEditTypes.Hidden)]
        public string ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID"); }
        }

        [SymForeignKeyField("SearchCriteriaID", typeof(BELLATORSearchCriterias), "Name", "ID")]
        [SymDataField("SearchCriteriaID", "SearchCriteriaID", "SearchCriteriaID", false, 0, DisplayTypes.ComboControl, DisplayEditTypes.AllowNulls)]
        public string SearchCriteriaID
        {
            get { return _searchCriteriaID; }
            set { _searchCriteriaID = value; SetDirtyFlag("SearchCriteriaID"); }
        }

        [SymDataField("ItemID", "ItemID", "ItemID", false, 1, DisplayTypes.HiddenControl, DisplayEditTypes.AllowNulls)]
        public string ItemID
        {
            get { return _itemID; }
            set { _itemID = value; SetDirtyFlag("ItemID"); }
        }

        [SymDataField("Source", "Source", "SID_SOURCE", true, 2, DisplayTypes.HiddenControl, DisplayEditTypes.AllowNulls)]
        public string Source
        {
            get { return _source; }
            set
            {
                // Only an old value that is neither null nor "" is passed on, together with the
                // current tick count. For example, setting "X" and then "Y" calls MarkForUpdation
                // once, with "X"; the first assignment does not call it.
                if (_source != null && _source != "")
                {
                    MarkForUpdation("Source", "Source", DateTime.Now.Ticks, _source);
                }

                _source = value; SetDirtyFlag("Source");
            }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // A DBNull column is skipped, so the property keeps its earlier value, and every
            // non-null column must hold a string or the cast throws. Loading runs through the
            // setters, so it raises dirty flags too, and it can reach MarkForUpdation when Source
            // is already set.
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["SearchCriteriaID"] != System.DBNull.Value) SearchCriteriaID = (string)drec["SearchCriteriaID"];
            if (drec["ItemID"] != System.DBNull.Value) ItemID = (string)drec["ItemID"];
            if (drec["Source"] != System.DBNull.Value) Source = (string)drec["Source"];

        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string param_name;
                // Every "@" is removed, so "@ItemID" matches the case "ItemID". Matching is
                // case-sensitive, and a parameter with an unknown name keeps its current value.
                param_name = param.ParameterName.Replace("@", "");
                switch (param_name)
                {
                    case "ID": param.Value = ID; break;
                    case "SearchCriteriaID": param.Value = SearchCriteriaID; break;
                    case "ItemID": param.Value = ItemID; break;
                    case "Source": param.Value = Source; break;
                }
                // Runs for every parameter after the switch, whether it matched or not, so any
                // null value becomes DBNull.Value.
                if (param.Value == null) param.Value = System.DBNull.Value;
            }
        }
    }
}
