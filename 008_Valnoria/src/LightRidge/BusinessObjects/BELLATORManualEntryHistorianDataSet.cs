/*
 * Maps a row of the ManualEntryHistorianDataSets table, holding only a GUID key and an effective
 * time. Its setters neither flag the object dirty nor record prior values, and the time passes
 * through SymConverter both when it is loaded and when it is written to a parameter.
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
    [SymDataTable("ManualEntryHistorianDataSets")]
    public class BELLATORManualEntryHistorianDataSet : BaseObject
    {

        private string _id;
        private DateTime _effectiveTime;
        public BELLATORManualEntryHistorianDataSet()
        {
            ID = Guid.NewGuid().ToString();
        }

        [SymKeyField("ID"), SymDataField("ID", "ID", "SID_ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text,0.2)]
        public string ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        [SymDataField("EffectiveTime", "EffectiveTime", "SID_TIME", false, 1, DisplayTypes.Text, DisplayEditTypes.Text,0.2)]
        public DateTime EffectiveTime
        {
            get
            {
                return this._effectiveTime;
            }
            set
            {
                this._effectiveTime = value;
            }
        }
        public override void CopyRecord(IDataRecord drec)
        {
            if (!(drec["ID"] == DBNull.Value))
                ID = (string)drec["ID"];
            // The column value is converted by SymConverter from its runtime type to DateTime
            // rather than with a direct cast; a DBNull column leaves EffectiveTime at its current
            // value.
            if (!(drec["EffectiveTime"] == DBNull.Value))
                EffectiveTime = (DateTime)SymConverter.Convert(drec["EffectiveTime"].GetType(), drec["EffectiveTime"], EffectiveTime.GetType());
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter prm in IParams)
            {
                string dataMember = prm.ParameterName.Replace("@", "");
                switch (dataMember)
                {
                    case "ID":
                        prm.Value = ID;
                        break;
                    case "EffectiveTime":
                        // The time is sent as the string SymConverter produces, not as a DateTime
                        // value.
                        prm.Value = SymConverter.Convert(typeof(DateTime), EffectiveTime, typeof(string));
                        break;
                }

                // Turns a null ID, or any unmatched parameter that is still null, into DBNull.
                if (prm.Value == null)
                    prm.Value = DBNull.Value;

            }
        }
    }
}
