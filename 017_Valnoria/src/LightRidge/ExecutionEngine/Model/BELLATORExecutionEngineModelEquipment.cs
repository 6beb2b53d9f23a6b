/*
 * Holds one equipment-to-model record, tagged for the ModelEquipments table, as eight string
 * fields plus a collection of its section records. CopyRecord fills the fields from a data record
 * and SetData writes them into command parameters, so a load followed by a save carries the same
 * eight columns. Neither method touches the section collection: it starts empty and is reached
 * only through ModelEquipmentSectionObj.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
    ///<summary>
    /// Summary description for BELLATORExecutionEngineModelEquipment
    ///</summary>
    [SymDataTable("ModelEquipments")]
    public class BELLATORExecutionEngineModelEquipment : BaseObject
    {
        /// <summary>
        /// Every field starts null. The constructor replaces only _id and _modelEquipmentSections,
        /// so the rest stay null until they are set or copied from a record.
        /// </summary>
        private string _id = null;
        private string _masterComponentID = null;
        private string _cornerStoneName = null;
        private string _workBookName = null;
        private string _rangeStart = null;
        private string _rangeEnd = null;
        private string _modelID = null;
        private string _sheetName = null;
        /// <summary>
        /// Child sections of this equipment. The constructor always creates an empty collection, so
        /// the getter returns null only if a caller sets it to null.
        /// </summary>
        private BELLATORExecutionEngineModelEquipmentSections _modelEquipmentSections = null;

        public BELLATORExecutionEngineModelEquipment()
        {
            // A new object gets a fresh GUID string as its key, so it can be saved without a
            // caller choosing an ID. CopyRecord replaces it unless the record's ID is DBNull.
            _id = System.Guid.NewGuid().ToString();
            _modelEquipmentSections = new BELLATORExecutionEngineModelEquipmentSections();
        }

        [SymDataField("ID", "ID", "ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [SymDataField("MasterCompID", "MasterCompID", "MasterCompID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string MasterCompID
        {
            get { return _masterComponentID; }
            set { _masterComponentID = value; }
        }

        [SymDataField("CornerStoneName", "CornerStoneName", "CornerStoneName", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string CornerStoneName
        {
            get { return _cornerStoneName; }
            set { _cornerStoneName = value; }
        }

        [SymDataField("WorkBookName", "WorkBookName", "WorkBookName", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string WorkBookName
        {
            get { return _workBookName; }
            set { _workBookName = value; }
        }

        [SymDataField("RangeStart", "RangeStart", "RangeStart", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string RangeStart
        {
            get { return _rangeStart; }
            set { _rangeStart = value; }
        }

        [SymDataField("RangeEnd", "RangeEnd", "RangeEnd", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string RangeEnd
        {
            get { return _rangeEnd; }
            set { _rangeEnd = value; }
        }

        [SymDataField("ModelID", "ModelID", "ModelID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string ModelID
        {
            get { return _modelID; }
            set { _modelID = value; }
        }

        [SymDataField("SheetName", "SheetName", "SheetName", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string SheetName
        {
            get { return _sheetName; }
            set { _sheetName = value; }
        }

        /// <summary>
        /// The child-data attribute pairs this object's ID with the ModelEquipmentID column of the
        /// section rows, the same field BELLATORExecutionEngineModelEquipmentSection carries.
        /// </summary>
        [SymChildData("ID", typeof(BELLATORExecutionEngineModelEquipmentSections), "ModelEquipmentID", "ModelEquipmentID", typeof(BELLATORExecutionEngineModelEquipmentSection))]
        public BELLATORExecutionEngineModelEquipmentSections ModelEquipmentSectionObj
        {
            get { return _modelEquipmentSections; }
            set { _modelEquipmentSections = value; }
        }

        /// <summary>
        /// Reads each column by name and skips any DBNull column, so that property keeps its
        /// current value; for example, the constructor's GUID survives a record whose ID is NULL.
        /// The explicit string casts require each column to hold a string, and any other type
        /// throws InvalidCastException.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if(!(drec["ID"] == DBNull.Value)) ID = (System.String)drec["ID"];
            if(!(drec["MasterCompID"] == DBNull.Value)) MasterCompID = (System.String)drec["MasterCompID"];
            if(!(drec["CornerStoneName"] == DBNull.Value)) CornerStoneName = (System.String)drec["CornerStoneName"];
            if(!(drec["WorkBookName"] == DBNull.Value)) WorkBookName = (System.String)drec["WorkBookName"];
            if(!(drec["RangeStart"] == DBNull.Value)) RangeStart = (System.String)drec["RangeStart"];
            if(!(drec["RangeEnd"] == DBNull.Value)) RangeEnd = (System.String)drec["RangeEnd"];
            if(!(drec["ModelID"] == DBNull.Value)) ModelID = (System.String)drec["ModelID"];
            if(!(drec["SheetName"] == DBNull.Value)) SheetName = (System.String)drec["SheetName"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach(IDataParameter iParam in IParams)
            {
                switch(iParam.ParameterName.Replace("@",""))
                {
                    case "ID":	
                        iParam.Value = ID;
                        break;

                    case "MasterCompID":	
                        iParam.Value = MasterCompID;
                        break;

                    case "CornerStoneName":	
                        iParam.Value = CornerStoneName;
                        break;

                    case "WorkBookName":	
                        iParam.Value = WorkBookName;
                        break;

                    case "RangeStart":	
                        iParam.Value = RangeStart;
                        break;

                    case "RangeEnd":	
                        iParam.Value = RangeEnd;
                        break;

                    case "ModelID":	
                        iParam.Value = ModelID;
                        break;

                    case "SheetName":	
                        iParam.Value = SheetName;
                        break;

                }
                // Runs for every parameter, matched or not, and turns a null value into
                // DBNull.Value so the database receives NULL. For example, a SheetName that was
                // never set is sent as NULL.
                if(iParam.Value == null) iParam.Value = DBNull.Value;
            }
        }
    }
}
