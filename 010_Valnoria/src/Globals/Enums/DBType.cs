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
		CUSTOM
	}
}
