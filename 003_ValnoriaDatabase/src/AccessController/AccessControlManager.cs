#if DEBUG
#define TRACE
#endif

using System;
using System.Data.Odbc;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.Cryptography;
using Valnoria.Utils.HeaderDispatcher;
using System.Data.SqlClient;
using Valnoria.Globals;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.AccessControl;
using Valnoria.AccessControl.Model;


namespace Valnoria.Database.AccessController
{
	using Enums = Valnoria.Globals.Enums;
	/// <summary>
	/// Summary description for AccessControlManager.
	/// </summary>
	public class AccessControlManager: BaseObject
	{
#region private variables
		private static BELLATORRoles  _bellatorRoles = new BELLATORRoles();
		private static BELLATORRoleTypes _bellatorRoleTypes = new BELLATORRoleTypes();
		private static BELLATORUserRoleMappings _bellatorUserRoleMappings = new BELLATORUserRoleMappings();
		private static AccessControlDBEntities _objUsrAccessibleDBEntities = new AccessControlDBEntities();
		private static AccessControlDBEntities _objAncestorDBEntities = new AccessControlDBEntities();

		// Optimize2007 - Variable that stores the UserName
		private string _userName;

		// Optimize2007 - Variable that stores all comma separated values for
		// parent/user's role in one string, which can then be used to fetch
		// ALL user's associated to the roles stored in the parentRoleIDList
		// string
		private string _parentRoleID;

		// Optimize2007 - Variable that holds the comma separated paren role list
		// for the user logged in (or of the user whose Model is cached), 
		// can be used in PopulateCollection() to fetch all the records that
		// are stored in database, 
		// e.g PopulateCollection(customCollection, " WHERE RoleID IN ("+parentRoleIDList+")" );
		private string _parentRoleIDList;

		// Optimize2007 - database Manager, object..
		private DBManager _dbManager;

		// Optimize2007 - Variable to know if the object is initialized or not!!
		private bool _isInitialized=false;
#endregion

		// Optimize2007 - Constructor that takes the UserName string and the dbManager object..
		/// <summary>
		/// Parameterized Constructor for the AccessControlManager which takes in the
		/// string UserName and the DBmanager object.
		/// </summary>
		/// <param name="userName">The string name of user for which the Access control Model needs
		/// to be generated.</param>
		/// <param name="objDBManager">The DBManager Object to be given to the AccessControladmiNISTRATOR.</param>
		public AccessControlManager(string userName, DBManager objDBManager)
		{
			this._userName = userName; 

			this.Initialize(objDBManager);
						
			this._dbManager.PopulateCollection(_bellatorRoles, false);
			
			SetRoleIDForUser();
			
			SetParentRolesForUser();
			
			if(this._dbManager.AccessControlModel.AllowPeerSharing)
				SetMemberUsersForRole();

			this._dbManager.AccessControlModel.AncestorUserIDs = SetUserIDsForAncestorRoles();

			SetSuperUser();

			if(this._dbManager.AccessControlModel.IsSuperUser)
				this._dbManager.AccessControlModel.DescendantUserIDs = SetUserIDsForDescendantRoles();

			this._dbManager.AccessControlModel.UserName = userName;

		}

		/// <summary>
		/// Parameteried Constructor for Access control Manager.
		/// </summary>
		/// <param name="objDBManager">Database Manager object </param>
		public AccessControlManager(DBManager objDBManager)
		{
			this.Initialize(objDBManager);
		
		}

		/// <summary>
		/// This initialized the Accesscontrol Manager with the user name provided.
		/// If anything goes wrong, throws exceptions.
		/// </summary>
		/// <param name="userName"> The Username </param>
		public  void InitializeAccessControlManager(string userName)
		{ 
			this._userName = userName; 

			this._dbManager.PopulateCollection(_bellatorRoles, false);

			SetRoleIDForUser();

			SetParentRolesForUser();

			if(this._dbManager.AccessControlModel.AllowPeerSharing)
				SetMemberUsersForRole();

			this._dbManager.AccessControlModel.AncestorUserIDs = SetUserIDsForAncestorRoles();

			// Optimize2007 - 
			// Get the who is the super user who is the users super user if use is not the super user.
			// Fetch all the users under the user and each child role of the user.
			SetSuperUser();

			if(this._dbManager.AccessControlModel.IsSuperUser)
				this._dbManager.AccessControlModel.DescendantUserIDs = SetUserIDsForDescendantRoles();

			this._dbManager.AccessControlModel.UserName = userName;
		}

		/// <summary>
		/// This function is assumed to be called from within login control.
		/// its maintained in access controll service.
		/// </summary>
		/// <param name="sWhereClause"></param>
		/// <returns></returns>
		public  bool ValidateLogin( string sWhereClause)
		{
			BELLATORLogins objLogins = new BELLATORLogins();
			this._dbManager.PopulateCollection(objLogins, sWhereClause, false);
			
			//so only when the object is populated with evn 1 record it indicated that the username is valid.

			if(objLogins.Count > 0)
			{
				return true;
			}
			else
				return false;
		}

		public  bool ValidateLogin( string sUserName, string passWord)
		{
			BELLATORLogin objLogin = new BELLATORLogin();
			string stringToDecrypt = string.Empty;
			DateTime dtLogin;

			string sWhereClause = " WHERE UserName = '" + EscapeSqlValue(sUserName) + "'";

			this._dbManager.PopulateObject(objLogin, typeof(BELLATORLogin), sWhereClause); 

			if(objLogin.UserName == sUserName)
			{
				if(objLogin.IsLoggedIn == true)
				{
					dtLogin = objLogin.CurrentDateTime;
					TimeSpan tsCurrent = _dbManager.GetDBCurrentDateTime().Subtract(dtLogin);

					// Allow same user to login with same userID even if he is already logged in
					// but not prior to 30 seconds of his last login.
					if(tsCurrent.TotalSeconds < 30)
					{
						// Don't give the option of continue even if its 30 seconds
						// at max to the user only administrator is allowed to do that.
						if(objLogin.UserID != "1")
						{
							throw new Exception(BELLATORMessages.
								GetMessageString("SID_LOGIN_FAILED_SAME_USER"));
						}
						else
						{
							if(MessageBox.
								Show(BELLATORHeaderText.
								GetHeaderString("SID_SAME_LOGIN_WARNING") + " " + 
								BELLATORHeaderText.GetHeaderString("SID_CONTINUE"),
								BELLATORHeaderText.GetHeaderString("SID_WARNING") + "!",
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning) 
								== DialogResult.No)
							{
								throw new Exception(BELLATORMessages.
									GetMessageString("SID_SAME_LOGIN_WARNING"));
							}
						}
					}
				}
				RSA objRSA = null;
				try
				{
					System.Reflection.Assembly asm = System.Reflection.Assembly.GetAssembly(typeof(RSA));
					
					XmlDocument lclXMLDocument = null;
					using(Stream resStream = asm.GetManifestResourceStream("Fenvevel.Utils.PublicPrivateKey.xml"))
					{

						lclXMLDocument = new XmlDocument();
						lclXMLDocument.Load(resStream);
					}

					objRSA = new RSA();
					stringToDecrypt = objRSA.DecryptString(objLogin.PassWord, 1024, lclXMLDocument.InnerXml);
				}
				catch(System.Security.Cryptography.CryptographicException)
				{
					stringToDecrypt = string.Empty;
				}
				catch
				{
					// re-throw the exception, as the login will fail if the password is blank. and hence
					// nobody can login if the passord is not encrypted. 
					throw;
				}
				finally
				{
					if(objRSA != null)
						objRSA.Dispose();
				}

				// Should do a case sensitive comparison for the password as well!
				if(passWord.Equals(stringToDecrypt))
					return true;
				else
					return false;

			}
			else
				return false;
        }

		/// <summary>
		/// Toolkit needs to call the Initialize function before anything else is done.
		/// Because the Access control manager object will internally get the DBManager Object
		/// and initialize its DB objects and set UseRoleID in the Access control Model.
		/// It does not make any sense in populating the Access control model without setting the 
		/// user role id of the application user which will be done by this function.
		/// </summary>
		/// <param name="objDBManager">The DBManager object which will be used to initialize 
		/// the DB objects and to get the RoleID for the user.
		/// </param>
		/// <returns>
		public bool Initialize(DBManager objDBManager)
		{
			this._isInitialized = true;
			this._dbManager = objDBManager;

			return this._isInitialized;
		}

		/// <summary>
		/// This is the core function which will Populate the complete access control model for 
		/// super user/admin/normal user/sys admin
		/// </summary>
		public void PopulateAccessControlModel()
		{
		
			AccessControlUIEntities objAccessControlUIEntities = GetUIAccessControlModel();
		
			AccessControlDBEntities objAccessControlDBEntities = GetDBAccessControlModel();
			
			this._dbManager.AccessControlModel.AccessControlDBEntityList= objAccessControlDBEntities;
			this._dbManager.AccessControlModel.AccessControlUIEntityList = objAccessControlUIEntities;
		}

		/// <summary>
		/// Gets the UI Accesscontrol entities corresponding to the user.
		/// Either reads from the Accesscontrol Model cache or from the database
		/// depending on how it is initialized.
		/// </summary>
		/// <returns>
		public AccessControlUIEntities GetUIAccessControlModel()
		{
			if(this._dbManager.AccessControlModel.AccessControlUIEntityList.Count == 0)
			{
				AccessControlUIEntities objAccessControlUIEntities= new AccessControlUIEntities();
				
				this._dbManager.PopulateCollection(objAccessControlUIEntities, 
					" WHERE RoleID ='" +  this._dbManager.AccessControlModel.UserRoleID + "'", false);

				return objAccessControlUIEntities;
			}
			else
			{
				return this._dbManager.AccessControlModel.AccessControlUIEntityList;
			}
		}

		/// <summary>
		/// Gets the DB Accesscontrol entities corresponding to the user.
		/// Either reads from the Accesscontrol Model cache or from the database
		/// depending on how it is initialized.
		/// </summary>
		/// <returns>
		/// 
		public AccessControlDBEntities GetDBAccessControlModel()
		{
			AccessControlDBEntities objAccessControlDBEntities = new AccessControlDBEntities();
			AccessControlDBEntities objUsrAccessibleDBEntities = new AccessControlDBEntities();
			AccessControlDBEntities objAncestorDBEntities = new AccessControlDBEntities();

				// Optimize2007 - Store the DBEntities in a DBEntities object(too since this is new /update
				// to the application) such that it can be later used to get the associated DBEntity
				// for each AccessControlDBEntity Object.
				DBEntities objDBEntities = new DBEntities();

				// Optimize2007 - Store the UIEntities into a UIEntities object(too since this is new /update
				// to the application) such that it can be later used to Cache the UIEntites object which
				// will be used for creating the UIEntitites object which has the UIEntities for each
				// AccessControlUIEntitiy Object.
				UIEntities objUIEntities = new UIEntities();

				// The access to the DBEntiteis DB Object
				this._dbManager.PopulateCollection(objDBEntities, false);
				
				// The access to the UIEntities DB Object
				this._dbManager.PopulateCollection(objUIEntities, false);

				// References to the DBEntites table.

				// All DB Entites to which the user has access irrespective of the user is inheriting it
				// or has acquired it through its parent.
				
				if(this._dbManager.AccessControlModel.UserRoleID != "")
				this._dbManager.PopulateCollection(objUsrAccessibleDBEntities,
					" WHERE RoleID ='" +  this._dbManager.AccessControlModel.UserRoleID + "'", false);

				// DB Entites accessible to the user by inheriting it or by its parent..
				if(this._dbManager.AccessControlModel.AncestorRolesID != "")
				this._dbManager.PopulateCollection(objAncestorDBEntities, 
					" WHERE RoleID IN (" +  this._dbManager.AccessControlModel.AncestorRolesID + ")", false);

				// Cache the AccessControlDBEntities in the user Model.
				this._dbManager.AccessControlModel.DBEntitiesDefined = objDBEntities;
				this._dbManager.AccessControlModel.UIEntitiesDefined = objUIEntities;
				this._dbManager.AccessControlModel.AncestorDBEntities = objAncestorDBEntities;
				this._dbManager.AccessControlModel.UserAccessibleDBEntities = objUsrAccessibleDBEntities;
				
				// intenally calling the internal get db access control model to populate the
				// AccessControlDBEntities Object..
				objAccessControlDBEntities = 
					internalGetDBAccessControlModel(objDBEntities, objUsrAccessibleDBEntities, objAncestorDBEntities);

				return objAccessControlDBEntities;
			
		}

		/// <summary>
		/// This function is used for populating the DBAcccees Control model for the specified
		/// table which is passed in the input string table name..
		/// </summary>
		/// <param name="sTableName"></param>
		/// <returns></returns>
		public AccessControlDBEntities GetDBAccessControlModel(string sTableName)
		{
			AccessControlDBEntities objAccessControlDBEntities = new AccessControlDBEntities();
			AccessControlDBEntities objUsrAccessibleDBEntities = new AccessControlDBEntities();
			AccessControlDBEntities objAncestorDBEntities = new AccessControlDBEntities();
			
			// Optimize2007 - Store the DBEntities in a DBEntities object(too since this is new /update
			// to the application) such that it can be later used to get the associated DBEntity
			// for each AccessControlDBEntity Object.
			DBEntities objDBEntities = new DBEntities();
			DBEntity objDBEntity = new DBEntity();
			
			objDBEntity = 
				this._dbManager.AccessControlModel.DBEntitiesDefined.GetDBEntityFromName(sTableName);
			
			// if the table name is not in the DBEntities return an empty AccessControlDBEntities
			// object.
			if(objDBEntity == null)
				return objAccessControlDBEntities;

			// Add the selected DBEntity object to the DBEntites object.
			objDBEntities.Add(objDBEntity);

			
			objUsrAccessibleDBEntities = 
				this._dbManager.AccessControlModel.UserAccessibleDBEntities;
			objAncestorDBEntities = 
				this._dbManager.AccessControlModel.AncestorDBEntities;
			
			// intenally calling the internal get db access control model to populate the
			// AccessControlDBEntities Object..
			objAccessControlDBEntities = 
				internalGetDBAccessControlModel(objDBEntities, objUsrAccessibleDBEntities, objAncestorDBEntities);
			
			return objAccessControlDBEntities;
			
		}

		/// <summary>
		/// This function populates an non user specific DB object that are passed as a c# object
		/// with the access rights for the specified user.
		/// </summary>
		/// <param name="objDBAccessControlModel">The collection in which the model needs to be populated.</param>
		public void PopulateDBObjectWithAccessRights(object objDBAccessControlModel)
		{
			foreach(AccessControlDBEntity objAccessControlDBEntity in GetDBAccessControlModel())
				((CustomCollection)objDBAccessControlModel).Add(objAccessControlDBEntity);

		}

		/// <summary>
		/// This function populates an non user specific UI object that are passed as a c# object
		/// with the access rights for the specified user.
		/// </summary>
		/// <param name="objUIAccessControlModel">The collection in which the model needs to be populated.</param>
		public void PopulateUIObjectWithAccessRights(object objUIAccessControlModel)
		{
		
			foreach(AccessControlUIEntity objAccessControlUIEntity in GetUIAccessControlModel())
				((CustomCollection)objUIAccessControlModel).Add(objAccessControlUIEntity);
		
		}

		/// <summary>
		/// This function would used by the Pop Up forms which are not userspecific and hence 
		/// there are only two ways of accessing the DB entity for these forms.
		///	1. The end user is the SuperUser who has the complete authority on every DB Entity 
		/// 2. The user is exclusive and other users cannot modify his tableviz
		/// 
		/// </summary>
		public Enums.ACLDBRolesAssociated GetEntityAccessMode(string TableName)
		{
			AccessControlDBEntities objAccessControlDBEntities = new AccessControlDBEntities();
			objAccessControlDBEntities = GetDBAccessControlModel(TableName);
			
			// A table with no access rule for the user (unknown, or given to no role of the line)
			// has no association.
			if(objAccessControlDBEntities.Count == 0)
				return Enums.ACLDBRolesAssociated.None;

			return objAccessControlDBEntities[0].EntityAccessType;
		}

		/// <summary>
		/// This  function will set the roleID of the Access Control Manager based on the
		/// User Name that has been provided.
		/// </summary>
		public void SetRoleIDForUser()
		{
			
			BELLATORLogins objBELLATORLogins= new BELLATORLogins();
		
			this._dbManager.PopulateCollection(objBELLATORLogins, 
				" WHERE UserName='" + EscapeSqlValue(this._userName) + "'", false);

			foreach(BELLATORLogin objBELLATORLogin in objBELLATORLogins)
			{

				this._dbManager.AccessControlModel.UserID = objBELLATORLogin.UserID;
				this._dbManager.AccessControlModel.ModePermission = objBELLATORLogin.ModePermission;
				
				// Get the roleID that is mapped to this UserID
				
				BELLATORUserRoleMappings objBELLATORUserRoleMappings= new BELLATORUserRoleMappings();
				this._dbManager.PopulateCollection(objBELLATORUserRoleMappings,
					" WHERE UID='" + objBELLATORLogin.UserID.ToString(SymConverter.Culture) + "'", false);

				// User can inherit multiple roles..
				foreach(BELLATORUserRoleMapping objBELLATORUserRoleMapping in objBELLATORUserRoleMappings)
				{
					this._dbManager.AccessControlModel.UserRoleID= objBELLATORUserRoleMapping.RoleID;
					this._dbManager.AccessControlModel.UserRoleTypeID = 
						_bellatorRoles.getRoleObjectForRoleID(objBELLATORUserRoleMapping.RoleID).RoleTypeID;

					this._dbManager.AccessControlModel.AllowPeerSharing =
						_bellatorRoles.getRoleObjectForRoleID(objBELLATORUserRoleMapping.RoleID).AllowPeerSharing;

				}
			}
		}

		/// <summary>
		/// This function will also find out the user who are inheriting the user.
		/// </summary>
		public void SetMemberUsersForRole()
		{
			string memberUserIDs="";

			BELLATORUserRoleMappings objBELLATORUserRoleMappings = new BELLATORUserRoleMappings();
			// this would give the roles to which the accessiblility needs to be provided
			this._dbManager.PopulateCollection(objBELLATORUserRoleMappings, 
				" WHERE RoleID='" + this._dbManager.AccessControlModel.UserRoleID + "'", false);

			foreach (BELLATORUserRoleMapping objUserRole in objBELLATORUserRoleMappings)
			{
				// Dont add the same user
				// as no privilege can provided to the same user (already existed as we are populating
				// all the users who are on the same role as the user)
				if(this._dbManager.AccessControlModel.UserID == objUserRole.UID)
				{
					continue;
				}

				// if its the first user
				if( memberUserIDs == "")
					memberUserIDs = "'" + objUserRole.UID + "'";
				//otherwise
				else
					memberUserIDs = memberUserIDs + ",'" + objUserRole.UID + "'";

			}
			
			// populate the users also into the member user ids
			this._dbManager.AccessControlModel.MemberUserIDs = memberUserIDs;

		}

		/// <summary>
		/// This function finds out the users who are inheriting the particular user by privilege of the Role
		/// Inheritance.
		/// </summary>
		/// <returns>Complete list of the user id that which are comma separated, these values are
		/// required in the where clause </returns>
		public string SetUserIDsForAncestorRoles()
		{

				BELLATORUserRoleMappings  objBELLATORUserRoleMappings = new BELLATORUserRoleMappings();

			if(this._dbManager.AccessControlModel.AncestorRolesID == "")
				return "";
			//The below populate will return a list of users to whom the privilages are inherited
			//and has to be populated for..
			this._dbManager.PopulateCollection(objBELLATORUserRoleMappings, 
				" WHERE RoleID IN (" + this._dbManager.AccessControlModel.AncestorRolesID + ")", false);
			
			string ancestorUserIDs = "";

			foreach(BELLATORUserRoleMapping objUserRole in objBELLATORUserRoleMappings)
			{
				if(ancestorUserIDs == "")
					ancestorUserIDs = "'" + objUserRole.UID + "'";
				else
					ancestorUserIDs = ancestorUserIDs + ", '" + objUserRole.UID + "'";
			}


			return ancestorUserIDs;

		}
		
		/// <summary>
		///  This funcion initializes the Role ID's of the parent roles. The member varaible parentRoleID
		///  which represents the current logged in users' role is in this fucntion assigned to another 
		///  variable so that it can keep looping till the top role and store all the RoleID's of the Ancestors
		///  assocaited with it. These RoleID's are stored in comma seperated strings which is then concatenated 
		///  with the logged in users' role ID.
		/// </summary>		
		public void SetParentRolesForUser()
		{
			// Assign the current users role id to the parentRoleID variable,
			// This variable is used to loop through the parent roles.
			this._parentRoleID = this._dbManager.AccessControlModel.UserRoleID;
			this._parentRoleIDList = "";

			// Collect the parent role IDs.
			getParentRoles();

			if(this._dbManager.AccessControlModel.AllowPeerSharing)
			{
				if(this._parentRoleIDList =="")
					this._parentRoleIDList = "'"+ this._dbManager.AccessControlModel.UserRoleID + "'";
				else
					this._parentRoleIDList = this._parentRoleIDList + ",'" + this._dbManager.AccessControlModel.UserRoleID + "'";
			}
			
			this._dbManager.AccessControlModel.AncestorRolesID = this._parentRoleIDList;

		}

		/// <summary>
		/// This function finds out the users who are inheriting the particular user by privilege of the Role
		/// Inheritance.
		/// </summary>
		/// <returns>Complete list of the user id that which are comma separated, these values are
		/// required in the where clause </returns>
		public string SetUserIDsForDescendantRoles()
		{
			BELLATORRole objBELLATORRole = _bellatorRoles.getRoleObjectForRoleID("1");
			string currentRoleTypeID = "";

			if(objBELLATORRole != null)
			{
				currentRoleTypeID = objBELLATORRole.RoleTypeID;

				BELLATORRoles objBELLATORRoles = _bellatorRoles.GetRolesForRoleTypeID(currentRoleTypeID);

				string descendantRoles = "";

				foreach(BELLATORRole objRole in objBELLATORRoles)
				{
					if(descendantRoles == "")
						descendantRoles = "'" + objRole.ID + "'";
					else
						descendantRoles = descendantRoles + ", '" + objRole.ID + "'";
				}

				BELLATORUserRoleMappings  objBELLATORUserRoleMappings = new BELLATORUserRoleMappings();


				//The below populate will return a list of users to whom the privilages are inherited
				//and has to be populated for..
				this._dbManager.PopulateCollection(objBELLATORUserRoleMappings, 
					" WHERE RoleID IN (" + descendantRoles + ")", false);
				
				string descendantUserIDs = "";
				
				foreach(BELLATORUserRoleMapping objUserRole in objBELLATORUserRoleMappings)
				{
					// Avoid the same user to be populated in the decendant lists
					// this user will also be a user from the same role type but he
					// cannot give priviledes to hiself.
					if(this._dbManager.AccessControlModel.UserID == objUserRole.UID)
					{
						continue;
					}

					if(descendantUserIDs == "")
						descendantUserIDs = "'" + objUserRole.UID + "'";
					else
						descendantUserIDs = descendantUserIDs + ", '" + objUserRole.UID + "'";
				}


				return descendantUserIDs;

			}
			return null;
		}

		#region Helper Functions..

		/// <summary>
		/// Doubles the single quotes of a value that is placed inside a quoted SQL literal.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// This function will fetch all the parent user roles recursively, this process will be
		/// carried out till the role id has been exhausted.
		/// </summary>
		/// <returns> if process completions successfull</returns>
		private bool getParentRoles()
		{
			BELLATORRole objBELLATORRole = _bellatorRoles.getRoleObjectForRoleID(this._parentRoleID);

			if(objBELLATORRole != null)
			{
				if(this._parentRoleID == objBELLATORRole.ParentRoleID)
					return false;

				if(this._parentRoleIDList =="")
					this._parentRoleIDList = "'"+ objBELLATORRole.ParentRoleID + "'";
				else
					this._parentRoleIDList = this._parentRoleIDList + ",'" + objBELLATORRole.ParentRoleID + "'";

				this._parentRoleID = objBELLATORRole.ParentRoleID;
				if(!getParentRoles())
					return false;
			}
			return true;
		}

		/// <summary>
		/// This function does not refer to the database, it would be used if the application
		/// wants to populate an specific DB entity of all the DBEntites , It would be used
		/// to populate the Access Model for After - UPdate Datong Calendar application wherein
		/// moreover the user cannot have the privilege to modify someone else's viewz.
		/// it populates the model for the DB entities which are passed in.
		/// </summary>
		/// <param name="objDBEntities">The DB entities for which the rights needs to be acquired.</param>
		/// <param name="objUsrAccessibleDBEntities">The DB entities accessible by the user's role.</param>
		/// <param name="objAncestorDBEntities">The DB entities accessible by the ancestor roles.</param>
		/// <returns>
		private AccessControlDBEntities internalGetDBAccessControlModel(DBEntities objDBEntities,
			AccessControlDBEntities objUsrAccessibleDBEntities, AccessControlDBEntities objAncestorDBEntities)
		{

			AccessControlDBEntities objAccessControlDBEntities = new AccessControlDBEntities();
			AccessControlDBEntities objUsrAccessibleDBEntity = new AccessControlDBEntities();
			AccessControlDBEntities objAncestorDBEntity = new AccessControlDBEntities();


			foreach (DBEntity objDBEntity in objDBEntities)
			{
				// Optimize2007 - Yipee !! Better to use arraylist, as :
				// objUsrAccessibleDBEntities is a CustomCollection, and contains all the records that has been 
				// populated with the ACLInfo table, and using AccessControlDBEntities specific function to return
				// a ACLDBEntities object that is a subset of the objUsrAccessibleDBEntities.
				objUsrAccessibleDBEntity = objUsrAccessibleDBEntities.getACDBEntitiesForDBEntityID(objDBEntity.DBEntitiesID);
				objAncestorDBEntity = objAncestorDBEntities.getACDBEntitiesForDBEntityID(objDBEntity.DBEntitiesID);
				
				if(objDBEntity.UserSpecific)
				{
					AccessControlDBEntity objAccessControlDBEntity = new AccessControlDBEntity();
					objAccessControlDBEntity.RoleID = this._dbManager.AccessControlModel.UserRoleID;
					objAccessControlDBEntity.DBEntitiesID = (objDBEntity.DBEntitiesID);
					objAccessControlDBEntity.EntityAccessType = Enums.ACLDBRolesAssociated.NonChildRoles;
					objAccessControlDBEntities.Add(objAccessControlDBEntity);
				}
				else if(objAncestorDBEntity.Count > 0 && objUsrAccessibleDBEntity.Count > 0)
				{
					objUsrAccessibleDBEntity[0].EntityAccessType = Enums.ACLDBRolesAssociated.AllRoles;
					objAccessControlDBEntities.Add(objUsrAccessibleDBEntity[0]);
				}
				else if(objUsrAccessibleDBEntity.Count > 0 && objAncestorDBEntity.Count == 0)
				{
					objUsrAccessibleDBEntity[0].EntityAccessType = Enums.ACLDBRolesAssociated.NonChildRoles;
					objAccessControlDBEntities.Add(objUsrAccessibleDBEntity[0]);
				}
				else if(objUsrAccessibleDBEntity.Count == 0 && objAncestorDBEntity.Count > 0)
				{
					objAncestorDBEntity[0].EntityAccessType = Enums.ACLDBRolesAssociated.ChildRoles;
					objAccessControlDBEntities.Add(objAncestorDBEntity[0]);
				}
			}
			return objAccessControlDBEntities;
		}


		//This private function find out whether the user is an super user.
		private void SetSuperUser()
		{
			BELLATORRole objBELLATORRole = _bellatorRoles.getRoleObjectForRoleID(this._parentRoleID);
			
			if(objBELLATORRole != null)
			{
				if(this._dbManager.AccessControlModel.UserID == "1" && this._dbManager.AccessControlModel.UserRoleID == "1")
				{
					objBELLATORRole.IsSuperUser = true;
				}
				this._dbManager.AccessControlModel.IsSuperUser = objBELLATORRole.IsSuperUser;
			}
		}

		#endregion

		#region Overriden Functions
		public override void SetData(IDataParameterCollection IParams)
		{
            
		}

		public override void CopyRecord(System.Data.IDataRecord drec)
		{
		
		}
		#endregion

	}

}
