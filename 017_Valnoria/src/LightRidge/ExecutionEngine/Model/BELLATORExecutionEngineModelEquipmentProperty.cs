/*
 * Holds one row of the ModelEquipmentProperties table that links a model, an equipment and a
 * property ID, with an Index value kept as a string. The constructor gives each new object its own
 * GUID key. CopyRecord loads the five columns from a data record, skipping DBNull ones, and
 * SetData copies them into command parameters, sending nulls as DBNull.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
    ///<summary>
    /// Summary description for BELLATORExecutionEngineModelEquipmentProperty
    ///</summary>
    [SymDataTable("ModelEquipmentProperties")]
    public class BELLATORExecutionEngineModelEquipmentProperty : BaseObject
    {
        /// <summary>
        /// All five fields start null, and the constructor replaces only the ID.
        /// </summary>
        private string _id = null;
        private string _modelID = null;
        private string _equipmentID = null;
        private string _propID = null;
        private string _index = null;
        public BELLATORExecutionEngineModelEquipmentProperty()
        {
            // Assigns through the property rather than the field, giving a fresh GUID string.
            // CopyRecord later overwrites it unless the record's ID is DBNull.
            ID = System.Guid.NewGuid().ToString();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [SymDataField("ModelID", "ModelID", "ModelID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string ModelID
        {
            get { return _modelID; }
            set { _modelID = value; }
        }

        [SymDataField("EquipmentID", "EquipmentID", "EquipmentID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string EquipmentID
        {
            get { return _equipmentID; }
            set { _equipmentID = value; }
        }

        [SymDataField("PropID", "PropID", "PropID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string PropID
        {
            get { return _propID; }
            set { _propID = value; }
        }

        /// <summary>
        /// Index is stored and transferred as a string. Because CopyRecord casts the column to
        /// String, a column of any other type throws InvalidCastException.
        /// </summary>
        [SymDataField("Index", "Index", "Index", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// A DBNull column leaves the matching property untouched rather than clearing it to null.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if(!(drec["ID"] == DBNull.Value)) ID = (System.String)drec["ID"];
            if(!(drec["ModelID"] == DBNull.Value)) ModelID = (System.String)drec["ModelID"];
            if(!(drec["EquipmentID"] == DBNull.Value)) EquipmentID = (System.String)drec["EquipmentID"];
            if(!(drec["PropID"] == DBNull.Value)) PropID = (System.String)drec["PropID"];
            if(!(drec["Index"] == DBNull.Value)) Index = (System.String)drec["Index"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach(IDataParameter iParam in IParams)
            {
                // Replace drops every '@' in the name, so prefixed and plain parameter names reach
                // the same case.
                switch(iParam.ParameterName.Replace("@",""))
                {
                    case "ID":	
                        iParam.Value = ID;
                        break;

                    case "ModelID":	
                        iParam.Value = ModelID;
                        break;

                    case "EquipmentID":	
                        iParam.Value = EquipmentID;
                        break;

                    case "PropID":	
                        iParam.Value = PropID;
                        break;

                    case "Index":	
                        iParam.Value = Index;
                        break;

                }
                // Also applies to parameters that matched no case, turning any null into
                // DBNull.Value.
                if(iParam.Value == null) iParam.Value = DBNull.Value;
            }
        }
    }
}
