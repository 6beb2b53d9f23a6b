/*
 * Maps one row of the BELLATORDefaultRSInfo table to an object and back: CopyRecord fills the
 * properties from a data record, and SetData copies them into command parameters matched by name.
 * Both setters call SetDirtyFlag so the base class can tell which fields changed. The report
 * server name setter also records its previous value through MarkForUpdation before overwriting
 * it.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Record for the BELLATORDefaultRSInfo table, holding the report server name keyed by a string ID.
    /// </summary>
    [SymDataTable("BELLATORDefaultRSInfo")]
    public class BELLATORDefaultRSInfo : BaseObject
    {
        string _reportServerName;
        string _id;

        #region ' Con(De)structors '
        public BELLATORDefaultRSInfo()
        {
            // Every new instance gets a fresh GUID string as its key; CopyRecord overwrites it
            // when a stored row has an ID.
            ID = Guid.NewGuid().ToString();
        }
        #endregion

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString, 0.2)]
        public string ID
        {
            get { return _id; }
            set { _id = value;  SetDirtyFlag("ID"); }
        }


        [SymDataField("ReportServerName", "ReportServerName", "ReportServerName", false, (Int16)0,Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit, 0.2)]
        public string ReportServerName
        {
            get { return _reportServerName; }
            set
            {
                // The old value is recorded, with the current tick count, only when one was
                // already set, so the first assignment over null or an empty string logs nothing.
                if (_reportServerName != "" && _reportServerName != null)
                { MarkForUpdation("ReportServerName", "ReportServerName", DateTime.Now.Ticks, _reportServerName); }

                _reportServerName = value; SetDirtyFlag("ReportServerName");
            }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ReportServerName"] != DBNull.Value) ReportServerName = (string)drec["ReportServerName"];
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
        }

        #region ' IBaseObject Members '

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Every '@' is stripped before matching, so '@ID' and 'ID' both reach the same
                // case.
                string paramname = param.ParameterName.Replace("@", "");
                switch (paramname)
                {
                    case "ReportServerName":
                        param.Value = ReportServerName; break;

                    case "ID":
                        param.Value = ID; break;
                 
                }
                // Any parameter still holding null afterwards, whether set here or matched by no
                // case, is sent as DBNull.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
        #endregion
    }
}
