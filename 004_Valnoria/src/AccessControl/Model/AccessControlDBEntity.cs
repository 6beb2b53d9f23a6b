/*
 * Maps one row of the AccessControlDBEntities table, which ties a role to a database table with a
 * permission string. The Sym attributes describe the key, the foreign keys and the columns for
 * framework code. CopyRecord reads a data record into the properties, and SetData writes those
 * properties into command parameters by name. DBEntityList and EntityAccessType carry no
 * SymDataField, and neither of these two methods reads or writes them.
 */
using System;
using System.Linq;
using System.Data;
using System.ComponentModel;

using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.AccessControl.Model
{
    ///<summary>
    ///Wrapper class for table:AccessControlDBEntities
    ///</summary>
    [SymDataTable("AccessControlDBEntities")]
    public class AccessControlDBEntity : BaseObject
    {

        private string _iD;
        private string _roleID;
        private string _DBEntitiesID;
        private string _accessPermissions;
        private DBEntities _DBEntityList;
        private ACLDBRolesAssociated _EntityAccessType;

        /// <summary>
        /// AccessControlDBEntity Constructor
        /// </summary>
        public AccessControlDBEntity()
        {
            // A new GUID string gives each new instance a distinct key before it is saved.
            // CopyRecord overwrites it whenever the record's ID column is not DBNull.
            _iD = Guid.NewGuid().ToString();
        }

        [SymDataField( "ID", "ID", "ID", false, 0, DisplayTypes.DONT_DISPLAY, DisplayEditTypes.READ_ONLY)]
        [SymKeyField( "ID" )]
        public string ID
        {
            get
            {
                return _iD;
            }
            set
            {
                _iD = value;
                SetDirtyFlag("ID");
            }
        }

        [SymForeignKeyField("RoleID", typeof(BELLATORRoles), "RoleName", "ID")]
        [SymDataField("RoleID", "RoleID", "Role", true, 2, DisplayTypes.DISPLAY_TEXT, DisplayEditTypes.WRITE_CHECKBOX, .2)]
        public string RoleID
        {
            get
            {
                return _roleID;
            }
            set
            {
                _roleID = value;
                SetDirtyFlag("RoleID");
            }
        }

        [SymForeignKeyField("DBEntitiesID", typeof(DBEntities), "TableName", "DBEntitiesID")]
        [SymDataField("DBEntitiesID", "DBEntitiesID", "Database Table", true, 1, DisplayTypes.DISPLAY_TEXT, DisplayEditTypes.WRITE_CHECKBOX, .2)]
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

        [SymDataField("AccessPermissions", "AccessPermissions", "Access Permission(s)", true, 2, DisplayTypes.DONT_DISPLAY, DisplayEditTypes.READ_ONLY, .2)]
        public string AccessPermissions
        {
            get
            {
                return _accessPermissions;
            }
            set
            {
                _accessPermissions = value;
                SetDirtyFlag("AccessPermissions");
            }
        }

        [SymChildData("DBEntitiesID", typeof(DBEntities), "DBEntitiesID", "DBEntitiesID", typeof (DBEntities))]
        public DBEntities DBEntityList
        {
            get { return _DBEntityList; }
            set { _DBEntityList = value; }
        }

        /// <summary>
        /// No setter here calls SetDirtyFlag, and CopyRecord and SetData never touch this value. It
        /// stays at the enum's zero value until something assigns it.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        public ACLDBRolesAssociated EntityAccessType
        {
            get
            {
                return _EntityAccessType;
            }
            set
            {
                _EntityAccessType = value;
            }
        }

        /// <summary>
        /// Copies the data from the IDataRecord object into the AccessControlDBEntity instance
        /// </summary>
        /// <param name="drec">IDataRecord object</param>
        /// <remarks>
        /// Used by framework code to initialize an AccessControlDBEntity instance.
        /// </remarks>
        public override void CopyRecord(IDataRecord drec)
        {
            // A column holding DBNull is skipped, so the property keeps its earlier value, such as
            // the constructor's GUID for ID. Each assignment goes through the setter, so it also
            // calls SetDirtyFlag with that column's name. The explicit (string) casts throw
            // InvalidCastException if a column holds another type.
            if (drec["ID"] != DBNull.Value)
            {
                this.ID = (string) drec["ID"];
            }
            if (drec["DBEntitiesID"] != DBNull.Value)
            {
                this.DBEntitiesID = (string) drec["DBEntitiesID"];
            }
            if (drec["RoleID"] != DBNull.Value)
            {
                this.RoleID = (string) drec["RoleID"];
            }
            if (drec["AccessPermissions"] != DBNull.Value)
            {
                this.AccessPermissions = (string) drec["AccessPermissions"];
            }
        }


        /// <param name="IParams">IDataParameterCollection</param>
        /// <remarks>
        /// Used by framework code to fill the parameters from an Access Control DB Entity object.
        /// </remarks>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter dparam in IParams)
            {
                // Parameters are matched by name without the @ prefix, so @RoleID becomes RoleID
                // and receives this.RoleID. A name that no case matches keeps whatever value it
                // already had.
                string paramname = dparam.ParameterName.Replace("@","");

                switch (paramname)
                {
                    case "ID":
                        dparam.Value = this.ID;
                        break;
                    case "DBEntitiesID":
                        dparam.Value = this.DBEntitiesID;
                        break;
                    case "RoleID":
                        dparam.Value = this.RoleID;
                        break;
                    case "AccessPermissions":
                        dparam.Value = this.AccessPermissions;
                        break;
                    
                }
                // This runs for every parameter, matched or not. Any value still null becomes
                // DBNull.Value, which is the form ADO.NET providers expect for a database NULL.
                if (dparam.Value == null)
                    dparam.Value = DBNull.Value;
            }
        }
    }
}
