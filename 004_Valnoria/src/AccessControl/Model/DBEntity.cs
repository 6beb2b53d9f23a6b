/*
 * Maps one row of the DBEntities table: a key, a table name and a UserSpecific flag. CopyRecord
 * reads the three columns from a data record through the property setters, which call
 * SetDirtyFlag. SetData fills the command parameters whose names match those columns. The
 * DBEntities collection indexes these objects by TableName and DBEntitiesID in its ItemAdded
 * handler.
 */
using System;
using System.Linq;
using System.Data;

using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;

namespace Valnoria.AccessControl.Model
{
    ///<summary>
    ///Wrapper class for table:DBEntities
    ///</summary>
    [SymDataTable("DBEntities")]
    public class DBEntity : BaseObject
    {
        private bool _bUserSpecific;
        private string _DBEntitiesID;
        private string _tableName;


        /// <summary>
        /// DBEntity Constructor
        /// </summary>
        public DBEntity()
        {
            // The key starts as a new GUID string, so a fresh row already has a distinct
            // DBEntitiesID. A non-DBNull column read by CopyRecord replaces it.
            _DBEntitiesID = Guid.NewGuid().ToString();
        }

        [SymDataField("DBEntitiesID", "DBEntitiesID", "DBEntitiesID", false, 0, DisplayTypes.DONT_DISPLAY, DisplayEditTypes.READ_ONLY, .2)]
        [SymKeyField("DBEntitiesID")]
        public string DBEntitiesID
        {
            get
            {
                return _DBEntitiesID;
            }
            set
            {
                _DBEntitiesID = value;
                SetDirtyFlag("DBEntitiesID");
            }
        }

        [SymDataField("TableName", "TableName", "Database Table", true, 1, DisplayTypes.DONT_DISPLAY, DisplayEditTypes.READ_ONLY, .2)]
        public string TableName
        {
            get
            {
                return _tableName;
            }
            set
            {
                _tableName = value;
                SetDirtyFlag("TableName");
            }
        }

        [SymDataField("UserSpecific", "UserSpecific", "UserSpecific", false, 11, DisplayTypes.DISPLAY_CHECKBOX, DisplayEditTypes.WRITE_CHECKBOX, .2)]
        public bool UserSpecific
        {
            get
            {
                return _bUserSpecific;
            }
            set
            {
                _bUserSpecific = value;
                SetDirtyFlag("UserSpecific");
            }
        }

        /// <summary>
        /// Copies the data from the IDataRecord object into the DBEntity instance
        /// </summary>
        /// <param name="drec">IDataRecord object</param>
        /// <remarks>
        /// Used by framework code to initialize an DBEntity instance.
        /// </remarks>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["DBEntitiesID"] != DBNull.Value)
            {
                this.DBEntitiesID = (string) drec["DBEntitiesID"];
            }
            if (drec["TableName"] != DBNull.Value)
            {
                this.TableName = (string) drec["TableName"];
            }
            if (drec["UserSpecific"] != DBNull.Value)
            {
                // The column is unboxed with (bool), so it must hold a bool. If it is DBNull, the
                // flag keeps its current value, which is false on a new instance.
                this.UserSpecific = (bool) drec["UserSpecific"];
            }
        }


        /// <param name="IParams">IDataParameterCollection</param>
        /// <remarks>
        /// Used by framework code to fill the parameters from a DBEntity object.
        /// </remarks>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter dparam in IParams)
            {
                // For example, @TableName becomes TableName and receives this.TableName.
                // UserSpecific is boxed as a bool, so that parameter is never null.
                string paramname = dparam.ParameterName.Replace("@","");

                switch (paramname)
                {
                    case "DBEntitiesID":
                        dparam.Value = this.DBEntitiesID;
                        break;
                    case "TableName":
                        dparam.Value = this.TableName;
                        break;
                    case "UserSpecific":
                        dparam.Value = this.UserSpecific;
                        break;
                    
                }
                // Only the two string properties can be null here. This step turns a null
                // DBEntitiesID or TableName, or an unmatched parameter still holding null, into
                // DBNull.Value.
                if (dparam.Value == null)
                    dparam.Value = DBNull.Value;
            }
        }
    }
}
