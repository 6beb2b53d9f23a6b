/*
 * Holds one section of a model equipment record, tagged for the ModelEquipmentSections table. It
 * describes a named range by type, width, height, mode and orientation, and points back to its
 * owner through ModelEquipmentID. Eight string columns move through CopyRecord and SetData.
 * EquipmentModelData and IsOverridenValueOnly carry no data-field attribute and neither method
 * reads or writes them, so they exist only in memory. Unlike the owning equipment, a new section
 * gets no ID in its constructor.
 */
using System;
using System.Data;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
    ///<summary>
    /// Summary description for BELLATORExecutionEngineModelEquipmentSection
    ///</summary>
    [SymDataTable("ModelEquipmentSections")]
    public class BELLATORExecutionEngineModelEquipmentSection : BaseObject
    {
        /// <summary>
        /// Starts null and stays null until a caller sets ID or CopyRecord reads a non-DBNull ID.
        /// </summary>
        private string _id = null;
        private string _sectionType = null;
        private string _rangeName = null;
        /// <summary>
        /// Width and height are kept as strings; nothing here parses or checks them as numbers.
        /// </summary>
        private string _rangeWidth = null;
        private string _rangeHeight = null;
        /// <summary>
        /// Holds the owning equipment's ID; the child-data attribute on
        /// BELLATORExecutionEngineModelEquipment joins on this column.
        /// </summary>
        private string _modelEquipmentID = null;
        private string _modeID = null;
        /// <summary>
        /// Exposed both as a public field and through a property. Every new section starts with its
        /// own empty BELLATOREquipmentModelData, and neither CopyRecord nor SetData touches it.
        /// </summary>
        public BELLATOREquipmentModelData _equipmentModelData = new BELLATOREquipmentModelData();
        /// <summary>
        /// In-memory flag only. It has no data-field attribute and CopyRecord does not set it, so
        /// it is false after a load unless a caller sets it.
        /// </summary>
        private bool _isOverridenValueOnly = false;
        private string _orientation = null;

        /// <summary>
        /// Leaves ID null, so unless a caller assigns one first, SetData sends the ID parameter as
        /// DBNull.
        /// </summary>
        public BELLATORExecutionEngineModelEquipmentSection()
        {
        }

        [SymDataField("ID", "ID", "ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [SymDataField("SectionType", "SectionType", "SectionType", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string SectionType
        {
            get { return _sectionType; }
            set { _sectionType = value; }
        }

        [SymDataField("RangeName", "RangeName", "RangeName", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string RangeName
        {
            get { return _rangeName; }
            set { _rangeName = value; }
        }

        [SymDataField("RangeWidth", "RangeWidth", "RangeWidth", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string RangeWidth
        {
            get { return _rangeWidth; }
            set { _rangeWidth = value; }
        }

        [SymDataField("RangeHeight", "RangeHeight", "RangeHeight", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string RangeHeight
        {
            get { return _rangeHeight; }
            set { _rangeHeight = value; }
        }

        [SymDataField("ModelEquipmentID", "ModelEquipmentID", "ModelEquipmentID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string ModelEquipmentID
        {
            get { return _modelEquipmentID; }
            set { _modelEquipmentID = value; }
        }

        [SymDataField("ModeID", "ModeID", "ModeID", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string ModeID
        {
            get { return _modeID; }
            set { _modeID = value; }
        }

        public BELLATOREquipmentModelData EquipmentModelData
        {
            get { return _equipmentModelData; }
            set { _equipmentModelData = value; }
        }

        [SymDataField("Orientation", "Orientation", "Orientation", false, 0, Valnoria.Globals.Enums.DisplayTypes.None, Valnoria.Globals.Enums.DisplayEditTypes.None)]
        public string Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        public bool IsOverridenValueOnly
        {
            get { return _isOverridenValueOnly; }
            set { _isOverridenValueOnly = value; }
        }

        /// <summary>
        /// Each non-DBNull column overwrites its property, and DBNull columns leave the current
        /// value in place. The casts require every column to hold a string.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if(!(drec["ID"] == DBNull.Value)) ID = (System.String)drec["ID"];
            if(!(drec["SectionType"] == DBNull.Value)) SectionType = (System.String)drec["SectionType"];
            if(!(drec["RangeName"] == DBNull.Value)) RangeName = (System.String)drec["RangeName"];
            if(!(drec["RangeWidth"] == DBNull.Value)) RangeWidth = (System.String)drec["RangeWidth"];
            if(!(drec["RangeHeight"] == DBNull.Value)) RangeHeight = (System.String)drec["RangeHeight"];
            if(!(drec["ModelEquipmentID"] == DBNull.Value)) ModelEquipmentID = (System.String)drec["ModelEquipmentID"];
            if(!(drec["ModeID"] == DBNull.Value)) ModeID = (System.String)drec["ModeID"];
            if(!(drec["Orientation"] == DBNull.Value)) Orientation = (System.String)drec["Orientation"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach(IDataParameter iParam in IParams)
            {
                // Matches names after stripping '@', so "@Orientation" fills Orientation.
                switch(iParam.ParameterName.Replace("@",""))
                {
                    case "ID":	
                        iParam.Value = ID;
                        break;

                    case "SectionType":	
                        iParam.Value = SectionType;
                        break;

                    case "RangeName":	
                        iParam.Value = RangeName;
                        break;

                    case "RangeWidth":	
                        iParam.Value = RangeWidth;
                        break;

                    case "RangeHeight":	
                        iParam.Value = RangeHeight;
                        break;

                    case "ModelEquipmentID":	
                        iParam.Value = ModelEquipmentID;
                        break;

                    case "ModeID":	
                        iParam.Value = ModeID;
                        break;

                    case "Orientation":	
                        iParam.Value = Orientation;
                        break;

                }
                // Turns a null value into DBNull.Value for every parameter, including ones no case
                // matched.
                if(iParam.Value == null) iParam.Value = DBNull.Value;
            }
        }
    }
}
