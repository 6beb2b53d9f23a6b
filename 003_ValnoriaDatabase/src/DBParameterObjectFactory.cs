/*
 * Maps a .NET type and a provider choice to a typed ADO.NET parameter: an OleDbParameter for OleDB
 * or a SqlParameter for MSSQL. Strings keep the given size. Booleans and byte arrays get the
 * provider's boolean or binary type. DateTime and every other type are sent as 255-character text.
 * An unknown provider, or any exception during construction, yields null instead of a parameter,
 * so callers must check the result.
 */
using System;

namespace Valnoria.Database
{
    using Valnoria.Globals.Enums;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.OleDb;

    /// <summary>
    /// Database DBParameter Object Factory
    /// </summary>
    public class DBParameterObjectFactory
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DBParameterObjectFactory()
        {
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="paramName">Name of the param.</param>
        /// <param name="dbType">Type of the db.</param>
        /// <param name="type">The type.</param>
        /// <param name="size">The size.</param>
        /// <returns>Return a IDataParameter object by the specified parameters.</returns>
        public static IDataParameter GetParameter(
            string paramName,
            DBType dbType,
            Type type,
            int size)
        {
            // Any exception thrown while building a parameter is caught below and turned into a
            // null return, so a failure reaches callers only as a null result.
            try
            {
                switch (dbType)
                {
                    case DBType.OleDB:
                        #region
                        // Types are compared by exact identity, so a nullable type such as
                        // DateTime? matches none of these branches and falls to the final else.
                        if (type == typeof(string))
                        {
                            // Only -1 selects the 255-character default; any other value,
                            // including 0, is passed to the provider as given. Example: size 50
                            // gives BSTR(50), and size -1 gives BSTR(255).
                            if (size != -1)
                            {
                                return new OleDbParameter(paramName, OleDbType.BSTR, size);
                            }
                            else
                            {
                                return new OleDbParameter(paramName, OleDbType.BSTR, 255);
                            }
                        }
                        else if (type == typeof(DateTime))
                        {
                            // DateTime values are bound as BSTR text of length 255, not as a date
                            // type; the MSSQL branch does the same with NVarChar(255).
                            return new OleDbParameter(paramName, OleDbType.BSTR, 255);
                        }
                        else if (type == typeof(bool))
                        {
                            return new OleDbParameter(paramName, OleDbType.Boolean);
                        }
                        else if (type == typeof(byte[]))
                        {
                            return new OleDbParameter(paramName, OleDbType.Binary);
                        }
                        else
                        {
                            // Any type not matched above, such as int or decimal, is also bound as
                            // 255-character text.
                            return new OleDbParameter(paramName, OleDbType.BSTR, 255);
                        }
                    #endregion
                    case DBType.MSSQL:
                        #region
                        if (type == typeof(string))
                        {
                            if (size != -1)
                            {
                                return new SqlParameter(paramName, SqlDbType.NVarChar, size);
                            }
                            else
                            {
                                return new SqlParameter(paramName, SqlDbType.NVarChar, 255);
                            }
                        }
                        else if (type == typeof(DateTime))
                        {
                            return new SqlParameter(paramName, SqlDbType.NVarChar, 255);
                        }
                        else if (type == typeof(bool))
                        {
                            return new SqlParameter(paramName, SqlDbType.Bit);
                        }
                        else if (type == typeof(byte[]))
                        {
                            return new SqlParameter(paramName, SqlDbType.Binary);
                        }
                        else
                        {
                            return new SqlParameter(paramName, SqlDbType.NVarChar, 255);
                        }
                    #endregion
                    // Any DBType other than OleDB and MSSQL gets no parameter, and the caller
                    // receives null.
                    default:
                        #region
                        return null;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
