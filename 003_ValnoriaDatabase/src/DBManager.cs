/*
 * Maps attribute-annotated business objects and typed collections onto database tables: it reads
 * rows into them and writes out their pending inserts, updates and deletes. Each constructor first
 * sets up a DataAdapter and then a QueryManager built on it, and every later call goes through the
 * QueryAdapter that QueryManager returns for an object's type; that adapter's commands are filled
 * from the object and run by the DataAdapter. Reads append a user-ID filter taken from the
 * AccessControlModel that Login fills. Writes put a user ID into the user column, taken either
 * from that model or from UserID while SessionUserInfoObj.IgnoreUserID is true. Writes also
 * recurse into complex fields and into change-tracked child collections. BeginTransaction,
 * CommitTransaction and RollbackTransaction work on the adapter's connection and the transaction
 * stored on it.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Data;
using System.Data.SqlClient;
using Valnoria.BusinessObjects;
using Valnoria.Database.AccessController;
using Valnoria.AccessControl;
using Valnoria.AccessControl.Model;
using Valnoria.Utils;
using Valnoria.Utils.TimerUtils;
using Valnoria.Utils.MessageLogger;
using System.Diagnostics;
using Valnoria.Globals;
using Valnoria.LightRidge.Options;
using Valnoria.Globals.Enums;

/// <summary>
/// This file of the project will be taken out and packaged as a
/// Database Manager DLL which will be implementing various Events
/// and Methods exposed to the Client program
/// </summary>
namespace Valnoria.Database
{
    /// <summary>
    /// DB Manager Class
    /// This Class would be providing Database Abstraction
    /// </summary>
    public class DBManager
    {
        /// <summary>
        /// Backs DatabaseInfo. The DBInfo constructors set it, and RunDQSP reads its server,
        /// database and credential fields to build a separate SQL Server connection string.
        /// </summary>
        private Valnoria.LightRidge.Options.DBOptions.DBInfo _dbInfo;

        // declare the variables
        private DataAdapter _dataAdapter;

        /// <summary>
        /// Created only when Login succeeds; its one use here is to produce the AccessControlModel
        /// instance.
        /// </summary>
        private AccessControlLayer _objAccessControlLayer;
        /// <summary>
        /// Created at the start of every Login call, before the password is checked, so it exists
        /// after a failed login too. Reads use it to look up a table's entity access type, and that
        /// lookup is skipped while it is still null.
        /// </summary>
        private Valnoria.Database.AccessController.AccessControlManager _objAccessControlManager;
        /// <summary>
        /// Built on the DataAdapter and shared by every read and write. It returns one QueryAdapter
        /// per type, and the commands stored on that adapter are reused from call to call.
        /// </summary>
        private QueryManager _queryManager;
        /// <summary>
        /// Its IgnoreUserID flag decides whether SetUserID writes the logged-in user's ID or the
        /// explicit UserID.
        /// </summary>
        private SessionUserInfo _sessionUserInfo;
        /// <summary>
        /// Explicit user ID passed to the userID overloads of CommitObject and CommitCollection.
        /// SetUserID reads it only while IgnoreUserID is true.
        /// </summary>
        private string _userID;

        /// <summary>
        /// Cache of constructor delegates, one per item type. internalPopulateCollection builds
        /// each delegate once with a DynamicMethod, so later rows of that type are created without
        /// reflection. Entries stay for the life of this manager.
        /// </summary>
        private Dictionary<Type, GenericDel> dict = new Dictionary<Type, GenericDel>();

        #region Constructor

        /// <summary>
        /// Set only by Initialize; nothing else in this class reads it.
        /// </summary>
        private bool _isInitialized = false;

        /// <summary>
        /// Builds a manager from options data. The DataAdapter must be initialized before the
        /// QueryManager is created on top of it, and an invalid configuration throws so that no
        /// half-built manager is handed out.
        /// </summary>
        public DBManager(Valnoria.LightRidge.Options.DBOptions.DBInfo dbInf)
        {
            // Stored first so that RunDQSP can later build its own connection from these settings.
            DatabaseInfo = dbInf;

            // Populate datadapter
            this._dataAdapter = new DataAdapter();

            // Initialized both checks and applies the configuration. A false result aborts
            // construction with an exception.
            if (this._dataAdapter.Initialized(dbInf) == false)
            {
                throw new Exception("Invalid Database Configuration in Options file!");
            }

            // after initializing, populate query manager
            this._queryManager = new QueryManager(this._dataAdapter);

            // Each manager has its own session info object, which the commit methods switch
            // between user-ID modes.
            this._sessionUserInfo = new SessionUserInfo();

            // after initialization check whether every object is set; else throw exception
            if (this.Initialize() == false)
                throw new Exception("Check DB Connection String in Options file!");
        }

        /// <summary>
        /// Constructor
        /// Database Manager
        /// </summary>
        public DBManager(string connectStr)
        {
            // Populate datadapter
            this._dataAdapter = new DataAdapter();

            //perform a validation on connection string
            this._dataAdapter.Initialized(connectStr);

            // after initializing, populate query manager
            this._queryManager = new QueryManager(this._dataAdapter);

            // This constructor never sets DatabaseInfo, and RunDQSP reads DatabaseInfo's fields,
            // so assign DatabaseInfo before calling RunDQSP on a manager built this way.
            this._sessionUserInfo = new SessionUserInfo();

            // Initialize only sets the flag, so its result here carries no information.
            this.Initialize();
        }

        /// <summary>
        /// Login-only variant. InitializedLoginDatabase reports a problem as text instead of a
        /// bool: an empty string means success, and any other text becomes the message of the
        /// exception thrown.
        /// </summary>
        public DBManager(Valnoria.LightRidge.Options.DBOptions.DBInfo dbInf, bool onlyForLogin)
        {
            DatabaseInfo = dbInf;
            // Populate datadapter
            this._dataAdapter = new DataAdapter();

            // The bool argument is never read; choosing this overload is what selects the
            // login-database initialization.
            string loginError = this._dataAdapter.InitializedLoginDatabase(dbInf);

            if (loginError != "")
            {
                // Construction stops here, before the QueryManager and SessionUserInfo exist.
                throw new Exception(loginError);
            }

            // after initializing, populate query manager
            this._queryManager = new QueryManager(this._dataAdapter);

            // As in the other constructors, the session info is created before Initialize so the
            // commit methods can use it at once.
            this._sessionUserInfo = new SessionUserInfo();

            // after initialization check whether every object is set; else throw exception
            if (this.Initialize() == false)
                throw new Exception("Check DB Connection String in Options file!");
        }


        /// <summary>
        /// Marks the DBManager as initialized.
        /// </summary>
        public bool Initialize()
        {
            // There is no condition, so Initialize always returns true.
            this._isInitialized = true;

            return this._isInitialized;
        }

        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Widely called function Executes Insert, Update
        /// and Delete Queries but does not commit
        /// This function should be called within BeginTransaction
        /// and RollBackTransaction or CommitTransaction
        /// </summary>
        public void ExecuteObject(object obj)
        {
            // ObjectState is read by reflection, so any object exposing that property can be
            // passed in. This read sits outside the try, so a missing property or a null obj
            // throws straight to the caller instead of being recorded on the object.
            DBOperation objectState = (Valnoria.Globals.Enums.DBOperation)obj.GetType().GetProperty("ObjectState").GetValue(obj, null);

            try
            {
                // Only NEW, DIRTY and DELETED lead to a database call; READ and any other state
                // fall through the switch and nothing is executed.
                switch (objectState)
                {
                    case DBOperation.NEW: // Valnoria.Globals.Enums.DBOperation.NEW

                        InsertObject(obj);

                        break;
                    case DBOperation.DIRTY: // Valnoria.Globals.Enums.DBOperation.DIRTY

                        // by default Update query is built. setup Update query params
                        QueryAdapter queryAdapterObjectDirty = this._queryManager.GetQueryAdapterObject(obj.GetType());

                        // Builds an update command from this object's own list of changed column
                        // names and the type's query dictionary, so only those columns go into
                        // this update.
                        IDbCommand cmdDirty = this._queryManager.CreateUpdateCommand(((BaseObject)obj).ArrListUpdatedColNames, queryAdapterObjectDirty.QueryDict);

                        // reassign command
                        queryAdapterObjectDirty.UpdateCommand = cmdDirty;

                        // The command has to be stored on the shared QueryAdapter first, because
                        // UpdateObject takes its command from the adapter, not from a parameter.
                        // The adapter is cached per type, so this command stays there until the
                        // next update of the same type replaces it.
                        UpdateObject(obj);

                        break;
                    case DBOperation.DELETED: // Valnoria.Globals.Enums.DBOperation.DELETED

                        DeleteObject(obj);

                        break;
                }
            }
            catch (Exception tmpEx)
            {
                // Errors are recorded on the object instead of being rethrown, so callers must
                // check HasError and ErrMsg. InsertObject and UpdateObject catch their own command
                // failures, so this mainly catches errors from DeleteObject and from the
                // complex-field and child-record steps.
                obj.GetType().GetProperty("HasError").SetValue(obj, true, null);
                obj.GetType().GetProperty("ErrMsg").SetValue(obj, tmpEx.Message, null);

                // The parent, when there is one, is marked too, so a failure in a nested object is
                // visible from the object that owns it.
                object objPO = obj.GetType().GetProperty("Parent").GetValue(obj, null);
                if (objPO != null) objPO.GetType().GetProperty("HasError").SetValue(objPO, true, null);
            }
        }

        /// <summary>
        /// Populates the Collection with Objects of the
        /// appropriate type (Class of Collection's Item Type)
        /// </summary>
        public bool PopulateCollection(object collectionObject)
        {
            // No filter, no child loading, ACL filtering on. Every overload ends up in
            // internalPopulateCollection.
            return internalPopulateCollection(collectionObject, "", false, false);
        }

        /// <summary>
        /// Populates the Collection with Objects of the
        /// appropriate type (Class of Collection's Item Type)
        /// </summary>
        public bool PopulateCollection(object collectionObject, bool recursive)
        {
            // recursive true also loads SymChildData collections for each row, level after level.
            return internalPopulateCollection(collectionObject, "", recursive, false);
        }

        /// <summary>
        /// Populates the Collection with Objects of the
        /// appropriate type (Class of Collection's Item Type)
        /// This method causes Collection Objects to check the ACL
        /// </summary>
        public bool PopulateCollection(object collectionObject, string whereClause)
        {
            // whereClause is appended directly to the type's select statement, so it must begin
            // with a space and WHERE, for example " WHERE Code = 'A'".
            return internalPopulateCollection(collectionObject, whereClause, false, false);
        }

        /// <summary>
        /// Populates the Collection with Objects of the
        /// appropriate type (Class of Collection's Item Type)
        /// This method causes Collection Objects to check the ACL
        /// </summary>
        public bool PopulateCollection(object collectionObject, string whereClause, bool recursive)
        {
            // Same filter rules as above, with optional loading of child collections.
            return internalPopulateCollection(collectionObject, whereClause, recursive, false);
        }

        /// <summary>
        /// Populates the Collection with Objects of the
        /// appropriate type (Class of Collection's Item Type)
        /// User ignoreACL = true for causing Collection Objects not to check the ACL
        /// </summary>
        public bool PopulateCollection(object collectionObject, string whereClause, bool recursive, bool ignoreACL)
        {
            // ignoreACL true skips both the user-ID row filter and the per-row ReadOnlyAccess
            // check.
            return internalPopulateCollection(collectionObject, whereClause, recursive, ignoreACL);
        }

        /// <summary>
        /// Fills one existing BaseObject with the rows that match whereClause; each row read is
        /// passed to CopyRecord on that same object. It returns false when the type has no
        /// SymDataTableAttribute or when any exception occurs. Unlike internalPopulateCollection,
        /// it always loads child collections.
        /// </summary>
        public bool PopulateObject(object targetObject, Type type, string whereClause)
        {
            try
            {
                // initialize variables
                string selectQuery = "";

                // The table name is needed only for the entity access lookup below. A type without
                // SymDataTableAttribute returns false before any query runs.
                string tableName = "";

                // determine Table Name [BEGIN]
                SymDataTableAttribute[] SymDataTables =
                    (SymDataTableAttribute[])type.GetCustomAttributes(
                        typeof(SymDataTableAttribute), true);

                // Inherited attributes count, and only the first one found is used.
                if (SymDataTables.Length > 0)
                {
                    tableName = SymDataTables[0].TableName;
                }
                else
                {
                    return false;
                }

                // determine Table Name [END]

                // get select query from query manager (for type of the object being populated)
                // fix query to get records for one object
                QueryAdapter qa = this._queryManager.GetQueryAdapterObject(type);

                // The base select statement comes from the type's cached QueryAdapter; the filters
                // below are appended to it as text.
                selectQuery = qa.SelectQuery;

                if (whereClause != "" && whereClause != null)
                {
                    // On SQL Server the literals true and false in the clause become 1 and 0, so "
                    // WHERE Active = true" turns into " WHERE Active = 1". The replacement is
                    // plain, case-sensitive text substitution, so it also changes those letters
                    // wherever they appear inside quoted values or names.
                    if (_dataAdapter.CurrentDBType == DBType.Sql)
                    {
                        // for false, change it to 0
                        whereClause = whereClause.Replace("false", "0");
                        whereClause = whereClause.Replace("true", "1");
                    }

                    // The caller's clause is now part of selectQuery; from here on whereClause is
                    // reused to hold only the ACL fragment.
                    selectQuery += whereClause;
                }


                // Concat userIDs to WhereClause for populating
                QueryDictionary qd1 = qa.QueryDict;

                // Only types that declare a SymUserFieldAttribute property get the owner filter
                // and the per-row ReadOnlyAccess check.
                List<AttributeInfoObject> oSymUserFieldAttributeList1 = qd1.Get(typeof(SymUserFieldAttribute));

                if (oSymUserFieldAttributeList1 != null && oSymUserFieldAttributeList1.Count > 0)
                {
                    // userIDs collects quoted IDs separated by commas. Either flag being set means
                    // the list holds more than one ID, which selects IN instead of equality below.
                    string userIDs = "";
                    bool IDsFilledFlag = false;
                    bool IIDsFilledFlag = false;

                    // The field starts out as a new, empty model, so this check fails only after
                    // AccessControlModel has been set to null.
                    if (AccessControlModel != null)
                    {
                        // A superuser sees their own rows and their descendants' rows; anyone else
                        // sees their own rows plus those of ancestors and members. The other ID
                        // lists are appended exactly as stored, so they must already be quoted
                        // lists: UserID u1 with AncestorUserIDs "'u0'" gives "'u1','u0'".
                        if (AccessControlModel.IsSuperUser == true)
                        {
                            userIDs = "'" + AccessControlModel.UserID + "'";

                            if (AccessControlModel.DescendantUserIDs != "")
                            {
                                userIDs += "," + AccessControlModel.DescendantUserIDs;

                                IIDsFilledFlag = true;
                            }
                        }
                        else
                        {
                            userIDs = "'" + AccessControlModel.UserID + "'";

                            if (AccessControlModel.AncestorUserIDs != "")
                            {
                                userIDs += "," + AccessControlModel.AncestorUserIDs;

                                IDsFilledFlag = true;
                            }

                            if (AccessControlModel.MemberUserIDs != "")
                            {
                                userIDs += "," + AccessControlModel.MemberUserIDs;

                                IDsFilledFlag = true;
                            }

                        }

                        // check what is the Entity Access Type for the given entity table
                        // if it is Self Access Only then populate data that can be read by the user only
                        if (AccessControlManager != null)
                        {
                            // A table whose first entry is SELFACCESSONLY overrides everything
                            // built above and narrows the filter to the current user's ID alone,
                            // compared with equality.
                            AccessControlDBEntities ACLDBEntities = AccessControlManager.GetDBAccessControlModel(tableName);

                            if (ACLDBEntities.Count > 0)
                            {
                                if (ACLDBEntities[0].EntityAccessType == ACLDBRolesAssociated.SELFACCESSONLY)
                                {
                                    userIDs = "'" + AccessControlModel.UserID + "'";

                                    IDsFilledFlag = false;
                                    IIDsFilledFlag = false;
                                }

                            }
                        }

                        if (userIDs != "")
                        {
                            if ((IDsFilledFlag == true) || (IIDsFilledFlag == true))
                            {
                                // AND is used when the caller supplied a clause and WHERE when
                                // not. The column name is always UID, not the attribute's
                                // ColumnName; for example " WHERE Code = 'A'" with one ID becomes
                                // " WHERE Code = 'A' AND UID = 'u1'".
                                if (whereClause != "" && whereClause != null)
                                    whereClause = " AND UID in (" + userIDs + ")";
                                else
                                    whereClause = " WHERE UID in (" + userIDs + ")";
                            }
                            else
                            {
                                if (whereClause != "" && whereClause != null)
                                    whereClause = " AND UID = " + userIDs;
                                else
                                    whereClause = " WHERE UID = " + userIDs;
                            }

                            // Appended after the caller's clause, so a caller clause ending in
                            // ORDER BY or similar would come before this fragment in the final
                            // statement.
                            selectQuery += whereClause;
                        }
                    }
                }



                whereClause = "";

                // Creating the Db read command
                IDataReader dr = _dataAdapter.GetDataReader(selectQuery);

                // Cast target object to BaseObj type
                BaseObject objTarget = targetObject as BaseObject;

                // Tells whether any row matched; below it decides whether the object is marked
                // READ and persistent or NEW.
                bool recordExists = false;

                while (dr.Read())
                {
                    recordExists = true;

                    #region ACL for Fields
                    // Make Attributes Read Only if it is not Owned By the Current User
                    if (oSymUserFieldAttributeList1 != null && oSymUserFieldAttributeList1.Count > 0)
                    {
                        // For every user field the row's owner column is looked up by name, so the
                        // select has to return that column; a missing column makes GetOrdinal
                        // throw, and the whole call returns false. A matching owner clears
                        // ReadOnlyAccess; any other owner leaves it as it was.
                        for (int icnt = 0; icnt < oSymUserFieldAttributeList1.Count; icnt++)
                        {
                            AttributeInfoObject attrInfoObj = oSymUserFieldAttributeList1[icnt];

                            SymUserFieldAttribute fieldAttr = attrInfoObj.AttributeObj as SymUserFieldAttribute;
                            PropertyInfo propInfo = attrInfoObj.PropInfoObj;
                            string colName = fieldAttr.ColumnName;

                            object ownerId = dr.GetValue(dr.GetOrdinal(colName));

                            // Rows with a DBNull owner leave ReadOnlyAccess untouched.
                            if (ownerId != DBNull.Value)
                            {
                                if (AccessControlModel != null)
                                {
                                    if (ownerId.ToString() == AccessControlModel.UserID)
                                    {
                                        try
                                        {
                                            objTarget.ReadOnlyAccess = false;
                                        }
                                        catch (Exception ex)
                                        {
                                            // The assert shows only in debug builds; in any case
                                            // the row is still copied afterwards.
                                            Debug.Assert(false, ex.Message);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion ACL for Fields


                    // Every matching row goes into the same object.
                    objTarget.CopyRecord((IDataRecord)dr);
                } // file reading finished

                // The reader is closed before the child queries below run through the same
                // adapter.
                dr.Close();

                QueryDictionary qd2 = qa.QueryDict;

                // For each SymChildData property a new collection of TargetObjectType is filled
                // with the rows whose TargetPropertyName equals this object's SourcePropertyName
                // value, quoted as a string with single quotes doubled: a source value O'Neil
                // gives " WHERE ParentId = 'O''Neil'".
                List<AttributeInfoObject> oSymChildDataAttributeList2 =
                    qd2.Get(typeof(SymChildDataAttribute));

                if (oSymChildDataAttributeList2 != null && oSymChildDataAttributeList2.Count > 0)
                {
                    for (int icnt = 0; icnt < oSymChildDataAttributeList2.Count; icnt++)
                    {
                        AttributeInfoObject attrInfoObj = oSymChildDataAttributeList2[icnt];

                        SymChildDataAttribute childDataAttr = (SymChildDataAttribute)attrInfoObj.AttributeObj;
                        PropertyInfo propInfo = attrInfoObj.PropInfoObj;

                        // get the datatype of the collection object (the targetProperty)
                        object newCol = Activator.CreateInstance(childDataAttr.TargetObjectType);

                        // DeclaredOnly finds only properties declared on the object's own runtime
                        // type, not inherited ones. A null source value throws on ToString, and
                        // the call then returns false.
                        string whrClause = " WHERE " + childDataAttr.TargetPropertyName + " = " + "'" + objTarget.GetType().GetProperty(childDataAttr.SourcePropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).GetValue(objTarget, null).ToString().Replace("'", "''") + "'";

                        // Goes through the filtered, non-recursive overload, so ACL filtering
                        // applies to the children as well.
                        PopulateCollection(newCol, whrClause);

                        // Replaces the property's collection with the newly loaded one.
                        objTarget.GetType().GetProperty(propInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).SetValue(objTarget, newCol, null);
                    } //for loop
                } // if collection containing child attributes is not empty or null

                // set the parent object's state to be "READ"

                if (recordExists == true)
                {
                    // A found record is marked READ and persistent, so a later ExecuteObject does
                    // nothing unless the object is then changed or deleted.
                    objTarget.ObjectState = DBOperation.READ;
                    
                    objTarget.IsPersistent = true;

                    targetObject.GetType().GetProperty("IsPersistent").SetValue(targetObject, true, null);
                    
                }
                else
                {
                    // Without a match the object is marked NEW, so committing it later inserts a
                    // row instead of updating one.
                    objTarget.ObjectState = DBOperation.NEW;

                    objTarget.IsPersistent = false;
                }

                // The change flags are cleared after all values and children are assigned, so the
                // object starts out unchanged.
                objTarget.IsDirty = false;

                objTarget.IsNewFlag = false;

                return true;
            }
            catch (Exception ex)
            {
                // On failure the object may be partly filled; callers have only the false result
                // to go on.
                Debug.Assert(false, ex.Message, ex.StackTrace);

                return false;
            }
        }

        /// <summary>
        /// Commits the Object in case of new, dirty and deleted
        /// Objects in the Collection
        /// </summary>
        /// <remarks>
        /// Creates new instances of the collection's class and sorts the
        /// objects by their state into them before executing the changes
        /// </remarks>
        private void internalCommitCollection(object collectionObject)
        {
            // Sorts the items by state into three new, empty collections of the received
            // collection's own runtime type; items in READ or any other state are skipped. The
            // collection type needs a public parameterless constructor for Activator.
            CustomCollection oColReceived = collectionObject as CustomCollection;

            CustomCollection oColIns = (CustomCollection) Activator.CreateInstance(oColReceived.GetType());
            CustomCollection oColDel = (CustomCollection) Activator.CreateInstance(oColReceived.GetType());
            CustomCollection oColUpd = (CustomCollection) Activator.CreateInstance(oColReceived.GetType());

            // Reads the received collection once and leaves it unchanged.
            IEnumerator receivedEnumerator = oColReceived.GetEnumerator();

            while (receivedEnumerator.MoveNext())
            {
                BaseObject oObj = receivedEnumerator.Current as BaseObject;

                DBOperation state = oObj.ObjectState;

                if (state.Equals(DBOperation.NEW))
                {
                    oColIns.Add(oObj);
                }
                else if (state.Equals(DBOperation.DIRTY))
                {
                    oColUpd.Add(oObj);
                }
                else if (state.Equals(DBOperation.DELETED))
                {
                    oColDel.Add(oObj);
                }
            }

            // execute the changes in the collection
            ExecuteBatchInsert(oColIns);
            // Runs inserts first, then deletes, then updates. Nothing is committed here; the
            // caller's transaction, if any, decides that.
            ExecuteBatchDelete(oColDel);
            // A delete failure propagates out of ExecuteBatchDelete, so when a delete fails the
            // updates are never run.
            ExecuteBatchUpdate(oColUpd);
        }

        /// <summary>
        /// Commits the Object in case of new, dirty and deleted
        /// Objects in the Collection
        /// </summary>
        public bool CommitCollection(object collectionObject)
        {
            // Resets the flag so that SetUserID writes the logged-in user's ID from
            // AccessControlModel. The method returns true even when individual items have HasError
            // set.
            this.SessionUserInfoObj.IgnoreUserID = false;

            this.internalCommitCollection(collectionObject);

            return true;
        }


        /// <summary>
        /// Commits the Object in case of new, dirty and deleted
        /// Objects in the Collection, writing the given user ID
        /// into the user field of the records
        /// </summary>
        public bool CommitCollection(object collectionObject, string userID)
        {
            // Order matters: set the flag and UserID before committing, then clear the flag. If an
            // exception escapes the commit, the reset is skipped and later commits keep writing
            // this explicit ID.
            this.SessionUserInfoObj.IgnoreUserID = true;

            this.UserID = userID;

            this.internalCommitCollection(collectionObject);

            this.SessionUserInfoObj.IgnoreUserID = false;

            return true;
        }

        /// <summary>
        /// Executes a batch Insert on the
        /// whole collection, but does not Commit
        /// Commit is handled by calling module
        /// </summary>
        public void ExecuteBatchInsert(object collectionObject)
        {
            // Each item is inserted on its own through InsertObject, which fills the type's cached
            // insert command from that item.
            CustomCollection oCol = collectionObject as CustomCollection;

            QueryAdapter queryAdapterObject = this._queryManager.GetQueryAdapterObject(oCol.ItemType);

            IEnumerator itemEnumerator = oCol.GetEnumerator();

            while (itemEnumerator.MoveNext())
            {
                object item = itemEnumerator.Current;

                InsertObject(item);
            }
        }

        /// <summary>
        /// Executes a batch Delete on the
        /// whole collection, but does not Commit
        /// Commit is handled by calling module
        /// </summary>
        public void ExecuteBatchDelete(object collectionObject)
        {
            // Each DeleteObject call executes immediately, and a failure propagates and stops the
            // remaining items.
            CustomCollection oCol = collectionObject as CustomCollection;

            QueryAdapter qa = this._queryManager.GetQueryAdapterObject(oCol.ItemType);

            IEnumerator itemEnumerator = oCol.GetEnumerator();

            while (itemEnumerator.MoveNext())
            {
                object obj = itemEnumerator.Current;

                DeleteObject(obj);
            }
        }

        /// <summary>
        /// Executes a batch Update on the
        /// whole collection, but does not Commit
        /// Commit is handled by calling module
        /// </summary>
        public void ExecuteBatchUpdate(object collectionObject)
        {
            // All items share one update command built from the union of their changed columns. If
            // item A changed Name and item B changed Name and Price, both are run with a command
            // covering Name and Price, each filled from its own item through SetData.
            CustomCollection oCol = collectionObject as CustomCollection;
            
            try
            {

                // An ArrayList with a Contains check keeps each column name once, compared as
                // exact, case-sensitive strings.
                ArrayList updatedColNamesArrMain = new ArrayList();
                
                IEnumerator itemEnumerator = oCol.GetEnumerator();

                while (itemEnumerator.MoveNext())
                {
                    BaseObject baseObj = itemEnumerator.Current as BaseObject;

                    for (int iCnt = 0; iCnt < baseObj.ArrListUpdatedColNames.Count; iCnt++)
                    {
                        string updatedColName = (string)baseObj.ArrListUpdatedColNames[iCnt];

                        // keep a unique list of updated column names
                        if (!updatedColNamesArrMain.Contains(updatedColName))
                            updatedColNamesArrMain.Add(updatedColName);
                        
                    }
                }

                // by default Update query is built
                if (updatedColNamesArrMain.Count > 0)
                {
                    QueryAdapter queryAdapterObjectBatchDirty = this._queryManager.GetQueryAdapterObject(oCol.ItemType);

                    IDbCommand updateCommand = this._queryManager.CreateUpdateCommand(updatedColNamesArrMain, queryAdapterObjectBatchDirty.QueryDict);

                    queryAdapterObjectBatchDirty.UpdateCommand = updateCommand;
                }


                // A second pass is needed because the command can only be built once every item's
                // changed columns are known.
                IEnumerator updateEnumerator = oCol.GetEnumerator();


                while (updateEnumerator.MoveNext())
                {
                    object obj = updateEnumerator.Current;


                    UpdateObject(obj);

                }
                

            }
            catch (Exception tmpEx) {
                    // The message is logged with a timestamp formatted in SymConverter.Culture;
                    // throw; then rethrows the exception with its original stack trace.
                    Logger.LogMessage("Kellan inside ExecuteBatchUpdate failed : " + tmpEx.Message + "   " + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture), Logger.Level.DETAIL); 
                    throw;
            
            }

        }

        


        /// <summary>
        /// This function is called to Commit the single object
        /// by executing its pending insert, update or delete.
        /// If Multiple changes are to be made and finally commit
        /// has to take place, use BeginTransaction and ExecuteObject
        /// functions and last call Commit or RollBack
        /// </summary>
        public bool CommitObject(object dataObject)
        {
            // Clears the flag so the logged-in user's ID is written, then runs the object's
            // pending operation at once. Failures end up in HasError and ErrMsg, not in the return
            // value.
            this.SessionUserInfoObj.IgnoreUserID = false;

            this.ExecuteObject(dataObject);

            return true;
        }

        /// <summary>
        /// This function is called to Commit the single object
        /// by executing its pending insert, update or delete,
        /// writing the given user ID into the user field.
        /// If Multiple changes are to be made and finally commit
        /// has to take place, use BeginTransaction and ExecuteObject
        /// functions and last call Commit or RollBack
        /// </summary>
        public bool CommitObject(object dataObject, string userID)
        {
            // Same order rule as CommitCollection: flag and UserID before the call, flag cleared
            // afterwards. ExecuteObject catches its own errors, so this reset is reached unless
            // the state read fails.
            this.SessionUserInfoObj.IgnoreUserID = true;

            this.UserID = userID;

            this.ExecuteObject(dataObject);

            this.SessionUserInfoObj.IgnoreUserID = false;

            return true;
        }

        /// <summary>
        /// Passes the text straight to the adapter, with no user-ID handling and no state changes
        /// on any objects.
        /// </summary>
        public void CommitSQL(string sqlQuery)
        {
            this._dataAdapter.ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// Validates user Login based on incoming usernames
        /// and passwords. If valid login, populates the
        /// access control model object, for use the granting
        /// access roles to entities (as directed by access control layer)
        /// </summary>
        public bool Login(string sUserName, string sPassWord)
        {
            // Returns true only when ValidateLogin accepts the credentials; after that the access
            // data has been loaded and the QueryManager knows the user ID.
            bool loginStatus = false;

            // Validate Login
            this._objAccessControlManager = new Valnoria.Database.AccessController.AccessControlManager(this);

            loginStatus = this._objAccessControlManager.ValidateLogin(sUserName, sPassWord);

            if (loginStatus == true)
            {
                // construct AccessControlLayerObject
                this._objAccessControlLayer = new AccessControlLayer();

                // Replaces the default model. If the layer returns some other type, as yields null
                // and reading UserID below throws.
                this.AccessControlModel = this._objAccessControlLayer.CreateAccessControlModel() as AccessControlModel;

                // construct the AccessControlManager object and load its associated AccessControlModel object with data
                this._objAccessControlManager.InitializeAccessControlManager(sUserName);

                this._objAccessControlManager.PopulateAccessControlModel();

                // Gives the QueryManager the user ID it uses when building select queries.
                this._queryManager.UserID = this.AccessControlModel.UserID; // done for SA's get Select Query purposes

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// With ignoreValidation true the password is never checked, and the access data is loaded
        /// for sUserName as if the login had succeeded.
        /// </summary>
        public bool Login(string sUserName, string sPassWord, bool ignoreValidation)
        {
            bool loginStatus = false;

            // Validate Login
            this._objAccessControlManager = new Valnoria.Database.AccessController.AccessControlManager(this);

            if (ignoreValidation == true)
            {
                loginStatus = true;
            }
            else
            {
                // With ignoreValidation false this overload behaves exactly like the two-argument
                // Login.
                loginStatus = this._objAccessControlManager.ValidateLogin(sUserName, sPassWord);
            }

            if (loginStatus == true)
            {
                // construct AccessControlLayerObject
                this._objAccessControlLayer = new AccessControlLayer();

                this.AccessControlModel = this._objAccessControlLayer.CreateAccessControlModel() as AccessControlModel;

                // construct the AccessControlManager object and load its associated AccessControlModel object with data
                this._objAccessControlManager.InitializeAccessControlManager(sUserName);

                // Same ordering as in the other overload: initialize with the user name, populate,
                // then read UserID.
                this._objAccessControlManager.PopulateAccessControlModel();

                this._queryManager.UserID = this.AccessControlModel.UserID; // done for SA's get Select Query purposes

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Begin Transaction before Running these Updates
        /// This command has to be called for each module specifically
        /// and has to be ended with Commit / Rollback statements
        /// </summary>
        public void BeginTransaction()
        {
            // Uses the adapter's shared connection; any state other than Broken or Closed counts
            // as open enough to start a transaction on it directly.
            IDbConnection dbConn = this._dataAdapter.GetConnection();

            if ((dbConn.State != ConnectionState.Broken)
                && (dbConn.State != ConnectionState.Closed))
            {
                // The transaction is stored on the adapter, where CommitTransaction and
                // RollbackTransaction pick it up again.
                this._dataAdapter.ConnectionTransaction = dbConn.BeginTransaction(IsolationLevel.ReadCommitted);
            }
            else
            {
                // internalPopulateCollection closes and disposes the adapter's connection after
                // each read, so the connection string is assigned again before reopening.
                dbConn.ConnectionString = this._dataAdapter.GetConnectionString();
                dbConn.Open();

                this._dataAdapter.ConnectionTransaction = dbConn.BeginTransaction(IsolationLevel.ReadCommitted);
            }
        }

        public void CommitTransaction()
        {
            // Commits only while the connection is still open; on a Closed or Broken connection it
            // does nothing, and the stored transaction is neither committed nor cleared.
            IDbConnection dbConn = this._dataAdapter.GetConnection();

            IDbTransaction dbTran = this._dataAdapter.ConnectionTransaction;

            if ((dbConn.State != ConnectionState.Broken)
                && (dbConn.State != ConnectionState.Closed))
            {
                dbTran.Commit();

                // Closing after the commit means the next BeginTransaction takes the reopen path.
                dbConn.Close();
            }
        }

        public void RollbackTransaction()
        {
            // Mirrors CommitTransaction: rolls back and closes only on a connection that is
            // neither Closed nor Broken.
            IDbConnection dbConn = this._dataAdapter.GetConnection();
            IDbTransaction dbTran = this._dataAdapter.ConnectionTransaction;

            if ((dbConn.State != ConnectionState.Broken) && (dbConn.State != ConnectionState.Closed))
            {
                dbTran.Rollback();

                dbConn.Close();
            }
        }

        public void RunDQSP()
        {

            try
            {
                // Builds its own SQL Server connection from DatabaseInfo using SQL authentication,
                // apart from the adapter's connection and any transaction started on it, and
                // regardless of DatabaseType.
                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();
                connectionBuilder.DataSource = DatabaseInfo.ServerName;
                connectionBuilder.InitialCatalog = DatabaseInfo.DatabaseName;
                connectionBuilder.UserID = DatabaseInfo.DatabaseUser;
                connectionBuilder.Password = DatabaseInfo.DatabasePWD;

                String connectionString = connectionBuilder.ConnectionString;

                SqlConnection connection = new SqlConnection(connectionString);

                // A newly created SqlConnection is Closed, so this branch always opens it.
                if ((connection.State == ConnectionState.Broken)
                    || (connection.State == ConnectionState.Closed))
                {
                    connection.Open();
                }

                // Runs the stored procedure named by the string with no parameters; the
                // affected-row count is read but not used.
                SqlCommand sqlCommand = new SqlCommand("DQSP", connection);

                sqlCommand.CommandType = CommandType.StoredProcedure;

                Int32 count = sqlCommand.ExecuteNonQuery();

                connection.Close();
            }
            catch (Exception Ex)
            {

            }

        }
        #endregion Public methods

        #region Public Properties

        /// <summary>
        /// Public Property to get the AccessControlLayer Object
        /// </summary>
        /// <value></value>
        public AccessControlLayer AccessControlLayer
        {
            // Holds the layer created by a successful Login; null before that unless assigned
            // here.
            get { return this._objAccessControlLayer; }
            set { this._objAccessControlLayer = value; }
        }

        /// <summary>
        /// Starts as an empty model, so the ACL code can read its properties before Login, with the
        /// model's default values.
        /// </summary>
        private AccessControlModel _objAccessControlModel = new AccessControlModel();
        /// <summary>
        /// Public Property to get the AccessControlModel Object
        /// [
        /// Get Model Object
        /// Can Also be used by other dll modules of mPC
        /// ]
        /// </summary>
        /// <value></value>
        public AccessControlModel AccessControlModel
        {
            get { return this._objAccessControlModel; }
            set { this._objAccessControlModel = value; }
        }

        /// <summary>
        /// Public Property to get the AccessControlManager Object
        /// </summary>
        /// <value></value>
        public Valnoria.Database.AccessController.AccessControlManager AccessControlManager
        {
            // Exposed with a setter, so a manager assigned here is the one the ACL lookups in the
            // populate methods use.
            get { return this._objAccessControlManager; }
            set { this._objAccessControlManager = value; }
        }

        /// <summary>
        /// Checks the Database Type of the connection being used
        /// Can also be used by other dll modules of mPC
        /// </summary>
        public Globals.Enums.DBType DatabaseType
        {
            // Forwards to the adapter; the populate methods use the same value to decide on the
            // true/false literal substitution.
            get { return this._dataAdapter.CurrentDBType; }
        }

        /// <summary>
        /// Gets the Data Adapter Object to perform Put/Get Operations to DB
        /// </summary>
        public DataAdapter DataAdapterObj
        {
            // The same adapter instance that every query and command of this manager goes through.
            get { return this._dataAdapter; }
        }

        public SessionUserInfo SessionUserInfoObj
        {
            // The commit methods switch IgnoreUserID on this object, so replacing it also replaces
            // that flag.
            get { return this._sessionUserInfo; }
            set { this._sessionUserInfo = value; }
        }

        public string UserID
        {
            // Read by SetUserID only while IgnoreUserID is true; set by the userID overloads of
            // the commit methods.
            get { return this._userID; }
            set { this._userID = value; }
        }
        /// <summary>
        /// Gets or sets the database connection information
        /// </summary>
        public Valnoria.LightRidge.Options.DBOptions.DBInfo DatabaseInfo {
            // Read by RunDQSP; the string-based constructor leaves it null.
            get { return this._dbInfo; }
            set { this._dbInfo = value; }
        }

        #endregion Public Properties

        #region Private methods

        /// <summary>
        /// Runs the type's cached insert command for one object, then commits its complex fields
        /// and any tracked child changes. The parent row is inserted first, so child rows that
        /// refer to it come after it.
        /// </summary>
        private void InsertObject(object obj)
        {
            // --------------START BLOCK TO EXECUTE THE CURRENT INSERT COMMAND------------------

            QueryAdapter queryAdapterObjectNew = this._queryManager.GetQueryAdapterObject(obj.GetType());

            // The command object is shared by all instances of this type, so its parameters are
            // overwritten on every call.
            IDbCommand cmdNew = queryAdapterObjectNew.InsertCommand;

            // since ExecuteObject is called directly and CommitObject is not called, this function becomes valid
            try {
                
                BaseObject baseobj = obj as BaseObject;

                // SetData fills the parameters first and SetUserID runs afterwards, so the user
                // column ends up with the session's user ID whatever SetData put there.
                baseobj.SetData(cmdNew.Parameters);

                SetUserID(cmdNew.Parameters, obj.GetType());

                this._dataAdapter.ExecuteCommand(cmdNew);

                

            } catch (Exception tmpEx) {
                // The failure is recorded and the method carries on, so complex fields and child
                // records are still processed after a failed insert.
                obj.GetType().GetProperty("HasError").SetValue(obj, true, null);
                obj.GetType().GetProperty("ErrMsg").SetValue(obj, tmpEx.Message, null);

                object objPO = obj.GetType().GetProperty("Parent").GetValue(obj, null);
                if (objPO != null) objPO.GetType().GetProperty("HasError").SetValue(objPO, true, null);
            }
            // --------------COMPLETE BLOCK TO EXECUTE THE CURRENT INSERT COMMAND------------------

            // ---------------START BLOCK TO HANDLE COMPLEX RELATION-------------------

            // this means that if Object is returned from CurrentObj, find its Query properties
            // from its Query Adaptor and find complex fields (if any) and proceed with their
            // Commit Method recursively
            QueryDictionary qd1 = queryAdapterObjectNew.QueryDict;

            // Each non-null SymComplexField object is committed according to its own ObjectState
            // and then has its state reset; null targets are skipped.
            List<AttributeInfoObject> oSymComplexFieldAttributeList1 = qd1.Get(typeof(SymComplexFieldAttribute));

            if (oSymComplexFieldAttributeList1 != null && oSymComplexFieldAttributeList1.Count > 0)
            {
                for (int icnt = 0; icnt < oSymComplexFieldAttributeList1.Count; icnt++)
                {
                    AttributeInfoObject attrInfoObj = oSymComplexFieldAttributeList1[icnt];

                    SymComplexFieldAttribute complexFieldAttr = (SymComplexFieldAttribute)attrInfoObj.AttributeObj;

                    if (obj.GetType().GetProperty(complexFieldAttr.TargetField).GetValue(obj, null) != null)
                    {
                        ExecuteObject(obj.GetType().GetProperty(complexFieldAttr.TargetField).GetValue(obj, null));
                        
                        // The property is read a third time; a value that is not a BaseObject
                        // makes as return null, and ResetObjectState then throws.
                        BaseObject baseObjCFList = obj.GetType().GetProperty(complexFieldAttr.TargetField).GetValue(obj, null) as BaseObject;


                        baseObjCFList.ResetObjectState();
                    }
                }
            }
            // ---------------COMPLETE BLOCK TO HANDLE COMPLEX RELATION-------------------

            #region Child Records In Symbase
            // ---------------START BLOCK TO HANDLE CHILD RECORDS-------------------

            QueryDictionary qd2 = queryAdapterObjectNew.QueryDict;

            // Only SymChildData properties with TrackChanges set are written. Their GetChanges and
            // RefreshCollection methods are called by reflection, so the collection must expose
            // both as public parameterless methods, and a null collection throws.
            List<AttributeInfoObject> oSymChildDataAttributeList2 = qd2.Get(typeof(SymChildDataAttribute));

            if (oSymChildDataAttributeList2 != null && oSymChildDataAttributeList2.Count > 0)
            {

                for (int icnt = 0; icnt < oSymChildDataAttributeList2.Count; icnt++)
                {
                    AttributeInfoObject attrInfoObj = oSymChildDataAttributeList2[icnt];

                    SymChildDataAttribute childDataAttr = (SymChildDataAttribute)attrInfoObj.AttributeObj;
                    PropertyInfo propInfo = attrInfoObj.PropInfoObj;

                    if (childDataAttr.TrackChanges == true)
                    {
                        object childCollection = obj.GetType().GetProperty(propInfo.Name).GetValue(obj, null);

                        // The changed items are sorted by state and executed through the same
                        // insert, delete, update path used for collections.
                        object changes = childCollection.GetType().GetMethod("GetChanges").Invoke(childCollection, null);

                        // if every command is executed at the first pass
                        // RefreshCollection() would work fine
                        this.internalCommitCollection(changes);

                        // Refreshed only after the changes are executed.
                        childCollection.GetType().GetMethod("RefreshCollection").Invoke(childCollection, null);
                    }
                }
            }
            #endregion Child Records In Symbase
        }

        /// <summary>
        /// Uses the UpdateCommand currently stored on the type's adapter, which ExecuteObject or
        /// ExecuteBatchUpdate assigns just before calling this. Complex fields and tracked children
        /// are then handled as in InsertObject.
        /// </summary>
        private bool UpdateObject(object obj)
        {
            // ------------------START BLOCK TO EXECUTE THE UPDATE COMMAND----------------------

            QueryAdapter queryAdapterObjectNew = this._queryManager.GetQueryAdapterObject(obj.GetType());

            IDbCommand cmdNew = queryAdapterObjectNew.UpdateCommand;

            // since ExecuteObject is called directly and CommitObject is not called, this function becomes valid
            try {
            BaseObject baseobj = obj as BaseObject;
            baseobj.SetData(cmdNew.Parameters);
            // SetUserID runs after SetData so the user column holds the session's user ID.
            SetUserID(cmdNew.Parameters, obj.GetType());

            this._dataAdapter.ExecuteCommand(cmdNew);

            // UpdatedRecordStack is cleared only after a successful execute; a failed update keeps
            // its stack.
            baseobj.UpdatedRecordStack.Clear();

            } catch (Exception tmpEx) {
                
                obj.GetType().GetProperty("HasError").SetValue(obj, true, null);
                obj.GetType().GetProperty("ErrMsg").SetValue(obj, tmpEx.Message, null);
                
                object objPO = obj.GetType().GetProperty("Parent").GetValue(obj, null);
                if (objPO != null) objPO.GetType().GetProperty("HasError").SetValue(objPO, true, null);

                // The failure is logged as well as recorded on the object and its parent, then
                // processing continues with related objects.
                Logger.LogMessage("Kellan inside UpdateObject failed : " + tmpEx.Message + "   " + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture), Logger.Level.DETAIL);
            }
            
            // ------------------COMPLETE BLOCK TO EXECUTE THE UPDATE COMMAND----------------------

            // ---------------START BLOCK TO HANDLE COMPLEX RELATION-------------------

            // this means that if Object is returned from CurrentObj, find its Query properties
            // from its Query Adaptor and find complex fields (if any) and proceed with their
            // Commit Method recursively
            QueryDictionary qd1 = queryAdapterObjectNew.QueryDict;

            // Same complex-field pass as for inserts: each non-null target is executed according
            // to its own state and then reset.
            List<AttributeInfoObject> oSymComplexFieldAttributeList1 = qd1.Get(typeof(SymComplexFieldAttribute));

            if (oSymComplexFieldAttributeList1 != null && oSymComplexFieldAttributeList1.Count > 0)
            {
                for (int icnt = 0; icnt < oSymComplexFieldAttributeList1.Count; icnt++)
                {
                    AttributeInfoObject attrInfoObj = oSymComplexFieldAttributeList1[icnt];

                    SymComplexFieldAttribute complexFieldAttr = (SymComplexFieldAttribute)attrInfoObj.AttributeObj;

                    if (obj.GetType().GetProperty(complexFieldAttr.TargetField).GetValue(obj, null) != null)
                    {
                        ExecuteObject(obj.GetType().GetProperty(complexFieldAttr.TargetField).GetValue(obj, null));
                        
                        BaseObject baseObjCFList = obj.GetType().GetProperty(complexFieldAttr.TargetField).GetValue(obj, null) as BaseObject;

                        baseObjCFList.ResetObjectState();
                    }
                }
            }
            // ---------------COMPLETE BLOCK TO HANDLE COMPLEX RELATION-------------------

        #region Child Records In Symbase
            // ---------------START BLOCK TO HANDLE CHILD RECORDS-------------------

            QueryDictionary qd2 = queryAdapterObjectNew.QueryDict;

            // Tracked child changes are committed after the parent update, the same way as after
            // an insert.
            List<AttributeInfoObject> oSymChildDataAttributeList2 = qd2.Get(typeof(SymChildDataAttribute));

            if (oSymChildDataAttributeList2 != null && oSymChildDataAttributeList2.Count > 0)
            {

                for (int icnt = 0; icnt < oSymChildDataAttributeList2.Count; icnt++)
                {
                    AttributeInfoObject attrInfoObj = oSymChildDataAttributeList2[icnt];

                    SymChildDataAttribute childDataAttr = (SymChildDataAttribute)attrInfoObj.AttributeObj;
                    PropertyInfo propInfo = attrInfoObj.PropInfoObj;

                    if (childDataAttr.TrackChanges == true)
                    {

                        object childCollection = obj.GetType().GetProperty(propInfo.Name).GetValue(obj, null);

                        object changes = childCollection.GetType().GetMethod("GetChanges").Invoke(childCollection, null);

                        // if every command is executed at the first pass
                        // RefreshCollection() would work fine
                        this.internalCommitCollection(changes);

                        childCollection.GetType().GetMethod("RefreshCollection").Invoke(childCollection, null);



                    }
                }
            }
        #endregion Child Records In Symbase

            return false;
        }

        private void DeleteObject(object obj)
        {
            #region Complex Fields Update

            // Deletes the row through the type's cached delete command. With no try here, a
            // failure propagates to the caller, and ExecuteObject is the one that records it on
            // the object.
            QueryAdapter queryAdapterObjectDel = this._queryManager.GetQueryAdapterObject(obj.GetType());

            IDbCommand cmdNew = queryAdapterObjectDel.DeleteCommand;

            BaseObject baseobj = obj as BaseObject;

            // No SetUserID call on this path; the delete parameters come only from SetData.
            baseobj.SetData(cmdNew.Parameters);

            this._dataAdapter.ExecuteCommand(cmdNew);


            // this means that if Object is returned from CurrentObj, find its Query properties
            // from its Query Adaptor and find complex fields (if any) and proceed with their
            // Commit Method recursively
            QueryDictionary qd1 = queryAdapterObjectDel.QueryDict;

            // Complex fields are handled after the parent row is deleted; SymChildData collections
            // are not touched on delete.
            List<AttributeInfoObject> oSymComplexFieldAttributeList1 = qd1.Get(typeof(SymComplexFieldAttribute));

            if (oSymComplexFieldAttributeList1 != null && oSymComplexFieldAttributeList1.Count > 0)
            {
                for (int icnt = 0; icnt < oSymComplexFieldAttributeList1.Count; icnt++)
                {
                    AttributeInfoObject attrInfoObj = oSymComplexFieldAttributeList1[icnt];

                    SymComplexFieldAttribute complexFieldAttr = (SymComplexFieldAttribute)attrInfoObj.AttributeObj;

                    if (obj.GetType().GetProperty(complexFieldAttr.TargetField).GetValue(obj, null) != null)
                    {
                        // Each non-null complex target takes the parent's state, DELETED here, so
                        // ExecuteObject deletes it too, recursing through its own complex fields.
                        BaseObject objTarget = obj.GetType().GetProperty(complexFieldAttr.TargetField).GetValue(obj, null) as BaseObject;

                        objTarget.ObjectState = ((BaseObject)obj).ObjectState;

                        ExecuteObject(obj.GetType().GetProperty(complexFieldAttr.TargetField).GetValue(obj, null));
                    }
                }



            }

            #endregion Complex Fields Update
        }

        /// <summary>
        /// Clears the collection and refills it with one item per row of the type's select
        /// statement, with the caller's clause and the ACL filter appended. It returns false for a
        /// null or non-CustomCollection argument, a type without SymDataTableAttribute, or any
        /// exception.
        /// </summary>
        private bool internalPopulateCollection(object collectionObject, string whereClause, bool recursive, bool ignoreACL)
        {
            try
            {

                CustomCollection oCol = collectionObject as CustomCollection;

                // A non-CustomCollection also reaches this branch, because as returns null for it.
                if (oCol == null)
                {
                    System.Diagnostics.Debug.Assert(false, "Collection not initialized!", "Please Initialize the collection before use");

                    return false;
                }
                else
                {
                    // Existing items and cache are discarded before the query runs, so a later
                    // failure leaves the collection empty or partly filled.
                    oCol.Clear();

                    // refresh the collection and clear its cache
                    oCol.RefreshCollection();
                    oCol.ClearCache();

                    BaseObject objLocal = null;
                    string selectQuery = "";

                    Type objType = oCol.ItemType;

                    
                    string tableName = "";

                    // determine Table Name [BEGIN]
                    SymDataTableAttribute[] SymDataTables =
                        (SymDataTableAttribute[])objType.GetCustomAttributes(
                            typeof(SymDataTableAttribute), true);

                    // The table name comes from the item type's first SymDataTableAttribute and is
                    // used only for the entity access lookup.
                    if (SymDataTables.Length > 0)
                    {
                        tableName = SymDataTables[0].TableName;
                    }
                    else
                    {
                        return false;
                    }
                    // determine Table Name [END]

                    #region Call Select Query
                    // get select query from query manager (for type of the object being populated)
                    QueryAdapter qa = this._queryManager.GetQueryAdapterObject(objType);

                    selectQuery = qa.SelectQuery;

                    // Same literal substitution as in PopulateObject: on SQL Server true becomes 1
                    // and false becomes 0, wherever the text occurs.
                    if (whereClause != "" && whereClause != null)
                    {

                        if (_dataAdapter.CurrentDBType == DBType.Sql)
                        {
                            // for false, change it to 0
                            whereClause = whereClause.Replace("false", "0");
                            whereClause = whereClause.Replace("true", "1");
                        }

                        selectQuery += whereClause;
                    }
                    #endregion Call Select Query

                    #region Filter Records Based on ACL
                    // Begin to cater to Generic querying[START]
                    // Concat userIDs to WhereClause for populating
                    QueryDictionary qd1 = qa.QueryDict;

                    List<AttributeInfoObject> oSymUserFieldAttributeList1 = qd1.Get(typeof(SymUserFieldAttribute));

                    
                    // With ignoreACL true the whole owner filter is skipped and every row the
                    // clause selects is returned.
                    if (ignoreACL == false)
                    {

                        if (oSymUserFieldAttributeList1 != null && oSymUserFieldAttributeList1.Count > 0)
                        {
                            string userIDs = "";
                            bool IDsFilledFlag = false;
                            bool IIDsFilledFlag = false;

                            if (AccessControlModel != null)
                            {
                                // Same ID-list rules as PopulateObject: own plus descendants for a
                                // superuser, otherwise own plus ancestors plus members, all
                                // narrowed to the user's own ID when the table is SELFACCESSONLY.
                                if (AccessControlModel.IsSuperUser == true)
                                {
                                    userIDs = "'" + AccessControlModel.UserID + "'";

                                    if (AccessControlModel.DescendantUserIDs != "")
                                    {
                                        userIDs += "," + AccessControlModel.DescendantUserIDs;

                                        IIDsFilledFlag = true;
                                    }
                                }
                                else
                                {
                                    userIDs = "'" + AccessControlModel.UserID + "'";

                                    if (AccessControlModel.AncestorUserIDs != "")
                                    {
                                        userIDs += "," + AccessControlModel.AncestorUserIDs;

                                        IDsFilledFlag = true;
                                    }

                                    if (AccessControlModel.MemberUserIDs != "")
                                    {
                                        userIDs += "," + AccessControlModel.MemberUserIDs;

                                        IDsFilledFlag = true;
                                    }

                                }

                                // check what is the Entity Access Type for the given entity table
                                // if it is Self Access Only then populate data that can be read by the user only
                                if (AccessControlManager != null)
                                {
                                    AccessControlDBEntities ACLDBEntities = AccessControlManager.GetDBAccessControlModel(tableName);

                                    if (ACLDBEntities.Count > 0)
                                    {
                                        if (ACLDBEntities[0].EntityAccessType == ACLDBRolesAssociated.SELFACCESSONLY)
                                        {
                                            userIDs = "'" + AccessControlModel.UserID + "'";

                                            IDsFilledFlag = false;
                                            IIDsFilledFlag = false;
                                        }

                                    }
                                }

                                // The fragment goes after the caller's clause, using AND when
                                // there is one and WHERE when there is none.
                                if (userIDs != "")
                                {
                                    if ((IDsFilledFlag == true) || (IIDsFilledFlag == true))
                                    {
                                        if (whereClause != "" && whereClause != null)
                                            whereClause = " AND UID in (" + userIDs + ")";
                                        else
                                            whereClause = " WHERE UID in (" + userIDs + ")";
                                    }
                                    else
                                    {
                                        if (whereClause != "" && whereClause != null)
                                            whereClause = " AND UID = " + userIDs;
                                        else
                                            whereClause = " WHERE UID = " + userIDs;
                                    }

                                    selectQuery += whereClause;
                                }
                            }
                        }
                    }
                    #endregion Filter Records Based on ACL

                    
                    whereClause = "";

                    // Creating the Db read command
                    IDataReader dr = _dataAdapter.GetDataReader(selectQuery);

                    // The owner column's ordinal is looked up once, before the loop. Only a type
                    // with exactly one user field gets the per-row ReadOnlyAccess check; with none
                    // or several the ordinal stays -1 and the check is skipped.
                    int col1Ordinal = -1;

                    if ((ignoreACL == false) && (oSymUserFieldAttributeList1 != null) && (oSymUserFieldAttributeList1.Count == 1))
                    {
                        AttributeInfoObject attrInfoObj = oSymUserFieldAttributeList1[0];

                        SymUserFieldAttribute fieldAttr = attrInfoObj.AttributeObj as SymUserFieldAttribute;

                        
                        string colName = fieldAttr.ColumnName;

                        col1Ordinal = dr.GetOrdinal(colName);
                    }

                    #region Create Instances And Populate Object
                    while (dr.Read())
                    {
                        Type typeInfo = objType;

                        // The first row of a type emits a tiny method that calls the public
                        // parameterless constructor and returns the new object. A type without
                        // such a constructor makes GetConstructor return null, Emit throws, and
                        // the call returns false.
                        if (!dict.ContainsKey(typeInfo))
                        {
                            DynamicMethod ctor = new DynamicMethod("", typeInfo, null, typeInfo.Module);

                            ILGenerator ctorIL = ctor.GetILGenerator();

                            ctorIL.Emit(OpCodes.Newobj, typeInfo.GetConstructor(Type.EmptyTypes));
                            ctorIL.Emit(OpCodes.Ret);

                            GenericDel ctorDel = (GenericDel)ctor.CreateDelegate(typeof(GenericDel));
                            dict.Add(typeInfo, ctorDel);
                        }
                        // Invokes the cached delegate to get a fresh item for this row.
                        objLocal = (BaseObject)dict[typeInfo]();

                        #region ACL for Fields
                        // Make Attributes Read Only if it is not Owned By the Current User
                        if (col1Ordinal != -1)
                        {
                                // A DBNull owner, or an owner different from the current user,
                                // leaves ReadOnlyAccess at the object's own default.
                                object ownerId = dr.GetValue(col1Ordinal);

                                if (ownerId != DBNull.Value)
                                {
                                    if (AccessControlModel != null)
                                    {
                                        if (ownerId.ToString() == AccessControlModel.UserID)
                                        {
                                            objLocal.ReadOnlyAccess = false;
                                        }
                                    }
                                }
                        }
                        #endregion ACL for Fields

                        //copy record from reader to entity - [Makes the entity populated with data]
                        objLocal.CopyRecord((IDataRecord)dr);

                        #region Populate Child Components
                        // Children are loaded row by row with recursive true, so every level of
                        // the tree costs one query per parent row: 10 parents with one child
                        // attribute run 10 child queries, plus their own children's queries.
                        if (recursive == true)
                        {

                            QueryDictionary qd2 = qa.QueryDict;

                            List<AttributeInfoObject> oSymChildDataAttributeList2 =
                                qd2.Get(typeof(SymChildDataAttribute));

                            if (oSymChildDataAttributeList2 != null && oSymChildDataAttributeList2.Count > 0)
                            {
                                for (int icnt = 0; icnt < oSymChildDataAttributeList2.Count; icnt++)
                                {
                                    AttributeInfoObject attrInfoObj = oSymChildDataAttributeList2[icnt];

                                    SymChildDataAttribute childDataAttr = attrInfoObj.AttributeObj as SymChildDataAttribute;
                                    PropertyInfo propInfo = attrInfoObj.PropInfoObj;

                                    // get the datatype of the collection object (the targetProperty)
                                    object newCol = Activator.CreateInstance(childDataAttr.TargetObjectType);

                                    Type[] parameters = new Type[] { };

                                    newCol.GetType().GetConstructor(parameters).Invoke(newCol, null);
                                    // Quotes the parent's SourcePropertyName value as a string
                                    // with single quotes doubled; only properties declared on the
                                    // runtime type itself are found.
                                    string whrClause = " WHERE " + childDataAttr.TargetPropertyName + " = " + "'" + objLocal.GetType().GetProperty(childDataAttr.SourcePropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).GetValue(objLocal, null).ToString().Replace("'", "''") + "'";

                                    HiPerfTimer timerObj = new HiPerfTimer();
                                    timerObj.Start();

                                    this.PopulateCollection(newCol, whrClause, true);

                                    timerObj.Stop();

                                    // Replaces the row object's collection property with the newly
                                    // loaded child collection.
                                    objLocal.GetType().GetProperty(propInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).SetValue(objLocal, newCol, null);
                                } //for loop
                            } // if collection containing child attributes is not empty or null
                        } // if recursive = true

                        #endregion Populate Child Components

                        // Marks the item as read from the database, after both the copy and the
                        // child loading are done.
                        objLocal.SetSelectedState();

                        //and add it to the collection object
                        oCol.Add(objLocal);
                    }

                    // The reader is closed, then the adapter's connection is closed and disposed;
                    // BeginTransaction resets the connection string before reopening it.
                    dr.Close();
                    _dataAdapter.GetConnection().Close();
                    _dataAdapter.GetConnection().Dispose();

                    #endregion Create Instances And Populate Object

                    return true;
                }
            }
            catch (Exception Ex)
            {

                // Any exception ends the read with false; items added before the failure stay in
                // the collection.
                return false;
            }
        }

        private void SetUserID(IDataParameterCollection IParams, Type objType)
        {
            // get the Query Properties of the Data Object
            QueryAdapter queryAdapterObject = _queryManager.GetQueryAdapterObject(objType);
            List<AttributeInfoObject> oSymUserFieldAttributeList = queryAdapterObject.QueryDict.Get(typeof(SymUserFieldAttribute));

            // Types without a user field, or with a null column name, leave the parameters as
            // SetData filled them.
            if ((oSymUserFieldAttributeList == null) || (oSymUserFieldAttributeList.Count == 0))
                return;

            AttributeInfoObject attrInfoObj = oSymUserFieldAttributeList[0];

            SymUserFieldAttribute fieldAttr = attrInfoObj.AttributeObj as SymUserFieldAttribute;

            string colName = fieldAttr.ColumnName;

            if (colName == null)
                return;
            
            // The logged-in user's ID by default, or the explicit UserID while IgnoreUserID is
            // true.
            string userID = AccessControlModel.UserID;

            if (SessionUserInfoObj.IgnoreUserID == true)
                userID = UserID;

            // make sure that the current property name matches
            // the string obtained from the Object.UserField Attribute
            foreach (IDataParameter paramObj in IParams)
            {

                string paramName1 = paramObj.ParameterName.Replace("@", "");

                if (paramName1 == colName)
                {
                    // now set the value in the paramValue1Obj objects (UID) to UserID
                    paramObj.Value = userID;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the current time: the local clock in UTC for Light, GETUTCDATE for SQL Server,
        /// SYSDATE for Oracle. DateTime(1,1,1) comes back when no row is read, the database type
        /// has no case, or the query fails.
        /// </summary>
        public DateTime GetDBCurrentDateTime()
        {
            string sCmd = "";

            DBType dbType = this._dataAdapter.CurrentDBType;

            DateTime dtVal = new DateTime(1, 1, 1);
            try
            {
                switch (dbType)
                {
                    case DBType.Light:
                        {
                            dtVal = DateTime.UtcNow;
                            break;
                        }
                    case DBType.Sql:
                        {
                            sCmd = "SELECT GETUTCDATE()";

                            IDataReader dataReader = this._dataAdapter.GetDataReader(sCmd);

                            // When a reader returns several rows, the last one's value is kept.
                            while (dataReader.Read() == true)
                            {
                                dtVal = (DateTime)dataReader[0];
                            }

                            dataReader.Close();

                            break;
                        }
                    case DBType.Oracle:
                        {
                            sCmd = "SELECT (SYSDATE) FROM SYS.DUAL";

                            IDataReader dataReader = this._dataAdapter.GetDataReader(sCmd);

                            while (dataReader.Read() == true)
                            {
                                dtVal = (DateTime)dataReader[0];
                            }

                            dataReader.Close();
                            break;
                        }
                }
            }
            catch (Exception Ex)
            {
                Debug.Assert(false, Ex.Message, Ex.StackTrace);
            }
            return dtVal;
        }

        /// <summary>
        /// Runs the same Initialized check as the first constructor, on this manager's own adapter
        /// with the given settings.
        /// </summary>
        public bool TestConnection(Valnoria.LightRidge.Options.DBOptions.DBInfo dbInfo)
        {
            return this._dataAdapter.Initialized(dbInfo);
        }

        /// <summary>
        /// Parameterless delegate returning object; the constructor methods emitted in
        /// internalPopulateCollection are bound to it and cached in dict.
        /// </summary>
        public delegate object GenericDel();
        #endregion Private methods

    }
}
