/*
 * Maps one row of the ConstantSource table, an ID and a Source string, onto a BaseObject. The
 * constructor gives each new instance a fresh GUID as its ID. CopyRecord fills the properties from
 * a data record, and SetData writes them back into command parameters matched by name, so both
 * depend on the column names in the attributes.
 */
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("ConstantSource")]
    public class BELLATORConstantsource : BaseObject
    {

        string _constantSource;
        string _constantId;

        public BELLATORConstantsource()
            : base()
        {
            this.ID = System.Guid.NewGuid().ToString();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly, 0.2f)]
        public string ID
        {
            get { return _constantId; }
            set
            {
                this._constantId = value;
                SetDirtyFlag("ID");
            }
        }

        [SymDataField("Source", "Source", "SID_CONSTANTSOURCE", true, 1, DisplayTypes.None, DisplayEditTypes.Text, 0.2f)]
        public string Source
        {
            get { return _constantSource; }
            set
            {
                // The old value goes to MarkForUpdation only when one already exists, so the first
                // assignment, such as a load through CopyRecord, records no previous Source.
                if ((_constantSource != null) && (_constantSource != ""))
                    MarkForUpdation("Source", "Source", System.DateTime.Now.Ticks, _constantSource);


                this._constantSource = value;
                SetDirtyFlag("Source");
            }
        }
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                this.ID = (string)drec["ID"];
            if (drec["Source"] != System.DBNull.Value)
                this.Source = (string)drec["Source"];
        }
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (System.Data.IDataParameter IParam in IParams)
            {
                // The match ignores the '@' prefix, so '@Source' and 'Source' hit the same case; a
                // name with no case keeps the value it had.
                string pname = IParam.ParameterName.Replace("@", "");
                switch (pname)
                {
                    case "ID":
                        IParam.Value = ID;
                        break;
                    case "Source":
                        IParam.Value = Source;
                        break;
                }
                // A null property, or an unmatched parameter still holding null, is sent as
                // DBNull.
                if (IParam.Value == null)
                    IParam.Value = System.DBNull.Value;
            }
        }
    }
}
