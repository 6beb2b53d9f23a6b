/*
 * Maps a SearchCriteriaModes row that links a search criteria ID to a mode ID, with a Source
 * string and a GUID key. CopyRecord fills the properties from columns that are not DBNull, and
 * SetData copies them into parameters with the same names. Each setter calls SetDirtyFlag. The
 * Source setter first hands any earlier non-empty value to MarkForUpdation with the current tick
 * count.
 */
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchCriteriaModes")]
    public class BELLATORSearchCriteriaMode : BaseObject
    {
        private string _id;
        private string _searchCriteriaID;
        private string _modeID;
        private string _source;

        public BELLATORSearchCriteriaMode()
        {
            // The GUID key goes through the setter, so a new mode has its ID flagged dirty before
            // anything is loaded.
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
        [SymDataField("ModeID", "ModeID", "ModeID", false, 1, DisplayTypes.ComboControl, DisplayEditTypes.AllowNulls)]
        [SymForeignKeyField("ModeID", typeof(BELLATORModes), "ModeName", "ModeId")]
        public string ModeID
        {
            get { return _modeID; }
            set { _modeID = value; SetDirtyFlag("ModeID"); }
        }
        [SymDataField("Source", "Source", "SID_SOURCE", true, 2, DisplayTypes.HiddenControl, DisplayEditTypes.AllowNulls)]
        public string Source
        {
            get { return _source; }
            set
            {
                // The check is on the old value, so replacing null or "" records nothing. Changing
                // "X" to "Y" calls MarkForUpdation with "X" and DateTime.Now.Ticks before "Y" is
                // stored.
                if (_source != null && _source != "")
                {
                    MarkForUpdation("Source", "Source", DateTime.Now.Ticks, _source);
                }

                _source = value; SetDirtyFlag("Source");
            }
        }
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
            if (drec["SearchCriteriaID"] != System.DBNull.Value) SearchCriteriaID = (string)drec["SearchCriteriaID"];
            if (drec["ModeID"] != System.DBNull.Value) ModeID = (string)drec["ModeID"];
            // Source is assigned through its setter. Loading a row into an object whose Source is
            // already non-empty therefore also calls MarkForUpdation with the old value.
            if (drec["Source"] != System.DBNull.Value) Source = (string)drec["Source"];

        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string param_name;
                // Replace removes every "@", so "@ModeID" becomes "ModeID". Matching is
                // case-sensitive, and an unknown name leaves the parameter's value untouched.
                param_name = param.ParameterName.Replace("@", "");
                switch (param_name)
                {
                    case "ID": param.Value = ID; break;
                    case "SearchCriteriaID": param.Value = SearchCriteriaID; break;
                    case "ModeID": param.Value = ModeID; break;
                    case "Source": param.Value = Source; break;
                }
                // Runs for each parameter after the switch and turns a null value into
                // DBNull.Value.
                if (param.Value == null) param.Value = System.DBNull.Value;
            }
        }

    }
}
