/*
 * Maps one row of the ManualEntryHistorianDataSetData table: a tag, an interface value with its
 * UOM and plant unit, an effective time, a DataSetID string and a GUID key. The setters for the
 * editable strings pass the replaced non-empty value to MarkForUpdation and flag the field dirty.
 * CopyRecord loads the row through those setters, and SetData writes the same fields to parameters
 * matched by name. The effective time is converted with SymConverter in both directions.
 */
using System;
using System.Text;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;
using Valnoria.Globals;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("ManualEntryHistorianDataSetData")]
    public class BELLATORManualEntryHistorianDataSetData : BaseObject
    {

        private string _histTag;
        private string _interfaceValue;
        private string _id;
        private string _dataSetID;
        private string _uom;
        private DateTime _effectiveTime;
        /// <summary>
        /// Backs the PlantUnit property and column, despite its shorter name.
        /// </summary>
        private string _unit;
        public BELLATORManualEntryHistorianDataSetData()
        {
            // Assigning through the setter flags ID dirty from construction; CopyRecord replaces
            // it when the row has a non-null ID.
            ID = Guid.NewGuid().ToString();
        }
       

        [SymDataField("ID", "ID", "SID_ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        [SymKeyField("ID")]
        public string ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
                this.SetDirtyFlag("ID");
            }
        }

        [SymDataField("DataSetID", "DataSetID", "SID_DATASETID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        public string DataSetID
        {
            get
            {
                return this._dataSetID;
            }
            set
            {
                // Like ID, DataSetID keeps no history and gets only a dirty flag.
                this._dataSetID = value;
                this.SetDirtyFlag("DataSetID");
            }
        }

        [SymDataField("HistTag", "HistTag", "SID_HISTTAG", true, 0, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        public string HistTag
        {
            get
            {
                return this._histTag;
            }
            set
            {
                if (this._histTag != null && this._histTag != "")
                {
                    this.MarkForUpdation("HistTag", "HistTag", DateTime.Now.Ticks, this._histTag);
                }
                this._histTag = value;
                this.SetDirtyFlag("HistTag");
            }
        }

        [SymDataField("PlantUnit", "PlantUnit", "SID_LEVEL", true, 1, DisplayTypes.Choice, DisplayEditTypes.Choice)]
        [SymForeignKeyField("PlantUnit", typeof(BELLATORLevels), "Name", "LevelID")]
        public string PlantUnit
        {
            get
            {
                return this._unit;
            }
            set
            {
                // Only PlantUnit checks for a change, so assigning the value it already holds
                // records nothing and sets no flag. Going from null to "U1" sets the flag but
                // records nothing; going from "U1" to "U2" records "U1".
                if (value != this._unit)
                {
                    if (this._unit != null && this._unit != "")
                    {
                        this.MarkForUpdation("PlantUnit", "PlantUnit", DateTime.Now.Ticks, this._unit);
                    }
                    this._unit = value;
                    this.SetDirtyFlag("PlantUnit");                    
                }
            }
        }

        [SymDataField("InterfaceValue", "InterfaceValue", "SID_INTERFACEVALUE", true, 2, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        public string InterfaceValue
        {
            get
            {
                return this._interfaceValue;
            }
            set
            {
                if (this._interfaceValue != null && this._interfaceValue != "")
                {
                    this.MarkForUpdation("InterfaceValue", "InterfaceValue", DateTime.Now.Ticks, this._interfaceValue);
                }
                this._interfaceValue = value;
                this.SetDirtyFlag("InterfaceValue");
            }
        }

        [SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
        [SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID",true)]
        [SymDataField("UOM", "UOM", "SID_INTERFACEUOM", true, 3, DisplayTypes.Choice, DisplayEditTypes.Choice, 0.2)]
        public string UOM
        {
            get
            {
                return this._uom;
            }
            set
            {
                if (this._uom != null && this._uom != "")
                {
                    this.MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, this._uom);
                }
                this._uom = value;
                this.SetDirtyFlag("UOM");
            }
        }

        [SymDataField("EffectiveTime", "EffectiveTime", "SID_TIME", false, 1, DisplayTypes.Text, DisplayEditTypes.Text, 0.2)]
        public DateTime EffectiveTime
        {
            get
            {
                return this._effectiveTime;
            }
            set
            {
                // Records the old time's ToString text on every assignment, including the default
                // DateTime before any load. Unlike the other setters, this one never calls
                // SetDirtyFlag.
                this.MarkForUpdation("EffectiveTime", "EffectiveTime", DateTime.Now.Ticks, this._effectiveTime.ToString());
                this._effectiveTime = value;
            }
        }
        /// <summary>
        /// Loads each non-null column through the setters in the order shown, with EffectiveTime
        /// converted by SymConverter from the column's runtime type. A null column leaves the
        /// current value, so a new object's generated ID survives a row whose ID is null.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (!(drec["HistTag"] == DBNull.Value))
                HistTag = (string)drec["HistTag"];

            if (!(drec["InterfaceValue"] == DBNull.Value))
                InterfaceValue = (string)drec["InterfaceValue"];

            if (!(drec["ID"] == DBNull.Value))
                ID = (string)drec["ID"];

            if (!(drec["DataSetID"] == DBNull.Value))
                DataSetID = (string)drec["DataSetID"];

            if (!(drec["UOM"] == DBNull.Value))
                UOM = (string)drec["UOM"];

            if (!(drec["EffectiveTime"] == DBNull.Value))
                EffectiveTime = (DateTime)SymConverter.Convert(drec["EffectiveTime"].GetType(), drec["EffectiveTime"], EffectiveTime.GetType());

            if (!(drec["PlantUnit"] == DBNull.Value))
                PlantUnit = (string)drec["PlantUnit"];
        }

        /// <summary>
        /// Parameter names are matched after every "@" is removed. This class fills no user or
        /// time-stamp parameters, and EffectiveTime is sent in SymConverter's string form.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter prm in IParams)
            {
                switch (prm.ParameterName.Replace("@", ""))
                {
                    case "HistTag":
                        prm.Value = HistTag;
                        break;
                    case "InterfaceValue":
                        prm.Value = InterfaceValue;
                        break;
                    case "ID":
                        prm.Value = ID;
                        break;
                    case "DataSetID":
                        prm.Value = DataSetID;
                        break;
                    case "UOM":
                        prm.Value = UOM;
                        break;
                    case "EffectiveTime":
                        prm.Value = SymConverter.Convert(typeof(DateTime), EffectiveTime, typeof(string));
                        break;
                    case "PlantUnit":
                        prm.Value = PlantUnit;
                        break;
                }

                // Applied to every parameter, so unset string fields are sent as DBNull.
                if (prm.Value == null)
                    prm.Value = DBNull.Value;

            }
        }
    }

  

   
}
