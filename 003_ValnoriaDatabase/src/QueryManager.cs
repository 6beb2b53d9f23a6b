/*
 * Builds SQL text and ADO.NET commands for a business-object type by reading its Sym* attributes
 * through reflection, and caches one QueryAdapter per type. GetQueryAdapterObject is the entry
 * point: on a cache miss it runs ExtractQueryInfo, which fills the shared _queryDict with
 * attribute entries grouped by attribute type. The select, insert and delete builders then read
 * that same dictionary through QueryDict. CreateUpdateCommand works separately on a dictionary and
 * a list of changed column names passed in by the caller. UserID is copied into user-field
 * parameters when a command is built, so it must be set before that happens.
 */
namespace Valnoria.Database
{
    using Valnoria.BusinessObjects;
    using Fenvevel.Utils;
    using System;
    using System.Collections;
    using System.Data;
    using System.Reflection;

    /// <summary>
    /// Query Manager
    /// </summary>
    public class QueryManager
    {
        #region Instance Fields
        /// <summary>
        /// Supplies the current DBType and creates the typed parameters for every command built
        /// here.
        /// </summary>
        private DataAdapter _dataAdapter;
        /// <summary>
        /// Maps each Type to its QueryAdapter; an entry is built once and then returned unchanged
        /// on later requests.
        /// </summary>
        private Hashtable _queryAdapterHash = new Hashtable();
        private string _uid;
        /// <summary>
        /// Working dictionary for the type being processed. ExtractQueryInfo replaces it with a new
        /// instance for each type, and the select, insert and delete builders read it, so they give
        /// results for a type only right after its extraction.
        /// </summary>
        private QueryDictionary _queryDict;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public QueryManager(DataAdapter dataAdapter)
        {
            _dataAdapter = dataAdapter;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the query adapter obj.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <returns>Returns a QueryAdapter object.</returns>
        public QueryAdapter GetQueryAdapterObject(Type type)
        {
            // Cache hit: the stored adapter is returned as is, including an insert command that
            // holds the UserID value from when it was built.
            if (_queryAdapterHash.ContainsKey(type))
            {
                return (QueryAdapter)_queryAdapterHash[type];
            }
            else
            {
                // Cache miss: the adapter is built and stored before it is returned, so the next
                // call with the same type takes the branch above.
                QueryAdapter qObj = CreateQueryAdapterObj(type);
                _queryAdapterHash.Add(type, qObj);
                return qObj;
            }
        }

        /// <summary>
        /// Creates the query adapter obj.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <returns>Returns a QueryAdapter object.</returns>
        private QueryAdapter CreateQueryAdapterObj(Type objType)
        {
            QueryAdapter qObj = new QueryAdapter();
            // Must run first: it replaces _queryDict, and the QueryDict property read on the
            // following lines returns that new dictionary.
            ExtractQueryInfo(objType);
            // The adapter keeps a reference to this type's dictionary. A later extraction for
            // another type assigns a new dictionary to the field and leaves this one untouched.
            qObj.QueryDict = QueryDict;
            qObj.SelectQuery = CreateSelectQuery();
            // Only the select, insert and delete parts are built here. UpdateCommand stays null
            // unless a caller sets it, for example with the result of CreateUpdateCommand.
            qObj.InsertCommand = CreateInsertCommand();
            qObj.DeleteCommand = CreateDeleteCommand();

            return qObj;
        }

        /// <summary>
        /// Extracts the query info.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        private void ExtractQueryInfo(Type objType)
        {
            // A fresh dictionary on each call, so entries from a previously processed type never
            // mix into this one.
            _queryDict = new QueryDictionary();

            // If the type has no table attribute, the dictionary stays empty and no property is
            // examined. Only the first table attribute found is recorded.
            SymDataTableAttribute[] attrArr = (SymDataTableAttribute[])objType.GetCustomAttributes(typeof(SymDataTableAttribute), true);
            if (attrArr.Length > 0)
            {
                AttributeInfoObject attInfoObj = new AttributeInfoObject();
                attInfoObj.AttributeObj = attrArr[0];
                _queryDict.Add(typeof(SymDataTableAttribute), attInfoObj);

                // DeclaredOnly limits the scan to public instance properties declared on this type
                // itself, so properties inherited from a base class are not mapped.
                PropertyInfo[] propInfoArr = objType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                foreach (PropertyInfo propInfo in propInfoArr)
                {
                    // Key, time and user attributes are checked in that order, and the first match
                    // ends this property's processing via continue. A key property is therefore
                    // never also recorded as a data, child or complex field.
                    SymKeyFieldAttribute[] keyFieldArr = (SymKeyFieldAttribute[])propInfo.GetCustomAttributes(typeof(SymKeyFieldAttribute), true);
                    if (keyFieldArr.Length > 0)
                    {
                        AttributeInfoObject keyAttInfoObj = new AttributeInfoObject();
                        keyAttInfoObj.PropInfoObj = propInfo;
                        keyAttInfoObj.AttributeObj = keyFieldArr[0];
                        _queryDict.Add(typeof(SymKeyFieldAttribute), keyAttInfoObj);
                        continue;
                    }

                    SymTimeFieldAttribute[] timeFieldArr = (SymTimeFieldAttribute[])propInfo.GetCustomAttributes(typeof(SymTimeFieldAttribute), true);
                    if (timeFieldArr.Length > 0)
                    {
                        AttributeInfoObject timeAttInfoObj = new AttributeInfoObject();
                        timeAttInfoObj.PropInfoObj = propInfo;
                        timeAttInfoObj.AttributeObj = timeFieldArr[0];
                        _queryDict.Add(typeof(SymTimeFieldAttribute), timeAttInfoObj);
                        continue;
                    }

                    SymUserFieldAttribute[] userFldAttrArr = (SymUserFieldAttribute[])propInfo.GetCustomAttributes(typeof(SymUserFieldAttribute), true);
                    if (userFldAttrArr.Length > 0)
                    {
                        AttributeInfoObject timeAttInfoObj = new AttributeInfoObject();
                        timeAttInfoObj.PropInfoObj = propInfo;
                        timeAttInfoObj.AttributeObj = userFldAttrArr[0];
                        _queryDict.Add(typeof(SymUserFieldAttribute), timeAttInfoObj);
                        continue;
                    }

                    SymDataFieldAttribute[] dataFieldArr = (SymDataFieldAttribute[])propInfo.GetCustomAttributes(typeof(SymDataFieldAttribute), true);
                    if (dataFieldArr.Length > 0)
                    {
                        // A data field with a non-empty column name and a DateTime property type
                        // is recorded twice: under the DateTime key here and under the data-field
                        // key below.
                        if (dataFieldArr[0].ColumnName != "")
                        {
                            if (propInfo.PropertyType == typeof(System.DateTime))
                            {
                                AttributeInfoObject timeAttInfoObj = new AttributeInfoObject();
                                timeAttInfoObj.PropInfoObj = propInfo;
                                timeAttInfoObj.AttributeObj = dataFieldArr[0];
                                _queryDict.Add(typeof(DateTime), timeAttInfoObj);
                            }
                        }

                        AttributeInfoObject dataAttInfoObj = new AttributeInfoObject();
                        dataAttInfoObj.PropInfoObj = propInfo;
                        dataAttInfoObj.AttributeObj = dataFieldArr[0];
                        _queryDict.Add(typeof(SymDataFieldAttribute), dataAttInfoObj);
                    }

                    // Child and complex attributes are checked without a continue, so a property
                    // that carries a data-field attribute can also appear in these lists.
                    SymChildDataAttribute[] childDataArr = (SymChildDataAttribute[])propInfo.GetCustomAttributes(typeof(SymChildDataAttribute), false);
                    if (childDataArr.Length > 0)
                    {
                        AttributeInfoObject timeAttInfoObj = new AttributeInfoObject();
                        timeAttInfoObj.PropInfoObj = propInfo;
                        timeAttInfoObj.AttributeObj = childDataArr[0];
                        _queryDict.Add(typeof(SymChildDataAttribute), timeAttInfoObj);
                    }

                    SymComplexFieldAttribute[] complexFieldArr = (SymComplexFieldAttribute[])propInfo.GetCustomAttributes(typeof(SymComplexFieldAttribute), false);
                    if (complexFieldArr.Length > 0)
                    {
                        AttributeInfoObject timeAttInfoObj = new AttributeInfoObject();
                        timeAttInfoObj.PropInfoObj = propInfo;
                        timeAttInfoObj.AttributeObj = complexFieldArr[0];
                        _queryDict.Add(typeof(SymComplexFieldAttribute), timeAttInfoObj);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the select query.
        /// </summary>
        /// <returns>Returns a Select statement.</returns>
        private string CreateSelectQuery()
        {
            string query = "";
            // Columns are appended in a fixed group order: key, user, time, then data. Example:
            // table T with key Id, user ModBy, time ModOn and data Name gives " SELECT
            // Id,ModBy,ModOn,Name FROM T".
            string selStr = " SELECT ";
            string tableName = "";

            //get table info
            if (QueryDict.Get(typeof(SymDataTableAttribute)) != null)
            {
                // The table list holds one entry, since ExtractQueryInfo adds only the first table
                // attribute; the loop just copies its name.
                for (int count = 0; count < QueryDict.Get(typeof(SymDataTableAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymDataTableAttribute))[count];
                    SymDataTableAttribute dataTable = propInfoObj.AttributeObj as SymDataTableAttribute;
                    tableName = dataTable.TableName;
                }
            }

            //get key field info
            if (QueryDict.Get(typeof(SymKeyFieldAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymKeyFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymKeyFieldAttribute))[count];
                    SymKeyFieldAttribute keyFldObj = propInfoObj.AttributeObj as SymKeyFieldAttribute;
                    selStr += keyFldObj.ColumnName + ",";
                }
            }

            if (QueryDict.Get(typeof(SymUserFieldAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymUserFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymUserFieldAttribute))[count];
                    SymUserFieldAttribute symTimeFldAttribute = propInfoObj.AttributeObj as SymUserFieldAttribute;
                    selStr += symTimeFldAttribute.ColumnName + ",";
                }
            }

            if (QueryDict.Get(typeof(SymTimeFieldAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymTimeFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymTimeFieldAttribute))[count];
                    SymTimeFieldAttribute symTimeFldAttribute = propInfoObj.AttributeObj as SymTimeFieldAttribute;
                    selStr += symTimeFldAttribute.ColumnName + ",";
                }
            }

            if (QueryDict.Get(typeof(SymDataFieldAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymDataFieldAttribute)).Count; count++)
                {

                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymDataFieldAttribute))[count];
                    SymDataFieldAttribute dataFldObj = propInfoObj.AttributeObj as SymDataFieldAttribute;
                    selStr += dataFldObj.ColumnName + ",";
                }
            }
            // Drops the trailing comma after the last column. With no columns at all, it removes
            // the space after SELECT instead.
            selStr = selStr.Remove(selStr.Length - 1, 1);
            query = selStr + " FROM " + tableName;

            return query;
        }

        /// <summary>
        /// Creates the update command.
        /// </summary>
        /// <param name="arrUpdatedColumns">The updated columns.</param>
        /// <param name="queryDict">The query dict.</param>
        /// <returns>Returns a IDbCommand instance.</returns>
        public IDbCommand CreateUpdateCommand(ArrayList arrUpdatedColumns, QueryDictionary queryDict)
        {
            // Builds an UPDATE from the queryDict argument rather than the QueryDict property. It
            // sets only the user, time and data columns whose names appear in arrUpdatedColumns,
            // and puts every key column in the WHERE clause. Example: table T, arrUpdatedColumns
            // {Name}, key Id gives "Update T Set Name=@Name WHERE Id=@Id".
            string uQuery = "";
            string uDataQuery = "";
            string whereQuery = " WHERE ";
            string commandText = "";
            string tableName = "";
            // Parameters are added to this command in the same order their placeholders appear in
            // the text: SET columns by group, then keys.
            IDbCommand command = DBCoreObjectFactory.GetCommand(_dataAdapter.CurrentDBType);
            IDataParameterCollection paramCollection = command.Parameters;
            //get table info
            if (queryDict.Get(typeof(SymDataTableAttribute)) != null)
            {
                for (int count = 0; count < queryDict.Get(typeof(SymDataTableAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = queryDict.Get(typeof(SymDataTableAttribute))[count];
                    SymDataTableAttribute dataTable = propInfoObj.AttributeObj as SymDataTableAttribute;
                    tableName = dataTable.TableName;
                    uQuery = "Update " + tableName + " Set ";
                }
            }

            if (queryDict.Get(typeof(SymUserFieldAttribute)) != null)
            {
                for (int count = 0; count < queryDict.Get(typeof(SymUserFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = queryDict.Get(typeof(SymUserFieldAttribute))[count];
                    SymUserFieldAttribute symUserFldAttribute = propInfoObj.AttributeObj as SymUserFieldAttribute;
                    PropertyInfo propInfo = propInfoObj.PropInfoObj;
                    // ArrayList.Contains compares the column-name strings by value,
                    // case-sensitively.
                    if (arrUpdatedColumns.Contains(symUserFldAttribute.ColumnName))
                    {
                        string pName = "@" + symUserFldAttribute.ColumnName;
                        int size = symUserFldAttribute.Size;
                        IDataParameter dbParam = _dataAdapter.GetParameter(pName, propInfo.PropertyType, size);
                        // User-field parameters receive the current UserID value now. Time and
                        // data parameters are left without a value for the caller to fill.
                        dbParam.Value = UserID;
                        paramCollection.Add(dbParam);
                        uDataQuery = uDataQuery + symUserFldAttribute.ColumnName + "=@" + symUserFldAttribute.ColumnName + ",";
                    }

                }
            }

            if (queryDict.Get(typeof(SymTimeFieldAttribute)) != null)
            {
                for (int count = 0; count < queryDict.Get(typeof(SymTimeFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = queryDict.Get(typeof(SymTimeFieldAttribute))[count];
                    SymTimeFieldAttribute symTimeFldAttribute = propInfoObj.AttributeObj as SymTimeFieldAttribute;
                    PropertyInfo propInfo = propInfoObj.PropInfoObj;
                    if (arrUpdatedColumns.Contains(symTimeFldAttribute.ColumnName))
                    {
                        string pName = "@" + symTimeFldAttribute.ColumnName;
                        int size = symTimeFldAttribute.Size;
                        IDataParameter dbParam = _dataAdapter.GetParameter(pName, propInfo.PropertyType, size);
                        paramCollection.Add(dbParam);
                        uDataQuery = uDataQuery + symTimeFldAttribute.ColumnName + "=@" + symTimeFldAttribute.ColumnName + ",";
                    }

                }
            }

            if (queryDict.Get(typeof(SymDataFieldAttribute)) != null)
            {
                for (int count = 0; count < queryDict.Get(typeof(SymDataFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = queryDict.Get(typeof(SymDataFieldAttribute))[count];
                    SymDataFieldAttribute symDataFldAttribute = propInfoObj.AttributeObj as SymDataFieldAttribute;
                    PropertyInfo propInfo = propInfoObj.PropInfoObj;
                    if (arrUpdatedColumns.Contains(symDataFldAttribute.ColumnName))
                    {
                        string pName = "@" + symDataFldAttribute.ColumnName;
                        int size = symDataFldAttribute.Size;
                        IDataParameter dbParam = _dataAdapter.GetParameter(pName, propInfo.PropertyType, size);
                        paramCollection.Add(dbParam);
                        uDataQuery = uDataQuery + symDataFldAttribute.ColumnName + "=@" + symDataFldAttribute.ColumnName + ",";
                    }

                }
            }

            // Key columns are not filtered by arrUpdatedColumns; each one is always added to the
            // WHERE clause.
            if (queryDict.Get(typeof(SymKeyFieldAttribute)) != null)
            {
                for (int count = 0; count < queryDict.Get(typeof(SymKeyFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = queryDict.Get(typeof(SymKeyFieldAttribute))[count];
                    SymKeyFieldAttribute symKeyFldAttribute = propInfoObj.AttributeObj as SymKeyFieldAttribute;
                    PropertyInfo propInfo = propInfoObj.PropInfoObj;
                    string pName = "@" + symKeyFldAttribute.ColumnName;                    
                    int size = symKeyFldAttribute.Size;
                    IDataParameter dbParam = _dataAdapter.GetParameter(pName, propInfo.PropertyType, size);
                    dbParam.ParameterName = pName;
                    paramCollection.Add(dbParam);
                    whereQuery = whereQuery + symKeyFldAttribute.ColumnName + "=@" + symKeyFldAttribute.ColumnName + " AND ";
                }
            }

            // Removes the trailing comma. If no column in arrUpdatedColumns matched, uDataQuery is
            // empty and Remove throws ArgumentOutOfRangeException.
            uDataQuery = uDataQuery.Remove(uDataQuery.Length - 1, 1);
            // Removes the trailing " AND ", which is exactly five characters. Example: " WHERE
            // Id=@Id AND " becomes " WHERE Id=@Id". At least one key field is needed for a
            // complete clause.
            whereQuery = whereQuery.Remove(whereQuery.Length - 5, 5);
            commandText = uQuery + uDataQuery + whereQuery;
            command.CommandText = commandText;

            return command;
        }

        /// <summary>
        /// Creates the insert command.
        /// </summary>
        /// <returns>Returns a IDbCommand instance.</returns>
        private IDbCommand CreateInsertCommand()
        {
            // Lists key, user, time and data columns in that order, each with a matching
            // @-prefixed placeholder and a parameter added in the same order. Example: table T,
            // key Id, data Name gives "Insert into T (Id,Name) VALUES (@Id,@Name)".
            string uQuery = "";
            string uDataQuery = " (";
            string uParamQuery = " VALUES (";
            string commandText = "";
            string tableName = "";
            // The command's provider type is taken from the adapter's CurrentDBType at build time,
            // and the command is cached with the adapter.
            IDbCommand command = DBCoreObjectFactory.GetCommand(_dataAdapter.CurrentDBType);
            IDataParameterCollection paramCollection = command.Parameters;
            //get table info
            if (QueryDict.Get(typeof(SymDataTableAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymDataTableAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymDataTableAttribute))[count];
                    SymDataTableAttribute dataTable = propInfoObj.AttributeObj as SymDataTableAttribute;
                    tableName = dataTable.TableName;
                    uQuery = "Insert into " + tableName;
                }
            }

            if (QueryDict.Get(typeof(SymKeyFieldAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymKeyFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymKeyFieldAttribute))[count];
                    SymKeyFieldAttribute symKeyFldAttribute = propInfoObj.AttributeObj as SymKeyFieldAttribute;
                    PropertyInfo propInfo = propInfoObj.PropInfoObj;
                    String pName = "@" + symKeyFldAttribute.ColumnName;
                    int size = symKeyFldAttribute.Size;
                    uDataQuery += symKeyFldAttribute.ColumnName + ",";

                    IDataParameter dbParam = _dataAdapter.GetParameter(pName, propInfo.PropertyType, size);
                    paramCollection.Add(dbParam);
                    uParamQuery += "@" + symKeyFldAttribute.ColumnName + ",";
                }
            }

            if (QueryDict.Get(typeof(SymUserFieldAttribute)) != null) //User Field
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymUserFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymUserFieldAttribute))[count];
                    SymUserFieldAttribute symTimeFldAttribute = propInfoObj.AttributeObj as SymUserFieldAttribute;
                    PropertyInfo propInfo = propInfoObj.PropInfoObj;
                    string pName = "@" + symTimeFldAttribute.ColumnName;
                    int size = symTimeFldAttribute.Size;
                    uDataQuery = uDataQuery + symTimeFldAttribute.ColumnName + ",";
                    IDataParameter dbParam = _dataAdapter.GetParameter(pName, propInfo.PropertyType, size);
                    // The UserID value at build time is stored in the parameter. Because the
                    // adapter is cached, later changes to UserID do not reach this insert command.
                    dbParam.Value = UserID;
                    paramCollection.Add(dbParam);
                    uParamQuery = uParamQuery + "@" + symTimeFldAttribute.ColumnName + ",";
                }
            }

            if (QueryDict.Get(typeof(SymTimeFieldAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymTimeFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymTimeFieldAttribute))[count];
                    SymTimeFieldAttribute symTimeFldAttribute = propInfoObj.AttributeObj as SymTimeFieldAttribute;
                    PropertyInfo propInfo = propInfoObj.PropInfoObj;
                    string pName = "@" + symTimeFldAttribute.ColumnName;
                    int size = symTimeFldAttribute.Size;
                    uDataQuery = uDataQuery + symTimeFldAttribute.ColumnName + ",";
                    IDataParameter dbParam = _dataAdapter.GetParameter(pName, propInfo.PropertyType, size);
                    paramCollection.Add(dbParam);
                    uParamQuery = uParamQuery + "@" + symTimeFldAttribute.ColumnName + ",";
                }
            }

            if (QueryDict.Get(typeof(SymDataFieldAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymDataFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymDataFieldAttribute))[count];
                    SymDataFieldAttribute symDataFldAttribute = propInfoObj.AttributeObj as SymDataFieldAttribute;
                    PropertyInfo propInfo = propInfoObj.PropInfoObj;
                    string pName = "@" + symDataFldAttribute.ColumnName;
                    int size = symDataFldAttribute.Size;
                    uDataQuery = uDataQuery + symDataFldAttribute.ColumnName + ",";
                    IDataParameter dbParam = _dataAdapter.GetParameter(pName, propInfo.PropertyType, size);
                    paramCollection.Add(dbParam);
                    uParamQuery = uParamQuery + "@" + symDataFldAttribute.ColumnName + ",";
                }
            }
            // Both lists lose their trailing comma before their closing parentheses are appended.
            uDataQuery = uDataQuery.Remove(uDataQuery.Length - 1, 1);
            uParamQuery = uParamQuery.Remove(uParamQuery.Length - 1, 1);
            uParamQuery = uParamQuery + ")";
            uDataQuery = uDataQuery + ")";
            commandText = uQuery + uDataQuery + uParamQuery;
            command.CommandText = commandText;

            return command;
        }

        /// <summary>
        /// Creates the delete command.
        /// </summary>
        /// <returns>Returns a IDbCommand instance.</returns>
        private IDbCommand CreateDeleteCommand()
        {
            // Deletes by key only. Example: table T with key Id gives "Delete FROM T WHERE
            // Id=@Id". The trailing " AND " is trimmed the same way as in CreateUpdateCommand.
            string dQuery = "";
            string whereQuery = " WHERE ";
            string commandText = "";
            string tableName = "";
            IDbCommand command = DBCoreObjectFactory.GetCommand(_dataAdapter.CurrentDBType);
            IDataParameterCollection paramCollection = command.Parameters;
            //get table info
            if (QueryDict.Get(typeof(SymDataTableAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymDataTableAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymDataTableAttribute))[count];
                    SymDataTableAttribute dataTable = propInfoObj.AttributeObj as SymDataTableAttribute;
                    tableName = dataTable.TableName;
                    dQuery = "Delete FROM " + tableName;
                }
            }

            if (QueryDict.Get(typeof(SymKeyFieldAttribute)) != null)
            {
                for (int count = 0; count < QueryDict.Get(typeof(SymKeyFieldAttribute)).Count; count++)
                {
                    AttributeInfoObject propInfoObj = QueryDict.Get(typeof(SymKeyFieldAttribute))[count];
                    SymKeyFieldAttribute symKeyFldAttribute = propInfoObj.AttributeObj as SymKeyFieldAttribute;
                    string pName = "@" + symKeyFldAttribute.ColumnName;
                    int size = symKeyFldAttribute.Size;
                    // The type passed for this parameter is the attribute's runtime type, not the
                    // property type used by the insert and update builders.
                    IDataParameter dbParam = _dataAdapter.GetParameter(pName, symKeyFldAttribute.GetType(), size);
                    paramCollection.Add(dbParam);
                    whereQuery = whereQuery + symKeyFldAttribute.ColumnName + "=@" + symKeyFldAttribute.ColumnName + " AND ";
                }
            }
            whereQuery = whereQuery.Remove(whereQuery.Length - 5, 5);
            commandText = dQuery + whereQuery;
            command.CommandText = commandText;

            return command;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the user ID.
        /// </summary>
        /// <value>The user ID.</value>
        public string UserID
        {
            // Read by the insert and update builders at the moment they create user-field
            // parameters.
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// Gets or sets the query dict.
        /// </summary>
        /// <value>The query dict.</value>
        public QueryDictionary QueryDict
        {
            // Returns the same instance as _queryDict, which ExtractQueryInfo replaces per type.
            // Setting it changes what the select, insert and delete builders read.
            get { return _queryDict; }
            set { _queryDict = value; }
        }
        #endregion
    }
}
