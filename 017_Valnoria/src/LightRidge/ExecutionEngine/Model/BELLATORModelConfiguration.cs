/*
 * Holds one configuration row, tagged for the BELLATORModelConfigurations table, with an ID, a
 * parameter name and a parameter value, all strings. CopyRecord loads the three columns from a
 * data record and SetData writes them into command parameters. The constructor assigns nothing, so
 * ID stays null until it is set or loaded.
 */
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using System;
using System.Data;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
    /// <summary>
    /// One named setting. BELLATORModelConfigurations indexes these by ParamName.
    /// </summary>
    [SymDataTable("BELLATORModelConfigurations")]
    public class BELLATORModelConfiguration : BaseObject
    {
        private string _id = null;
        private string _paramName = null;
        private string _paramValue = null;

        public BELLATORModelConfiguration()
        {
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None, .2)]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }


        [SymDataField("ParamName", "ParamName", "ParamName", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None, .2)]
        public string ParamName
        {
            get { return _paramName; }
            set { _paramName = value; }
        }


        [SymDataField("ParamValue", "ParamValue", "ParamValue", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None, .2)]
        public string ParamValue
        {
            get { return _paramValue; }
            set { _paramValue = value; }
        }

        /// <summary>
        /// Skips DBNull columns and leaves those properties unchanged. Each non-null column must
        /// hold a string for the cast to succeed.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (!(drec["ID"] == DBNull.Value)) ID = (System.String)drec["ID"];
            if (!(drec["ParamName"] == DBNull.Value)) ParamName = (System.String)drec["ParamName"];
            if (!(drec["ParamValue"] == DBNull.Value)) ParamValue = (System.String)drec["ParamValue"];
        }

            public override void SetData(IDataParameterCollection IParams)
            {
                foreach (IDataParameter iParam in IParams)
                {
                    switch (iParam.ParameterName.Replace("@", ""))
                    {
                        case "ID":	
                            iParam.Value = ID;
                            break;
                        case "ParamName":	
                            iParam.Value = ParamName;
                            break;
                        case "ParamValue":	
                            iParam.Value = ParamValue;
                            break;
                    }
                    // Gives DBNull.Value to every parameter still holding null, matched or not, so
                    // the database receives NULL.
                    if (iParam.Value == null) iParam.Value = DBNull.Value;
                }
            }
            
    }
}
