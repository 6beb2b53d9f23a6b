/*
 * Represents one EffectivePrices row, which ties a level to four master property IDs, for the
 * fuel, power and steam effective prices and a dividing factor, per user and time. Each of those
 * four setters stores the ID, looks it up in BELLATORModel.MasterComponentPropertiesObj and, when
 * found, copies the property's Name into a matching Display property, then marks the field dirty.
 * CopyRecord loads the row through these setters, so the display names are filled at load time.
 * SetData writes the IDs back to parameters and stamps TID with the current local time rather than
 * the stored TimeID.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("EffectivePrices")]
    public class BELLATOREffectivePrice : BaseObject
    {
        #region ' Object Referenced Members '
        string _id;
        string _levelID;
        string _fuelEffectivePriceID;
        string _steamEffectivePriceID;
        string _powerEffectivePriceID;
        string _dividingFactorID;
        string _timeID;
        string _userID;
        string _displayPowerEffectivePriceID;
        string _displayfuelEffectivePriceID;
        string _displaySteamEffectivePriceID;
        string _displayDividingFactorID;
        #endregion ' Object Referenced Members '

        #region ' Properties '

        #region ' Con(De)structors '
        public BELLATOREffectivePrice()
        {
            // A fresh GUID key is assigned on construction; CopyRecord replaces it when the row
            // has an ID.
            ID = Guid.NewGuid().ToString();
        }
        #endregion

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID"); }
        }

        [SymDataField("LevelID", "LevelID", "LevelID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit)]
        public string LevelID
        {
            get { return _levelID; }
            set { _levelID = value; SetDirtyFlag("LevelID"); }
        }

        /// <summary>
        /// The foreign key resolves through BELLATORMasterProperties, showing Name and storing PropID.
        /// The second integer argument orders the fields: fuel 0, power 1, steam 2, dividing factor
        /// 3.
        /// </summary>
        [SymForeignKeyField("FuelEffectivePriceID", typeof(BELLATORMasterProperties), "Name", "PropID")]
        [SymDataField("FuelEffectivePriceID", "FuelEffectivePriceID", "SID_FUEL_E_PRICES", true, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.ForeignKey, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit)]
        public string FuelEffectivePriceID
        {
            get { return _fuelEffectivePriceID; }
            set
            {
                // The field is set before the lookup so the lookup uses the new ID; if no master
                // property matches, DisplayFuelEffectivePriceID keeps its previous name rather
                // than being cleared.
                _fuelEffectivePriceID = value;
                BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(_fuelEffectivePriceID);
                if (null != masterProp)
                    this.DisplayFuelEffectivePriceID = masterProp.Name;
                SetDirtyFlag("FuelEffectivePriceID");
            }
        }

        [SymForeignKeyField("PowerEffectivePriceID", typeof(BELLATORMasterProperties), "Name", "PropID")]
        [SymDataField("PowerEffectivePriceID", "PowerEffectivePriceID", "SID_POWER_E_PRICES", true, (Int16)1, Valnoria.Globals.Enums.DisplayTypes.ForeignKey, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit, 0.4, true)]
        public string PowerEffectivePriceID
        {
            get { return _powerEffectivePriceID; }
            set
            {
                // As for fuel, an ID with no master property leaves DisplayPowerEffectivePriceID
                // unchanged.
                _powerEffectivePriceID = value;
                BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(_powerEffectivePriceID);
                if (null != masterProp)
                    this.DisplayPowerEffectivePriceID = masterProp.Name;
                SetDirtyFlag("PowerEffectivePriceID");
            }
        }

        [SymForeignKeyField("SteamEffectivePriceID", typeof(BELLATORMasterProperties), "Name", "PropID")]
        [SymDataField("SteamEffectivePriceID", "SteamEffectivePriceID", "SID_STEAM_E_PRICES", true, (Int16)2, Valnoria.Globals.Enums.DisplayTypes.ForeignKey, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit)]
        public string SteamEffectivePriceID
        {
            get { return _steamEffectivePriceID; }
            set
            {
                // As for fuel, an ID with no master property leaves DisplaySteamEffectivePriceID
                // unchanged.
                _steamEffectivePriceID = value;
                BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(_steamEffectivePriceID);
                if (null != masterProp)
                    this.DisplaySteamEffectivePriceID = masterProp.Name;
                SetDirtyFlag("SteamEffectivePriceID");
            }
        }

        [SymForeignKeyField("DividingFactorID", typeof(BELLATORMasterProperties), "Name", "PropID")]
        [SymDataField("DividingFactorID", "DividingFactorID", "DividingFactorID", true, (Int16)3, Valnoria.Globals.Enums.DisplayTypes.ForeignKey, Valnoria.Globals.Enums.DisplayEditTypes.edtUnit)]
        public string DividingFactorID
        {
            get { return _dividingFactorID; }
            set
            {
                // As for fuel, an ID with no master property leaves DisplayDividingFactorID
                // unchanged.
                _dividingFactorID = value;
                BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(_dividingFactorID);
                if (null != masterProp)
                    this.DisplayDividingFactorID = masterProp.Name;
                SetDirtyFlag("DividingFactorID");
            }
        }

        /// <summary>
        /// The four Display properties hold only the looked-up names; they carry no data field
        /// attribute and no dirty flag, and SetData never writes them.
        /// </summary>
        public string DisplaySteamEffectivePriceID
        {
            get { return _displaySteamEffectivePriceID; }
            set { _displaySteamEffectivePriceID = value; }
        }

        public string DisplayDividingFactorID
        {
            get { return _displayDividingFactorID; }
            set { _displayDividingFactorID = value; }
        }
        public string DisplayFuelEffectivePriceID
        {
            get { return _displayfuelEffectivePriceID; }
            set { _displayfuelEffectivePriceID = value; }
        }
        public string DisplayPowerEffectivePriceID
        {
            get { return _displayPowerEffectivePriceID; }
            set { _displayPowerEffectivePriceID = value; }
        }

        /// <summary>
        /// The UserID and TimeID setters mark nothing dirty, so changing either alone does not flag
        /// the record.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        #endregion ' Properties '

        #region ' IBaseObject Members '
        
        /// <summary>
        /// Each foreign-key setter runs a master property lookup while the record loads, so
        /// BELLATORModel.MasterComponentPropertiesObj must be ready before records are read.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["LevelID"] != DBNull.Value) LevelID = (string)drec["LevelID"];
            if (drec["FuelEffectivePriceID"] != DBNull.Value) FuelEffectivePriceID = (string)drec["FuelEffectivePriceID"];
            if (drec["SteamEffectivePriceID"] != DBNull.Value) SteamEffectivePriceID = (string)drec["SteamEffectivePriceID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
            if (drec["PowerEffectivePriceID"] != DBNull.Value) PowerEffectivePriceID = (string)drec["PowerEffectivePriceID"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["DividingFactorID"] != DBNull.Value) DividingFactorID = (string)drec["DividingFactorID"];
        }
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // The '@' is removed from the name before matching, so '@LevelID' and 'LevelID'
                // both reach their case.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        param.Value = ID;
                        break;

                    case "LevelID":
                        param.Value = LevelID;
                        break;

                    case "FuelEffectivePriceID":
                        param.Value = FuelEffectivePriceID;
                        break;

                    case "SteamEffectivePriceID":
                        param.Value = SteamEffectivePriceID;
                        break;


                    case "PowerEffectivePriceID":
                        param.Value = PowerEffectivePriceID;
                        break;

                    case "DividingFactorID":
                        param.Value = DividingFactorID;
                        break;
                    // TID is not taken from TimeID; it is always the current local time, formatted
                    // month-day-year then a 24-hour time, so a moment at 2:05:09 PM ends in
                    // 14:05:09.
                    case "TID":
                        DateTime time = DateTime.Now;
                        string str = time.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = str;
                        break;
                }
                // Null IDs, and any unmatched parameter left null, are sent as DBNull.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }
        #endregion ' IBaseObject Members '
    }
}
