/*
 * Maps a row of ConnectorTypes, an ID and a type name kept in the column ConnectorType, and is the
 * item type gathered by BELLATORConnectorTypes. Values come in through CopyRecord and go out
 * through SetData, and the setters only raise dirty flags without recording history.
 */
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
     [SymDataTable("ConnectorTypes")]
    public class BELLATORConnectorType : BaseObject
    {
        #region Public Variable

        public string _name;
        public string _id = "";

        #endregion Public Variable

        #region Constructor

        public BELLATORConnectorType()
        {
            // The GUID key is set through ID, so a new type is dirty on its ID from construction.
            ID = Guid.NewGuid().ToString();
        }

        #endregion Constructor

        #region Public Properties

        [SymKeyField("ID")]
        [SymDataField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; this.SetDirtyFlag("ID"); }
        }

        [SymDataField("ConnectorType")]
        public string Name
        {
            get { return _name; }
            // The dirty flag uses the column name ConnectorType rather than the property name
            // Name, matching the data-field attribute.
            set { _name = value; this.SetDirtyFlag("ConnectorType"); }
        }


        #endregion Public Properties

        #region base Object Methods

        public override void CopyRecord(IDataRecord drec)
        {
            if (!(drec["ID"] == DBNull.Value)) this.ID = (string)drec["ID"];
            if (!(drec["ConnectorType"] == DBNull.Value)) this.Name = (string)drec["ConnectorType"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string str_paramname;
                str_paramname = param.ParameterName.Replace("@", "");

                switch (str_paramname)
                {
                    case "ID":
                        param.Value = this.ID;
                        break;
                    case "ConnectorType":
                        // The Name property is written to the ConnectorType parameter, mirroring
                        // the read in CopyRecord.
                        param.Value = this.Name;
                        break;
                }
                //Check for the Default values
                if (param.Value == null) param.Value = DBNull.Value;
            }

        }
        #endregion base Object Methods
    }
}
