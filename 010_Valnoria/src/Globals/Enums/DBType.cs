using System;

namespace Valnoria.Globals.Enums
{
	/// <summary>
	/// Summary description for DBType.
	/// </summary>
	[Serializable()]
	public enum DBType
	{
		/// <summary>
		/// Picks the kind of historian database a connection points to.
		/// </summary>
		ACCESS,
		SQLSERVER,
		ORACLE,
		CUSTOM,
		/// <summary>
		/// Data kept in XML recordset files, with no database server.
		/// </summary>
		XML,
		/// <summary>
		/// No database type was given.
		/// </summary>
		NOTSET,

		// The other names the parts use for the same kinds.
		Access = ACCESS, ACCESSDB = ACCESS, MDB = ACCESS, MSJET = ACCESS, OleDB = ACCESS, Light = ACCESS,
		MSSQL = SQLSERVER, MSSQLDB = SQLSERVER, SQL = SQLSERVER, Sql = SQLSERVER,
		Oracle = ORACLE,
		MSXMLRecordset = XML
	}
}
