/*
 * Carries the settings needed to reach and run one report: server URL, database name and server,
 * report path and name, user credentials and data source name. Every instance string starts as an
 * empty string rather than null. Static members expose '/' as the path separator in char-array and
 * string form, and "/" as the initial report path.
 */
using  System.Windows.Forms;

using Valnoria.BusinessObjects;

using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.Reports
{
	/// <summary>
	/// Summary description for ReportInfo.
	/// </summary>
	public class ReportInfo
	{
		public ReportInfo()
		{
		}
		protected static char pathSeparator = '/';
		/// <summary>
		/// Both derived forms are built once from pathSeparator during static initialisation, which
		/// runs in declaration order, so pathSeparator must be declared first; assigning
		/// pathSeparator later does not change them.
		/// </summary>
		protected static char[] pathSeparatorArray = new char[]{pathSeparator};
		protected static string pathSeparatorString = new string(pathSeparator,1);
		public static char[] PathSeparatorArray { get{ return pathSeparatorArray; } }
		public static string PathSeparatorString { get{ return pathSeparatorString; } }
		public static string InitialReportPath { get{ return "/"; } }
		
		private string reportServerURL = "";
		public string ReportServerURL
			{
			get { return reportServerURL; }
			set {reportServerURL = value;}
			}
		private string _dbName = "";
		public string DBName
			{
			get { return _dbName; }
			set { _dbName = value;}
			}
		private string databaseServer = "";
		public string DatabaseServer
			{
			get { return databaseServer; }
			set { databaseServer = value;}
			}

		private string reportPath = "";
		public string ReportPath
			{
			get { return reportPath; }
			set { reportPath = value;}
			}
		
		private string userName = "";
		public string UserName
			{
			get { return userName; }
			set { userName = value;}
			}

		private string password = "";
		public string Password
			{
			get { return password; }
			set { password = value;}
			}
		private string reportName = "";
		public string ReportName
			{
			get { return reportName; }
			set { reportName = value;}
			}
		private string dataSourceName = "";
		public string DataSourceName
			{
			get { return dataSourceName; }
			set { dataSourceName = value;}
			}
	}
}
