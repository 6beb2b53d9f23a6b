/*
 * Stores a named dashboard configuration in the DashBoardSetting table. The settings are held as
 * raw bytes, and CopyRecord and SetData move them to and from the database unchanged.
 * BELLATORDashBoardSettings is the typed list of these rows. DateTimeComparer orders
 * BELLATORManualEntryHistorianDataSet objects by EffectiveTime, newest first.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("DashBoardSetting")]
    public class BELLATORDashBoardSetting : BaseObject
    {
        private string _id;
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.LBL_TXT_BOX, DisplayEditTypes.None)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID");}
        }
        private string _name;
        [SymDataField("Name", "Name", "Name", false, 0, DisplayTypes.LBL_TXT_BOX, DisplayEditTypes.None)]
        public string Name
        {
            get { return _name; }
            set { _name = value; SetDirtyFlag("Name"); }
        }

        /// <summary>
        /// The setter stores the array reference it is given, so later changes to that array show
        /// through this property.
        /// </summary>
        private Byte[] _settingsXml;
        [SymDataField("SettingsXml", "SettingsXml", "Settings Xml", false, 3, DisplayTypes.None, DisplayEditTypes.None)]
        public Byte[] SettingsXml
        {
            get { return _settingsXml; }
            set { _settingsXml = value; SetDirtyFlag("SettingsXml"); }
        }        
        public BELLATORDashBoardSetting()
        {
            ID = System.Guid.NewGuid().ToString();
        }
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];

            if (drec["Name"] != System.DBNull.Value)
                Name = (string)drec["Name"];

            // The cast needs a binary column. A column holding text throws InvalidCastException.
            if (drec["SettingsXml"] != System.DBNull.Value)
                SettingsXml = (Byte[])drec["SettingsXml"];
        }
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter oParam in IParams)
            {
                string columnName = oParam.ParameterName.Replace("@", "");

                switch (columnName)
                {
                    case "ID":
                        oParam.Value = ID;
                        break;
                    case "Name":
                        oParam.Value = Name;
                        break;
                    case "SettingsXml":
                        // The whole array is passed as the parameter value. Null becomes DBNull
                        // below.
                        oParam.Value = SettingsXml;
                        break;
                }

                if (oParam.Value == null)
                    oParam.Value = System.DBNull.Value;
            }
        }
    }
    public class BELLATORDashBoardSettings : CustomCollection
    {
        public BELLATORDashBoardSettings()
        {
            // Tells the base collection to create and hold BELLATORDashBoardSetting items.
            ItemType = typeof(BELLATORDashBoardSetting);
        }
        public BELLATORDashBoardSetting this[int index]
        {
            get
            {
                return (BELLATORDashBoardSetting)InnerList[index];
            }
            set
            {
                InnerList[index] = value;
            }
        }
        public BELLATORDashBoardSettings GetChanges()
        {
            return (BELLATORDashBoardSettings)base.GetChanges();
        }

    }

    /// <summary>
    /// Sorts in descending time order. If x is at 10:00 and y at 09:00, the span is positive,
    /// Compare returns -1, and x comes first. Equal times return 0.
    /// </summary>
    public class DateTimeComparer : System.Collections.IComparer
    {
        public DateTimeComparer()
        {
        }

        public int Compare(Object x, Object y)
        {
            BELLATORManualEntryHistorianDataSet oDataSet1 = x as BELLATORManualEntryHistorianDataSet;
            BELLATORManualEntryHistorianDataSet oDataSet2 = y as BELLATORManualEntryHistorianDataSet;

            // Both arguments are cast with "as", so anything that is not a
            // BELLATORManualEntryHistorianDataSet arrives here as null.
            TimeSpan timeSpan = oDataSet1.EffectiveTime.Subtract(oDataSet2.EffectiveTime);

            int iRetVal = 0;

            // Only the sign of the tick difference counts, so spans of any size map to -1, 0 or 1.
            if (timeSpan.Ticks > 0)
            {
                iRetVal = -1;
            }
            if (timeSpan.Ticks < 0)
            {
                iRetVal = 1;
            }
            return iRetVal;
        }
    }
}
