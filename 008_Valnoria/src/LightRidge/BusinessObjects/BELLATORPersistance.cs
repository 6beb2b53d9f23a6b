/*
 * Maps one row of the Persistance table, holding a user ID and a settings value stored as raw
 * bytes. CopyRecord fills the object from a data record and SetData copies it into command
 * parameters. Both match columns and parameters by the literal names used here.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("Persistance")]
    public class BELLATORPersistance : BaseObject
    {
        private string _id;
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Code, DisplayEditTypes.NotEditable)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID"); }
        }

        private string _userId;
        [SymDataField("UserID", "UserID", "UserID", false, 0, DisplayTypes.Code, DisplayEditTypes.NotEditable)]
        public string UserID
        {
            get { return _userId; }
            set { _userId = value; SetDirtyFlag("UserID"); }
        }

        private byte[] _settingsXml;
        [SymDataField("SettingsXml", "SettingsXml", "Settings Xml", false, 3, DisplayTypes.String, DisplayEditTypes.NotEditable)]
        public byte[] SettingsXml
        {
            get { return _settingsXml; }
            set { _settingsXml = value; SetDirtyFlag("SettingsXml"); }
        }

        public BELLATORPersistance()
        {
            // A new object gets a fresh GUID string as its key. CopyRecord replaces it when the
            // row carries an ID.
            ID = Guid.NewGuid().ToString();
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // A DBNull column is skipped, so the property keeps its earlier value. Each loaded
            // column goes through its setter and so also calls SetDirtyFlag.
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["UserID"] != DBNull.Value) UserID = (string)drec["UserID"];
            if (drec["SettingsXml"] != DBNull.Value) SettingsXml = (byte[])drec["SettingsXml"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Every "@" is removed, so "@UserID" reaches the UserID case. A parameter with any
                // other name keeps its value.
                string name = param.ParameterName.Replace("@", "");
                switch (name)
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "UserID":
                        param.Value = UserID;
                        break;
                    case "SettingsXml":
                        param.Value = SettingsXml;
                        break;
                }

                // Null properties are sent as database NULL rather than as a .NET null; this check
                // runs for matched and unmatched parameters alike.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }

    }
}
