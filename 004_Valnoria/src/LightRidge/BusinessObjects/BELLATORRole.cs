/*
 * Maps the Roles table to BELLATORRole and collects roles in BELLATORRoles. A role gets a GUID ID
 * when created, links to a role type through RoleTypeID, and may name a parent role through
 * ParentRoleID. CopyRecord and SetData move the five column-backed properties between data
 * records, command parameters and the object; neither method touches AllowPeerSharing or
 * IsSuperUser. BELLATORRoles maps role IDs to roles as they are added. It can also filter roles by
 * role type and check whether any role names a given role as its parent.
 */
using System;
using System.Linq;

using System.Data;
namespace Valnoria.LightRidge.BusinessObjects
{
    using Valnoria.Globals.Enums;
    using Valnoria.BusinessObjects;

    // Put the SymDataTable attribute to specify that all the fields are mapped to corresponding columns
    [SymDataTable("Roles")]
    public class BELLATORRole : BaseObject
    {
        #region private member variables
        private string _iD;
        private string _roleTypeID;
        private string _roleName;
        private string _roleDescription;
        private string _parentRoleId;
        private BELLATORRoleTypes _roleTypes;
        private bool _bIsSuperUser;
        /// <summary>
        /// Peer sharing starts as true; _bIsSuperUser starts as false.
        /// </summary>
        private bool _allowAccessToPeers=true;
       
        #endregion
        /// <summary>
        /// The GUID gives a new role a key before it is ever saved; CopyRecord overwrites it
        /// whenever the record's ID column is not null.
        /// </summary>
        public BELLATORRole()
        {
            _roleTypes = new BELLATORRoleTypes();
            _iD = System.Guid.NewGuid().ToString(); 

        }

        #region Porperties public

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public string ID
        {
            get
            {
                return this._iD;
            }
            set
            {
                this._iD = value;
                SetDirtyFlag("ID");
            }
        }

        [SymForeignKeyField("RoleTypeID", typeof(BELLATORRoleTypes), "RoleType", "ID")]
        [SymDataField("RoleTypeID", "RoleTypeID", "Role Type", true, 1,
            DisplayTypes.DTY_CBOX, DisplayEditTypes.DET_CBOX)]
        public string RoleTypeID
        {
            get
            {
                return this._roleTypeID;
            }
            set
            {
                this._roleTypeID = value;
                SetDirtyFlag("RoleTypeID");
            }
        }

        [SymDataField("RoleName", "RoleName", "Role Name", true, 0,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_EDITABLE)]
        public string RoleName
        {
            get
            {
                return this._roleName;
            }
            set
            {
                this._roleName = value;
                SetDirtyFlag("RoleName");
            }
        }

        [SymDataField("RoleDescription", "RoleDescription", "Role Description", true, 2,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_EDITABLE)]
        public string RoleDescription
        {
            get
            {
                return this._roleDescription;
            }
            set
            {
                this._roleDescription = value;
                SetDirtyFlag("RoleDescription");
            }
        }
        [SymDataField("ParentRoleID", "ParentRoleID", "ParentRoleID", false, 3,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_CBOX)]
        public string ParentRoleID
        {
            get
            {
                return this._parentRoleId;
            }
            set
            {
                this._parentRoleId = value;
                SetDirtyFlag("ParentRoleID");
            }
        }

        /// <summary>
        /// Created empty in the constructor; unlike the column properties, the setter calls no
        /// SetDirtyFlag, and CopyRecord never fills it.
        /// </summary>
        [SymChildData("UID", typeof(BELLATORRoleTypes), "ID", "ID")]
        public BELLATORRoleTypes RoleType
        {
            get
            {
                return this._roleTypes;
            }
            set
            {
                this._roleTypes = value;
            }
        }

        /// <summary>
        /// Has no SymDataField attribute and is not read or written by CopyRecord or SetData, so
        /// the value lives only on the object.
        /// </summary>
        public bool AllowPeerSharing
        {
            get
            {
                return this._allowAccessToPeers;
            }
            set
            {
                this._allowAccessToPeers = value;
                SetDirtyFlag("AllowPeerSharing");
            }
        }
        /// <summary>
        /// Like AllowPeerSharing, it has no column attribute and is left out of CopyRecord and
        /// SetData.
        /// </summary>
        public bool IsSuperUser
        {
            get
            {
                return this._bIsSuperUser;
            }
            set
            {
                this._bIsSuperUser = value;
                SetDirtyFlag("IsSuperUser");
            }
        }

        #endregion

        /// <summary>
        /// Reads only ID, RoleTypeID, RoleName, RoleDescription and ParentRoleID. A DBNull column
        /// leaves the current value, so a null ID keeps the constructor's GUID, and each non-null
        /// column runs SetDirtyFlag through its setter.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
            {
                ID = (string)drec["ID"];
            }
            if (drec["RoleTypeID"] != System.DBNull.Value)
            {
                RoleTypeID = (string)drec["RoleTypeID"];
            }
            if (drec["RoleName"] != System.DBNull.Value)
            {
                RoleName = (string)drec["RoleName"];
            }
            if (drec["RoleDescription"] != System.DBNull.Value)
            {
                RoleDescription = (string)drec["RoleDescription"];
            }
            if (drec["ParentRoleID"] != System.DBNull.Value)
            {
                ParentRoleID = (string)drec["ParentRoleID"];
            }
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            // Loops through the passed in collection and sees if a column name
            // maps to a property name. If it does, sets the value
            string paramname;
            foreach (IDataParameter idp in IParams)
            {
                // Strips every '@', so "@RoleTypeID" matches the RoleTypeID case; names are
                // compared case-sensitively.
                paramname = idp.ParameterName.Replace("@", "");
                switch (paramname)
                {
                    case "ID":
                        idp.Value = ID;
                        break;
                    case "RoleTypeID":
                        idp.Value = RoleTypeID;
                        break;
                    case "RoleName":
                        idp.Value = RoleName;
                        break;
                    case "RoleDescription":
                        idp.Value = RoleDescription;
                        break;
                    case "ParentRoleID":
                        idp.Value = ParentRoleID;
                        break;


                }
                // Null properties and unmatched parameters without a value are sent as
                // DBNull.Value.
                if (idp.Value == null)
                    idp.Value = System.DBNull.Value;
            }

        }
    }

    public class BELLATORRoles : CustomCollection
    {
        // Added maps - useful for retrieving entities quickly
        private System.Collections.Hashtable RoleHash = new System.Collections.Hashtable();
        /// <summary>
        /// The map the ItemAdded handler fills and getRoleObjectForRoleID reads.
        /// </summary>
        private System.Collections.Hashtable RolesHash = new System.Collections.Hashtable();

        public BELLATORRoles()
            : base()
        {
            this.ItemType = typeof(BELLATORRole);
            this.ItemAdded += new System.EventHandler(this.BELLATORRoles_ItemAdded);
        }
        public new BELLATORRole this[int index]
        {
            get { return (BELLATORRole)base[index]; }
            set { base[index] = value; }
        }
        public new BELLATORRoles GetChanges()
        {
            return (BELLATORRoles)base.GetChanges();
        }
        /// <summary>
        /// The role is keyed by its ID at the moment it is added; when two roles share an ID, only
        /// the first one is mapped.
        /// </summary>
        private void BELLATORRoles_ItemAdded(Object sender, System.EventArgs e)
        {
            BELLATORRole role = sender as BELLATORRole;
            if (!RolesHash.Contains(role.ID))
                RolesHash.Add(role.ID, role);
        }
        /// <summary>
        /// Returns null for an unmapped ID; a null ID makes the Hashtable throw
        /// ArgumentNullException, which is caught and turned into null.
        /// </summary>
        public BELLATORRole getRoleObjectForRoleID(string sRoleID)
        {
            try
            {
                return (BELLATORRole)this.RolesHash[sRoleID];
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Scans the whole list and compares with string ==, which is ordinal and case-sensitive,
        /// so a null roleTypeID matches the roles whose RoleTypeID is null. Returns an empty
        /// collection, never null, when nothing matches.
        /// </summary>
        public BELLATORRoles GetRolesForRoleTypeID(string roleTypeID)
        {
            BELLATORRoles roles = new BELLATORRoles();
            foreach (BELLATORRole role in this)
            {
                if (role.RoleTypeID == roleTypeID)
                {
                    roles.Add(role);
                }
            }
            return roles;
        }
        /// <summary>
        /// Returns true as soon as any role has a ParentRoleID equal to roleID, meaning roleID has
        /// at least one child. For example, with A (parent null) and B (parent "A"),
        /// IsParentRole("A") is true and IsParentRole("B") is false. An empty collection gives
        /// false, and a null roleID matches any role without a parent.
        /// </summary>
        public bool IsParentRole(string roleID)
        {
            bool isParentRole = false;
            foreach (BELLATORRole role in this)
            {
                if (role.ParentRoleID == roleID)
                {
                    isParentRole = true;
                    break;
                }                
                else
                {
                    isParentRole = false;
                }
            }
            return isParentRole;
            
        }
    }
}
