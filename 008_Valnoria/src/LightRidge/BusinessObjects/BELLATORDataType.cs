using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Describes a data type stored in the BELLATORDataTypes table.
    /// </summary>
    [SymDataTable("BELLATORDataTypes")]
    public class BELLATORDataType : BaseObject
    {
        #region Declaration of datamembers
        private string _id;
        private string _name;
        private string _description;
        private bool _base;
        private string _userID = "";       
        private string _timeID = "";     
        #endregion

        #region Cstor and Dstor
        /// <summary>
        /// Constructor of BELLATORDataType BO Class.
        /// </summary>
        public BELLATORDataType()
            : base()
        {
            // A new data type starts with a fresh GUID key, which CopyRecord replaces when the
            // loaded record has an ID.
            ID = System.Guid.NewGuid().ToString();
        }
        #endregion

        #region Declaring Propereties

        /// <summary>
        /// Contains the data type's ID.  The ID is a GUID and is the table field's primary key.
        /// </summary>
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "UOM ID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly)]
        public string ID
        {
            get { return _id; }
            set
            {
                this._id = value;
                SetDirtyFlag("ID");
            }
        }
        /// <summary>
        /// Contains the short name of the data type.
        /// </summary>
        [SymDataField("DataTypeName", "Name", "SID_DATATYPENAME", true,0 , DisplayTypes.None, DisplayEditTypes.Text)]        
        public string Name
        {
            get { return _name; }
            set
            {
                // The old name is logged only when it was non-empty, so the first assignment is
                // not recorded as an update.
                if ((_name != null) && (_name != ""))
                    
                    MarkForUpdation("DataTypeName", "Name", System.DateTime.Now.Ticks, this._name);

                this._name = value;
                SetDirtyFlag("DataTypeName");
            }
        }

        /// <summary>
        /// Contains the description for the data type.
        /// </summary>
        [SymDataField("DataTypeDescription", "Description", "SID_DESCRIPTION",true ,1 , DisplayTypes.None, DisplayEditTypes.Text)]        
        public string Description
        {
            get { return _description; }
            set
            {
                if ((_description != null) && (_description != ""))
                    MarkForUpdation("DataTypeDescription", "Description", System.DateTime.Now.Ticks, this._description);

                this._description = value;
                SetDirtyFlag("DataTypeDescription");
            }
        }

        /// <summary>
        /// Contains whether the data type is a base type.
        /// </summary>
        [SymDataField("Base", "Base", "SID_BASE",true ,2 , DisplayTypes.Bool, DisplayEditTypes.Text)]        
        public bool Base
        {
            get { return _base; }
            set
            {
                // Because a bool has no empty state, every assignment is logged, including the one
                // made by CopyRecord and a set to the value it already holds.
                MarkForUpdation("Base", "Base", System.DateTime.Now.Ticks, Base);
                this._base = value;
                SetDirtyFlag("Base");
            }
        }
        /// <summary>
        /// UserID that created the record
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly)]
        public string UserID
        {
            get { return _userID; }
            set { this._userID = value; }
        }
        /// <summary>
        /// Time at which the data was created
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.None, DisplayEditTypes.ReadOnly)]
        public string TimeID
        {
            get { return _timeID; }
            set { this._timeID = value; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Fills each property with data contained in the DataRow
        /// </summary>
        /// <param name="drec">DataRoew containing data for this object</param>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                this.ID = (string)drec["ID"];
            if (drec["DataTypeName"] != System.DBNull.Value)
                this.Name = (string)drec["DataTypeName"];
            if (drec["DataTypeDescription"] != System.DBNull.Value)
                this.Description = (string)drec["DataTypeDescription"];
            // The cast assumes the provider returns this column as a bool; any other type throws
            // InvalidCastException.
            if (drec["Base"] != System.DBNull.Value)
                this.Base = (bool)drec["Base"];
            if (drec["UID"] != System.DBNull.Value)
                this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                this.TimeID = (string)drec["TID"];
            
          
        }
        /// <summary>
        /// Updates IParams with Object values or null
        /// </summary>
        /// <param name="IParams">Parameters to be updated with Object values</param>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter IParam in IParams)
            {
                string pname = IParam.ParameterName.Replace("@", "");
                switch (pname)
                {
                    case "ID":
                        IParam.Value = ID;
                        break;
                    case "DataTypeName":
                        IParam.Value = Name;
                        break;
                    case "DataTypeDescription":
                        IParam.Value = Description;
                        break;
                    case "Base":
                        IParam.Value = Base;
                        break;
                    // The stored TimeID is ignored and the current local time is written, for
                    // example "12-31-2010 23:59:00".
                    case "TID":
                        DateTime dt = System.DateTime.Now;
                        string SZdateTime = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        IParam.Value = SZdateTime;
                        break;
                }
                // Unset string properties go to the provider as DBNull.
                if (IParam.Value == null)
                    IParam.Value = System.DBNull.Value;
            }
        }
        #endregion
    }
}
