/*
 * Builds the access-control model held by this layer. CreateAccessControlModel makes fresh, empty
 * DB and UI access-control collections and attaches them to Model. It then blanks the user and
 * role strings and returns the same Model instance that the Model property exposes.
 */
using System.Data;
using System.ComponentModel;

using Valnoria.BusinessObjects;
using Valnoria.Globals;

using Valnoria.AccessControl.Model;

namespace Valnoria.AccessControl
{
    public class AccessControlLayer:BaseObject
    {
        private AccessControlModel _objACM = new AccessControlModel();

        public AccessControlLayer()
        {
        }

        /// <summary>
        /// The returned object is the layer's own Model, not a copy, so the caller's changes show
        /// through Model. The two list properties are backed by static fields, so assigning them
        /// replaces the lists for every AccessControlModel in the process. MemberUserIDs,
        /// ModePermission, both flags and the user-accessible and ancestor lists keep their current
        /// values.
        /// </summary>
        public CustomCollection CreateAccessControlModel()
        {
            CustomCollection objCollUI = (CustomCollection)this.CreateUIAccessControlModel();
            CustomCollection objCollDB = (CustomCollection)this.CreateDBAccessControlModel();

            this.Model.AccessControlDBEntityList = (AccessControlDBEntities)objCollDB;
            this.Model.AccessControlUIEntityList = (AccessControlUIEntities)objCollUI;
            this.Model.AncestorRolesID = "";
            this.Model.UserID = "";
            this.Model.UserName = "";
            this.Model.UserRoleID = "";
            this.Model.UserRoleName = "";
            this.Model.UserRoleType = "";
            this.Model.UserRoleTypeID = "";
            this.Model.AncestorUserIDs = "";
            this.Model.DescendantUserIDs = "";

            return this.Model;
        }

        public object CreateUIAccessControlModel()
        {
            return new AccessControlUIEntities();
        }

        public object CreateDBAccessControlModel()
        {
            return new AccessControlDBEntities();
        }

        public override void CopyRecord(IDataRecord drec)
        {
            
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            
        }

        [Browsable(true)]
        public AccessControlModel Model
        {
            get
            {
                return _objACM;
            }
            set
            {
                _objACM = value;
            }
        }
    }
}
