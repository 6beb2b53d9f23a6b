/*
 * Maps the UserRoleMapping table, where each row links a login's UserID (stored as UID) to a role
 * ID, and collects such rows in BELLATORUserRoleMappings. CopyRecord and SetData move the three
 * columns between data records, parameters and the object. The collection keeps no index map, so
 * both of its lookups scan the list. One lookup returns the first mapping for a user, the other
 * every mapping for a role.
 */
using System;
using System.Data;
namespace Valnoria.LightRidge.BusinessObjects
{
    using Valnoria.Globals.Enums;
    using Valnoria.BusinessObjects;

    // Put the SymDataTable attribute to specify that all the fields are mapped to corresponding columns
    [SymDataTable("UserRoleMapping")]
    public class BELLATORUserRoleMapping : BaseObject
    {
        #region private member variables
        private string _ID;
        private string _userId;
        private string _roleId;
        private BELLATORRoles _roles;
        
        #endregion
        /// <summary>
        /// The Role collection starts empty; ID, UID and RoleID start null, since no key is
        /// generated.
        /// </summary>
        public BELLATORUserRoleMapping()
        {
            _roles = new BELLATORRoles();
        }

        #region Porperties public

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public string ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
                SetDirtyFlag("ID");
            }
        }

        /// <summary>
        /// UID holds the login's UserID; the foreign key shows UserName from BELLATORLogins as the
        /// display text.
        /// </summary>
        [SymForeignKeyField("UID", typeof(BELLATORLogins), "UserName", "UserID")]
        [SymDataField("UID", "UID", "User Name", true, 1,
            DisplayTypes.DTY_CBOX, DisplayEditTypes.DET_CBOX)]
        public string UID
        {
            get
            {
                return this._userId;
            }
            set
            {
                this._userId = value;
                SetDirtyFlag("UID");
            }
        }

        [SymForeignKeyField("RoleID", typeof(BELLATORRoles), "RoleName", "ID")]
        [SymDataField("RoleID", "RoleID", "Role Name", true, 2,
            DisplayTypes.DTY_CBOX, DisplayEditTypes.DET_CBOX)]
        public string RoleID
        {
            get
            {
                return this._roleId;
            }
            set
            {
                this._roleId = value;
                SetDirtyFlag("RoleID");
            }
        }

        /// <summary>
        /// Created empty in the constructor; its setter calls no SetDirtyFlag, and CopyRecord and
        /// SetData never touch it.
        /// </summary>
        [SymChildData("RoleID", typeof(BELLATORRoles), "ID", "ID")]
        public BELLATORRoles Role
        {
            get
            {
                return this._roles;
            }
            set
            {
                this._roles = value;
            }
        }

        #endregion

        /// <summary>
        /// A DBNull column leaves the property unchanged, and each non-null column is cast to
        /// string and goes through its setter's SetDirtyFlag.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
            {
                ID = (string)drec["ID"];
            }
            if (drec["UID"] != System.DBNull.Value)
            {
                UID = (string)drec["UID"];
            }
            if (drec["RoleID"] != System.DBNull.Value)
            {
                RoleID = (string)drec["RoleID"];
            }
           
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            // Loops through the passed in collection and sees if a column name
            // maps to a property name. If it does, sets the value
            string paramname;
            foreach (IDataParameter idp in IParams)
            {
                // Strips every '@', so "@UID" matches the UID case; matching is case-sensitive.
                paramname = idp.ParameterName.Replace("@", "");
                switch (paramname)
                {
                    case "ID":
                        idp.Value = ID;
                        break;
                    case "UID":
                        idp.Value = UID;
                        break;
                    case "RoleID":
                        idp.Value = RoleID;
                        break;


                }
                // Null properties and unmatched parameters without a value are sent as
                // DBNull.Value.
                if (idp.Value == null)
                    idp.Value = System.DBNull.Value;
            }

        }
    }
    /// <summary>
    /// Unlike the other collections here, it attaches no ItemAdded handler and keeps no Hashtable,
    /// so each lookup costs a full scan.
    /// </summary>
    public class BELLATORUserRoleMappings : CustomCollection
    {
        public BELLATORUserRoleMappings()
            : base()
        {
            this.ItemType = typeof(BELLATORUserRoleMapping);
        }
        public new BELLATORUserRoleMapping this[int index]
        {
            get { return (BELLATORUserRoleMapping)base[index]; }
            set { base[index] = value; }
        }
        public new BELLATORUserRoleMappings GetChanges()
        {
            return (BELLATORUserRoleMappings)base.GetChanges();
        }
        /// <summary>
        /// Returns the first mapping whose UID equals userId, or null when none does. A user with
        /// several roles gets only the earliest mapping in list order.
        /// </summary>
        public BELLATORUserRoleMapping GetUserRoleMappingForUserId(string userId)
        {
            BELLATORUserRoleMapping mapping = null;

            foreach (BELLATORUserRoleMapping candidate in this)
            {
                if (candidate.UID == userId)
                {
                    mapping = candidate;
                    break;

                }
            }
            return mapping;
        }
        /// <summary>
        /// Gathers every mapping for the role into a new collection, which is empty when none
        /// match. For example, three mappings with RoleIDs R1, R2 and R1 give two results for R1.
        /// </summary>
        public BELLATORUserRoleMappings GetUserRoleMappingForRoleId(string roleId)
        {
            BELLATORUserRoleMappings mappings = new BELLATORUserRoleMappings();

            foreach (BELLATORUserRoleMapping mapping in this)
            {
                if (mapping.RoleID == roleId)
                {
                    mappings.Add(mapping);
                    
                }
            }
            return mappings;
        }

    }
}
