/*
 * Holds one record of the "Models" table and moves it between the database and memory. CopyRecord
 * reads columns by name into the properties, and SetData writes the same properties into command
 * parameters by name. Each persisted setter passes the field's column name to SetDirtyFlag. The
 * cell-range hashtables and the property-section collections appear in neither CopyRecord nor
 * SetData, so they live only in memory. ModelEquipments is declared as child data through its
 * attribute rather than loaded here.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Collections;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
        /// <summary>
        /// The class-level attribute names the table, and each SymDataField attribute below names a
        /// column that must also appear in CopyRecord and SetData.
        /// </summary>
        [SymDataTable("Models")]
    public class BELLATORExecutionEngineModel : BaseObject
    {
        /// <summary>
        /// Backing field for the key column "ID"; it is null until set or copied from a record.
        /// </summary>
        private string _id;
        private string _modelName;
        private string _modelDescription;
        private string _workBookName;
        private string _workSheetName;
        /// <summary>
        /// Eleven boolean flags, each persisted under the column name its property passes to
        /// SetDirtyFlag; they default to false when the record holds DBNull.
        /// </summary>
        private bool _rest;
        private bool _front;
        private bool _datain;
        private bool _ssEarly;
        private bool _sysStat;
        private bool _ssDetail;
        private bool _scEarly;
        private bool _scen;
        private bool _optim;
        private bool _scDetail;
        private bool _back;

        /// <summary>
        /// Stored in the "SequenceID" column and read back as a boxed int.
        /// </summary>
        private int _sequenceID;
        /// <summary>
        /// These tables are created empty so the getters return a usable table unless a caller
        /// assigns null through the setter.
        /// </summary>
        private Hashtable _inputCellRanges = new Hashtable();
        private Hashtable _outputCellRanges = new Hashtable();

        /// <summary>
        /// The section collections are created eagerly, so they exist even for a model whose record
        /// was never loaded.
        /// </summary>
        private BELLATORModelEngineGroupedPropSections _gPropSection=new BELLATORModelEngineGroupedPropSections();
        private BELLATORModelEngineDataArrayPropSections _daPropSections = new BELLATORModelEngineDataArrayPropSections();

        /// <summary>
        /// Created in the constructor rather than inline; the ModelEquipments setter can replace it
        /// later.
        /// </summary>
        private BELLATORExecutionEngineModelEquipments _modelEquipments;
        
        /// <summary>
        /// The override tables follow the same rules as the cell-range tables above: created empty,
        /// not persisted and not marked dirty when replaced.
        /// </summary>
        private Hashtable _inputOverrideCellRanges = new Hashtable();
        private Hashtable _outputOverrideCellRanges = new Hashtable();



        public BELLATORExecutionEngineModel()
        {
            _modelEquipments=new BELLATORExecutionEngineModelEquipments();
        }

        /// <summary>
        /// ID is the key field and is shown read-only, but its setter still marks it dirty like the
        /// others.
        /// </summary>
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
                // The string passed here must match the column name; CopyRecord and SetData use
                // the same literal.
                SetDirtyFlag("ID");
            }
        }

        [SymDataField("ModelName", "ModelName", "SID_MODELNAME", true, 0, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public string ModelName
        {
            get { return _modelName; }
            set
            {
                _modelName = value;
                SetDirtyFlag("ModelName");
            }
        }
        [SymDataField("ModelDescription", "ModelDescription", "SID_MODELDESC", true, 1, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public string ModelDescription
        {
            get { return _modelDescription; }
            set
            {
                _modelDescription = value;
                SetDirtyFlag("ModelDescription");
            }
        }
        [SymDataField("WorkBookName", "WorkBookName", "SID_WORKBOOK", true, 2, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public string WorkBookName
        {
            get { return _workBookName; }
            set
            {
                _workBookName = value;
                SetDirtyFlag("WorkBookName");
            }
        }
        [SymDataField("WorkSheetName", "WorkSheetName", "SID_WORKSHEETNAME", true, 3, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public string WorkSheetName
        {
            get { return _workSheetName; }
            set
            {
                _workSheetName = value;
                SetDirtyFlag("WorkSheetName");
            }
        }
        [SymDataField("Rest", "Rest", "SID_REST", true, 4, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool Rest
        {
            get { return _rest; }
            set
            {
                _rest = value;
                SetDirtyFlag("Rest");
            }
        }

        [SymDataField("Front", "Front", "SID_FRONT", true, 5, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool Front
        {
            get { return _front; }
            set
            {
                _front = value;
                SetDirtyFlag("Front");
            }
        }

        [SymDataField("Datain", "Datain", "SID_DATAIN", true, 6, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool Datain
        {
            get { return _datain; }
            set
            {
                _datain = value;
                SetDirtyFlag("Datain");
            }
        }

        [SymDataField("SSEarly", "SSEarly", "SID_SSEARLY", true, 7, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool SSEarly
        {
            get { return _ssEarly; }
            set
            {
                _ssEarly = value;
                SetDirtyFlag("SSEarly");
            }
        }

        /// <summary>
        /// Field _sysStat backs the column "SystStat"; the column literal, not the field name, must
        /// stay in step across the attribute, SetDirtyFlag, CopyRecord and SetData.
        /// </summary>
        [SymDataField("SystStat", "SystStat", "SID_SYSSTAT", true, 8, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool SystStat
        {
            get { return _sysStat; }
            set
            {
                _sysStat = value;
                SetDirtyFlag("SystStat");
            }
        }

        [SymDataField("SSDetail", "SSDetail", "SID_SSDETAIL", true, 9, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool SSDetail
        {
            get { return _ssDetail; }
            set
            {
                _ssDetail = value;
                SetDirtyFlag("SSDetail");
            }
        }

        [SymDataField("SCEarly", "SCEarly", "SID_SCEARLY", true, 10, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool SCEarly
        {
            get { return _scEarly; }
            set
            {
                _scEarly = value;
                SetDirtyFlag("SCEarly");
            }
        }

        [SymDataField("Scen", "Scen", "SID_SCEN", true, 11, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool Scen
        {
            get { return _scen; }
            set
            {
                _scen = value;
                SetDirtyFlag("Scen");
            }
        }

        [SymDataField("Optim", "Optim", "SID_OPTIM", true, 12, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool Optim
        {
            get { return _optim; }
            set
            {
                _optim = value;
                SetDirtyFlag("Optim");
            }
        }

        [SymDataField("SCDetail", "SCDetail", "SID_SCDETAIL", true, 13, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool SCDetail
        {
            get { return _scDetail; }
            set
            {
                _scDetail = value;
                SetDirtyFlag("SCDetail");
            }
        }

        [SymDataField("Back", "Back", "SID_BACK", true, 14, DisplayTypes.Bool, DisplayEditTypes.Editable)]
        public bool Back
        {
            get { return _back; }
            set
            {
                _back = value;
                SetDirtyFlag("Back");
            }
        }

        [SymDataField("SequenceID", "SequenceID", "SequenceID", false, 1, DisplayTypes.Text, DisplayEditTypes.Editable)]
        public int SequenceID
        {
            get { return _sequenceID; }
            set
            {
                _sequenceID = value;
                SetDirtyFlag("SequenceID");
            }
        }

        /// <summary>
        /// The attribute ties this model's ID to the equipments' ModelID column; the setter does
        /// not call SetDirtyFlag, so replacing the collection does not mark the model changed.
        /// </summary>
        [SymChildData("ID", typeof(BELLATORExecutionEngineModelEquipments), "ModelID", "ModelID", typeof(BELLATORExecutionEngineModelEquipment), false)]
        public BELLATORExecutionEngineModelEquipments ModelEquipments
        {
            get { return _modelEquipments; }
            set { _modelEquipments = value; }
        }

        /// <summary>
        /// The setter stores the caller's table reference as given, and nothing here copies it or
        /// checks it for null.
        /// </summary>
        public Hashtable InputCellRanges
        {
            get { return _inputCellRanges; }
            set
            {
                _inputCellRanges = value;
            }
        }

        public Hashtable OutputCellRanges
        {
            get { return _outputCellRanges; }
            set
            {
                _outputCellRanges = value;
            }
        }
        public BELLATORModelEngineGroupedPropSections GroupedPropertiesSections
        {
            get { return _gPropSection; }
            set { _gPropSection = value; }
        }

        /// <summary>
        /// The setter replaces the collection reference without marking the object dirty.
        /// </summary>
        public BELLATORModelEngineDataArrayPropSections DataArrayPropSections
        {
            get
            {
                return _daPropSections;
            }
            set
            {
                _daPropSections = value;
            }
        }


        /// <summary>
        /// Each column is read by name, and a DBNull column leaves the property at its current
        /// value. On a new object that is null, false or 0. Every non-null column goes through its
        /// setter, so it is marked dirty. The casts unbox directly, so each column's runtime type
        /// must match exactly: a string column cast to bool throws InvalidCastException.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (!Convert.IsDBNull(drec["ID"])) ID = (string)drec["ID"];
            if (!Convert.IsDBNull(drec["ModelName"])) ModelName = (string)drec["ModelName"];
            if (!Convert.IsDBNull(drec["ModelDescription"])) ModelDescription = (string)drec["ModelDescription"];
            if (!Convert.IsDBNull(drec["WorkBookName"])) WorkBookName = (string)drec["WorkBookName"];
            if (!Convert.IsDBNull(drec["WorkSheetName"])) WorkSheetName = (string)drec["WorkSheetName"];
            if (!Convert.IsDBNull(drec["Rest"])) Rest = (bool)drec["Rest"];
            if (!Convert.IsDBNull(drec["Front"])) Front = (bool)drec["Front"];
            if (!Convert.IsDBNull(drec["Datain"])) Datain = (bool)drec["Datain"];
            if (!Convert.IsDBNull(drec["SSEarly"])) SSEarly = (bool)drec["SSEarly"];
            if (!Convert.IsDBNull(drec["SystStat"])) SystStat = (bool)drec["SystStat"];
            if (!Convert.IsDBNull(drec["SSDetail"])) SSDetail = (bool)drec["SSDetail"];
            if (!Convert.IsDBNull(drec["SCEarly"])) SCEarly = (bool)drec["SCEarly"];
            if (!Convert.IsDBNull(drec["Scen"])) Scen = (bool)drec["Scen"];
            if (!Convert.IsDBNull(drec["Optim"])) Optim = (bool)drec["Optim"];
            if (!Convert.IsDBNull(drec["SCDetail"])) SCDetail = (bool)drec["SCDetail"];
            if (!Convert.IsDBNull(drec["Back"])) Back = (bool)drec["Back"];

            // An int unbox accepts only a boxed Int32; a column returning Int64 or Decimal would
            // throw here.
            if (!Convert.IsDBNull(drec["SequenceID"])) SequenceID = (int)drec["SequenceID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter IParam in IParams)
            {
                // Replace removes every "@" in the name, not only a leading one, and the matching
                // that follows is case-sensitive.
                switch (IParam.ParameterName.Replace("@", ""))
                {
                    case "ID": IParam.Value = ID; break;
                    case "ModelName": IParam.Value = ModelName; break;
                    case "ModelDescription": IParam.Value = ModelDescription; break;
                    case "WorkBookName": IParam.Value = WorkBookName; break;
                    case "WorkSheetName": IParam.Value = WorkSheetName; break;
                    case "Rest": IParam.Value = Rest; break;
                    case "Front": IParam.Value = Front; break;
                    case "Datain": IParam.Value = Datain; break;
                    case "SSEarly": IParam.Value = SSEarly; break;
                    case "SystStat": IParam.Value = SystStat; break;
                    case "SSDetail": IParam.Value = SSDetail; break;
                    case "SCEarly": IParam.Value = SCEarly; break;
                    case "Scen": IParam.Value = Scen; break;
                    case "Optim": IParam.Value = Optim; break;
                    case "SCDetail": IParam.Value = SCDetail; break;
                    case "Back": IParam.Value = Back; break;

                    case "SequenceID": IParam.Value = SequenceID; break;
                }
                // Runs for every parameter, matched or not, so a null string such as an unset
                // ModelDescription is sent as DBNull.Value. The bool and int properties are boxed
                // and are never null.
                if (IParam.Value == null) IParam.Value = DBNull.Value;
            }
        }

        /// <summary>
        /// Kept in memory only, like InputCellRanges; SetData and CopyRecord ignore it.
        /// </summary>
        public Hashtable InputOverrideCellRanges
        {
            get { return _inputOverrideCellRanges; }
            set
            {
                _inputOverrideCellRanges = value;
            }
        }

        public Hashtable OutputOverrideCellRanges
        {
            get { return _outputOverrideCellRanges; }
            set
            {
                _outputOverrideCellRanges = value;
            }
        }

        
    }
}
