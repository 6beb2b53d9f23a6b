/*
 * Maps one row of the AccessControlUIEntities table, which ties a role to a UIEntities entry with
 * a permission string. The Sym attributes give framework code the key, the foreign keys and the
 * settings for each column. CopyRecord loads the four columns from a data record, and SetData
 * copies them into command parameters by name. UIEntityList and AccessPermissionCode are not
 * columns, and neither method touches them.
 */
using System;
using System.Linq;
using System.Data;

using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.AccessControl.Model
{
    ///<summary>
    ///Wrapper class for table:AccessControlUIEntities
    ///</summary>
    [SymDataTable("AccessControlUIEntities")]
    public class AccessControlUIEntity : BaseObject
    {

        private string _iD;
        private string _roleID;
        private string _UIEntitiesID;
        private string _accessPermissions;
        private UIEntities _UIEntityList;
        private AccessCode _enumAccessPermissionCode;


        /// <summary>
        /// AccessControlUIEntity Constructor
        /// </summary>
        public AccessControlUIEntity()
        {
            // Each new instance gets a fresh GUID string as its key, so unsaved rows already have
            // distinct IDs. CopyRecord replaces it when the record's ID is not DBNull.
            _iD = Guid.NewGuid().ToString();
        }

        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.DONT_DISPLAY, DisplayEditTypes.READ_ONLY)]
        [SymKeyField("ID")]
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

        [SymForeignKeyField("UIEntitiesID", typeof(UIEntities), "ItemName", "UIEntitiesID")]
        [SymDataField("UIEntitiesID", "UIEntitiesID", "Screen", true, 1, DisplayTypes.DISPLAY_TEXT, DisplayEditTypes.WRITE_CHECKBOX, .2)]
        public string UIEntitiesID
        {
            get
            {
                return _UIEntitiesID;
            }
            set
            {
                _UIEntitiesID = value;
                SetDirtyFlag("UIEntitiesID");
            }
        }

        [SymDataField("AccessPermissions", "AccessPermissions", "Access Permission(s)", true, 3, DisplayTypes.DONT_DISPLAY, DisplayEditTypes.READ_ONLY, .2)]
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

        [SymChildData("UIEntitiesID", typeof(UIEntities), "UIEntitiesID", "UIEntitiesID", typeof(UIEntities))]
        public UIEntities UIEntityList
        {
            // Framework code reads the SymChildData attribute for this property. The setter calls
            // no SetDirtyFlag, and CopyRecord never fills this list.
            get { return _UIEntityList; }
            set { _UIEntityList = value; }
        }

        /// <summary>
        /// This is a plain field whose setter calls no SetDirtyFlag. It is kept apart from the
        /// AccessPermissions string, and nothing in this class converts between the two.
        /// </summary>
        public AccessCode AccessPermissionCode
        {
            get
            {
                return _enumAccessPermissionCode;
            }
            set
            {
                _enumAccessPermissionCode = value;
            }
        }

        /// <summary>
        /// Copies the data from the IDataRecord object into the AccessControlUIEntity instance
        /// </summary>
        /// <param name="drec">IDataRecord object</param>
        /// <remarks>
        /// Used by framework code to initialize an AccessControlUIEntity instance.
        /// </remarks>
        public override void CopyRecord(IDataRecord drec)
        {
            // Any DBNull column is skipped, leaving the earlier value in place; for example, the
            // constructor's GUID survives if ID is DBNull. Each column is cast with (string), so a
            // non-string column throws InvalidCastException. The setters also call SetDirtyFlag
            // for every column that is copied.
            if (drec["ID"] != DBNull.Value)
            {
                this.ID = (string) drec["ID"];
            }
            if (drec["UIEntitiesID"] != DBNull.Value)
            {
                this.UIEntitiesID = (string) drec["UIEntitiesID"];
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
        /// Used by framework code to fill the parameters from an Access Control UIEntity object.
        /// </remarks>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter dparam in IParams)
            {
                // For example, @UIEntitiesID strips to UIEntitiesID and receives
                // this.UIEntitiesID. The switch leaves any parameter name outside its four cases
                // untouched.
                string paramname = dparam.ParameterName.Replace("@","");

                switch (paramname)
                {
                    case "ID":
                        dparam.Value = this.ID;
                        break;
                    case "UIEntitiesID":
                        dparam.Value = this.UIEntitiesID;
                        break;
                    case "RoleID":
                        dparam.Value = this.RoleID;
                        break;
                    case "AccessPermissions":
                        dparam.Value = this.AccessPermissions;
                        break;
                    
                }
                // Applied to every parameter after the switch. A null property, or an unmatched
                // parameter that still holds null, is sent as DBNull.Value.
                if (dparam.Value == null)
                    dparam.Value = DBNull.Value;
            }
        }
    }
}
