/*
 * Maps one row of ConstantHistMapping, which links a constant to a historian tag. ConstID is
 * looked up in BELLATORConstants by ID and shown by Name, and HistID is looked up in
 * BELLATORHistDatas by HistTagUID and shown by HistTag. Loading goes through CopyRecord and the
 * setters, which raise dirty flags and log any earlier non-empty ConstID or HistID. Saving goes
 * through SetData, which fills MapID, ConstID, HistID and a TID taken from the clock.
 */
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("ConstantHistMapping")]
    public class BELLATORConstantHistMapping : BaseObject
    {
        #region PrivateVariables
        
         string _mapID; 
         //HistMapping Types
         string _constID;
         string _histID;

         /// <summary>
         /// Backing field for HistorianUOM; no data-field attribute ties it to a column.
         /// </summary>
         private string _historianUOM;

         string _userID = "";
         string _timeID = "";
        #endregion

        #region PublicMethods

        public BELLATORConstantHistMapping()
            : base()
        {
            // The key receives a new GUID through MapID, which flags it dirty; CopyRecord replaces
            // it with the stored MapID.
            MapID = Guid.NewGuid().ToString();
        }

        #endregion

        #region PublicProperties
        /// <summary>
        /// Get/Set Mapping ID
        /// </summary>
        [SymDataField("MapID", "MapID", "Map ID", false)]
        [SymKeyField("MapID")]
        public string MapID
        {
            get { return _mapID; }
            set
            {
                _mapID = value;
                this.SetDirtyFlag("MapID");
            }
        }
        /// <summary>
        /// Get/Set Constant ID
        /// </summary>
        [SymDataField("ConstID", "ConstID", "SID_CONSTANTID", true, 1, DisplayTypes.NUMERIC, DisplayEditTypes.REQUIRED)]
        [SymForeignKeyField("ConstID", typeof(BELLATORConstants),"Name", "ID")]
        public string ConstID
        {
            get { return _constID; }
            set
            {
                // A constant link is logged only when one was already set, so repointing a mapping
                // from one constant to another records the first constant's ID.
                if (_constID != null && _constID != "")
                {
                    this.MarkForUpdation("ConstID", "ConstID", DateTime.Now.Ticks, _constID);
                }
                _constID = value;                 
                this.SetDirtyFlag("ConstID"); 
            }
        }
        /// <summary>
        /// Get/Set Hist ID.
        /// </summary>
        [SymDataField("HistID", "HistID", "SID_HISTID", true, 2, DisplayTypes.NUMERIC, DisplayEditTypes.REQUIRED)]
        [SymForeignKeyField("HistID", typeof(BELLATORHistDatas),"HistTag","HistTagUID")]
        public string HistID
        {
            get { return _histID; }
            set
            {
                // Same rule for the tag: the first HistID stored adds no history, and each later
                // change logs the previous tag ID.
                if (_histID != null && _histID != "")
                {
                    this.MarkForUpdation("HistID", "HistID", DateTime.Now.Ticks, _histID);
                }
                _histID = value; 
                this.SetDirtyFlag("HistID"); 
                
            }
        }
        /// <summary>
        /// Gets and sets the Historian UOM
        /// </summary>
        public string HistorianUOM
        {
            // HistorianUOM has no data-field attribute, is not read in CopyRecord or written in
            // SetData, and raises no dirty flag. It holds only what callers set in memory.
            get { return _historianUOM; }
            set { _historianUOM = value; }
        }
         /// <summary>
        /// Get/Set UserID
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        /// <summary>
        /// Get/Set TimeID
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        #endregion

        #region BaseObject
        /// <summary>
        /// assigns the data to object's property based on the dataset row sent by
        /// dataaccess componenet's obtaining dataset
        /// </summary>
        /// <param name="drec">IDataRecord</param>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {            
            // Only the three mapping columns and the two stamps are read, and a DBNull column
            // leaves its property unchanged.
            if (!(drec["MapID"] == DBNull.Value)) this.MapID = (string)drec["MapID"];
            if (!(drec["ConstID"] == DBNull.Value)) this.ConstID = (string)drec["ConstID"];
            if (!(drec["HistID"] == DBNull.Value)) this.HistID = (string)drec["HistID"];
            
            if (!(drec["UID"] == DBNull.Value)) this.UserID = (string)drec["UID"];
            if (!(drec["TID"] == DBNull.Value)) this.TimeID = (string)drec["TID"];
        }
        /// <summary>
        /// Converts the database data types to system data types when inserting / updating
        /// a record
        /// </summary>
        /// <param name="IParams">Database parameter object</param>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string str_paramname;
                str_paramname = param.ParameterName.Replace("@", "");

                // A parameter with no matching case keeps its value, which becomes DBNull only
                // when it is null.
                switch (str_paramname)
                {
                    case "MapID":
                        param.Value = this.MapID;
                        break;
                    case "ConstID":
                        param.Value = this.ConstID;
                        break;
                    case "HistID":
                        param.Value = this.HistID;
                        break;
                    case "TID":
                        // TID is the local clock at save time in month-day-year, 24-hour text, not
                        // the loaded TimeID.
                        DateTime tempTime = DateTime.Now;
                        string pTime = tempTime.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = pTime;
                        break;
                }
                //Check for the Default values
                if (param.Value == null) param.Value = DBNull.Value;
            }

        }
        #endregion BaseObject       
    }
}
