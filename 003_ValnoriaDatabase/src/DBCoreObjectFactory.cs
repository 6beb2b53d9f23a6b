/*
 * Returns a new, unconfigured ADO.NET connection or command for a database kind: OleDb classes for
 * MDB, SqlClient classes for MSSQL, and null for any other kind, so callers must check the result.
 */
using System;

using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

using Valnoria.Globals;

namespace Valnoria.Database
{
	using Enums = Valnoria.Globals.Enums;
	public class DBCoreObjectFactory
	{
		public DBCoreObjectFactory(){}

		public static IDbConnection GetConnection(Enums.DBType dbType)
		{
			try {
				if (dbType == Enums.DBType.MDB) return new OleDbConnection();
				if (dbType == Enums.DBType.MSSQL) return new SqlConnection();

				return null;
			} catch (Exception ex) {
				return null;
			}
		}

		public static IDbCommand GetCommand(Enums.DBType dbType)
		{
			if (dbType == Enums.DBType.MDB) return new OleDbCommand();
			if (dbType == Enums.DBType.MSSQL) return new SqlCommand();

			return null;
		}
	}
}
