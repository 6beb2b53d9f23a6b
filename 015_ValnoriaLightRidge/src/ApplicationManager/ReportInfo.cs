/*
 * Holds the details of one report as plain settable string properties: server URL, report path,
 * database server and name, data source, report name and credentials. It also exposes static
 * helpers built on '/' as the path separator, with "/" as the initial report path. No method does
 * any work beyond storing and returning values.
 */
using System.Data.SqlClient;
using System.Net.Sockets;
using System;
using System.Windows.Forms;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Summary description for clsReportingServerDeployment.
	/// </summary>
	public class ReportInfo
	{
		#region Member Variables

		private string _dbName;
		private string databaseServer;
		private string reportPath;
		/// <summary>
		/// Only this field starts as ""; the other instance fields start as null.
		/// </summary>
		private string reportServerURL = "";
		private string userName;
		private string password;
		private string reportName;
		private string dataSourceName;

		/// <summary>
		/// Static initializers run in textual order, so pathSeparator is already '/' when the two
		/// fields below are built from it; moving them above it would give them '\0'.
		/// </summary>
		protected static char pathSeparator = '/';
		protected static char[] pathSeparatorArray = new char[]{pathSeparator};
		protected static string pathSeparatorString = new String(pathSeparator,1);
		#endregion

		#region Public Properties(Static)

			/// <summary>
			/// Returns the shared array itself, so a caller that changes an element changes it for
			/// every user of this property.
			/// </summary>
			public static char[] PathSeparatorArray
			{
				get
				{
					return pathSeparatorArray;
				}
			}

			public static string PathSeparatorString
			{
				get 
				{
					return pathSeparatorString;
				}
			}

			/// <summary>
			/// The root of the report server's folder tree, the same as PathSeparatorString.
			/// </summary>
			public static string InitialReportPath
			{
				get
				{
					return "/";
				}
			}
		#endregion

		#region Public Properties

			public string ReportServerURL
			{
				get
				{
					return reportServerURL;
				}
				set
				{
					reportServerURL = value;
				}
			}

			public string DBName
			{
				get
				{
					return _dbName;
				}
				set
				{
					this._dbName = value;
				}
			}

			public string DatabaseServer
			{
				get
				{
					return databaseServer;
				}
				set
				{
					databaseServer = value;
				}
			}

			public string ReportPath
			{
				get
				{
					return reportPath;
				}
				set
				{
					reportPath = value;
				}
			}

			public string UserName
			{
				get
				{
					return userName;
				}
				set
				{
					userName = value;
				}
			}

			/// <summary>
			/// Holds whatever string is assigned; nothing in this class encrypts or decrypts it.
			/// </summary>
			public string Password
			{
				get
				{
					return password;
				}
				set
				{
					password = value;
				}
			}

			public string ReportName
			{
				get
				{
					return reportName;
				}
				set
				{
					reportName = value;
				}
			}

			public string DataSourceName
			{
				get
				{
					return dataSourceName;
				}
				set
				{
					dataSourceName = value;
				}
			}
		#endregion
	}
}
