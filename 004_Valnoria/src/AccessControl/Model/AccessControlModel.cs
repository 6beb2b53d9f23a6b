/*
 * Holds one user's access-control state: identity, role and role type, related user and role ID
 * strings, two flags, and lists of access-control rows and defined database and UI entities. The
 * class is a plain property bag with no logic of its own. Each property simply reads or writes its
 * backing field. AccessControlLayer.CreateAccessControlModel fills the two access-control lists
 * and resets most of the strings to empty.
 */
using System.ComponentModel;
using Valnoria.BusinessObjects;

namespace Valnoria.AccessControl.Model
{
    /// <summary>
    /// Datenklasse, die alle Datenbank Tabellen Instanzen enthält, die von ACL kontrolliert werden 
    /// </summary>
    public class AccessControlModel : CustomCollection
    {
        /// <summary>
        /// Static, except the user-accessible and ancestor lists: setting any other list through
        /// one instance changes it for every instance in the process.
        /// </summary>
        private static AccessControlDBEntities _AccessControlDBEntityList;
        /// <summary>
        /// Also static, so the UI access-control rows are shared by every instance in the same way
        /// as the DB rows.
        /// </summary>
        private static AccessControlUIEntities _AccessControlUIEntityList;
        /// <summary>
        /// These two lists are per instance and start as null. CreateAccessControlModel does not
        /// set them, so they stay null until they are assigned.
        /// </summary>
        private AccessControlDBEntities _AccessControlUserDBEntityList;
        private AccessControlDBEntities _AccessControlAncestorDBEntityList;
        /// <summary>
        /// The defined DB and UI entity lists are static too. They start as null and are shared by
        /// every instance.
        /// </summary>
        private static DBEntities _dbEntityList;
        private static UIEntities _uiEntityList;
        private string _userName;
        private string _userID;
        private string _roleID;
        private string _roleName;
        private string _roleTypeID;
        private string _roleType;
        private string _parentRoleIDList;
        private string _parentUserIDList;
        private bool _bIsSuperUser;
        private string _childUserIDList;
        private string _modePermission;
        /// <summary>
        /// This list starts as an empty string, while the other ID-list strings start as null until
        /// CreateAccessControlModel blanks them. That method leaves this one as it is.
        /// </summary>
        private string _memberUserIDList = "";
        /// <summary>
        /// Defaults to true, while IsSuperUser defaults to false. CreateAccessControlModel changes
        /// neither flag.
        /// </summary>
        private bool _bAllowPeerSharing = true;


        public AccessControlModel()
        {
            ItemType = typeof(AccessControlModel);
        }

        [Browsable(true)]
        public DBEntities DBEntitiesDefined
        {
            get
            {
                return _dbEntityList;
            }
            set
            {
                _dbEntityList = value;
            }
        }

        [Browsable(true)]
        public UIEntities UIEntitiesDefined
        {
            get
            {
                return _uiEntityList;
            }
            set
            {
                _uiEntityList = value;
            }
        }

        [Browsable(true)]
        public AccessControlDBEntities AccessControlDBEntityList
        {
            get
            {
                return _AccessControlDBEntityList;
            }
            set
            {
                _AccessControlDBEntityList = value;
            }
        }

        [Browsable(true)]
        public AccessControlDBEntities UserAccessibleDBEntities
        {
            get
            {
                return _AccessControlUserDBEntityList;
            }
            set
            {
                _AccessControlUserDBEntityList = value;
            }
        }

        [Browsable(true)]
        public AccessControlDBEntities AncestorDBEntities
        {
            get
            {
                return _AccessControlAncestorDBEntityList;
            }
            set
            {
                _AccessControlAncestorDBEntityList = value;
            }
        }

        [Browsable(true)]
        public AccessControlUIEntities AccessControlUIEntityList
        {
            get
            {
                return _AccessControlUIEntityList;
            }
            set
            {
                _AccessControlUIEntityList = value;
            }
        }

        [Browsable(true)]
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }

        [Browsable(true)]
        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                _userID = value;
            }
        }

        /// <summary>
        /// CreateAccessControlModel does not reset this string, so it stays null on a new model
        /// until it is set.
        /// </summary>
        [Browsable(true)]
        public string ModePermission
        {
            get
            {
                return _modePermission;
            }
            set
            {
                _modePermission = value;
            }
        }

        [Browsable(true)]
        public string UserRoleID
        {
            get
            {
                return _roleID;
            }
            set
            {
                _roleID = value;
            }
        }

        [Browsable(true)]
        public string UserRoleName
        {
            get
            {
                return _roleName;
            }
            set
            {
                _roleName = value;
            }
        }
        [Browsable(true)]
        public string UserRoleTypeID
        {
            get
            {
                return _roleTypeID;
            }
            set
            {
                _roleTypeID = value;
            }
        }

        [Browsable(true)]
        public string UserRoleType
        {
            get
            {
                return _roleType;
            }
            set
            {
                _roleType = value;
            }
        }

        /// <summary>
        /// Holds the ancestor role IDs as a single string with no parsing or splitting in this
        /// class. CreateAccessControlModel sets it to an empty string.
        /// </summary>
        [Browsable(true)]
        public string AncestorRolesID
        {
            get
            {
                return _parentRoleIDList;
            }
            set
            {
                _parentRoleIDList = value;
            }
        }

        /// <summary>
        /// The ancestor user IDs are also kept as one unparsed string, which
        /// CreateAccessControlModel resets to empty.
        /// </summary>
        [Browsable(true)]
        public string AncestorUserIDs
        {
            get
            {
                return _parentUserIDList;
            }
            set
            {
                _parentUserIDList = value;
            }
        }

        [Browsable(true)]
        public string MemberUserIDs
        {
            get
            {
                return _memberUserIDList;
            }
            set
            {
                _memberUserIDList = value;
            }
        }

        [Browsable(true)]
        public bool AllowPeerSharing
        {
            get
            {
                return _bAllowPeerSharing;
            }
            set
            {
                _bAllowPeerSharing = value;
            }
        }

        [Browsable(true)]
        public bool IsSuperUser
        {
            get
            {
                return _bIsSuperUser;
            }
            set
            {
                _bIsSuperUser = value;
            }
        }

        /// <summary>
        /// The descendant user IDs are kept as one string, which CreateAccessControlModel resets to
        /// empty.
        /// </summary>
        [Browsable(true)]
        public string DescendantUserIDs
        {
            get
            {
                return _childUserIDList;
            }
            set
            {
                _childUserIDList = value;
            }
        }
    }
}
