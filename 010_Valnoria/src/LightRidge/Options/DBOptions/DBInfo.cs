using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.Options.DBOptions
{
	/// <summary>
	/// DB info class that contains the database details used for data import.
	/// </summary>
	[Serializable()]
	public class DBInfo
	{
		public event EventHandler DatabaseUserChanged;
		public event EventHandler DatabasePWDChanged;
		public event EventHandler DatabaseNameChanged;

		private string _databaseName = "";
		private string _serverName = "";
		private string _databaseFilePath = "";
		private int _portNumber = 0;
		/// <summary>
		/// ACCESS is the type used whenever a constructor does not pass one.
		/// </summary>
		private DBType _dbType = DBType.ACCESS;
		private object _parent = null;
		private string _databaseUser = "";
		private string _databasePWD = "";
		private bool _isDirty = false;
		private string _intervalUnits = "";

		/// <summary>
		/// blank constructor.
		/// </summary>
		public DBInfo()
		{ }

		/// <summary>
		/// DBInfo class constructor.
		/// </summary>
		/// <param name="dbName">Name of the data historian database.</param>
		public DBInfo(string dbName)
		{
			_databaseName = dbName;
		}

		/// <summary>
		/// DBInfo class constructor.
		/// </summary>
		/// <param name="dbName">Name of the data historian database.</param>
		/// <param name="serverName">Server name where the data historian database exists.</param>
		public DBInfo(string dbName, string serverName)
		{
			_databaseName = dbName;
			_serverName = serverName;
		}

		/// <summary>
		/// DBInfo class constructor.
		/// </summary>
		/// <param name="dbName">Name of the data historian database.</param>
		/// <param name="serverName">Server name where the data historian database exists.</param>
		/// <param name="databaseType">Type of the database.</param>
		public DBInfo(string dbName, string serverName, DBType databaseType)
		{
			_databaseName = dbName;
			_serverName = serverName;
			_dbType = databaseType;
		}

		/// <summary>
		/// DBInfo class constructor.
		/// </summary>
		/// <param name="dbName">Name of the data historian database.</param>
		/// <param name="serverName">Server name where the data historian database exists.</param>
		/// <param name="portNumber">Port number for the connection</param>
		public DBInfo(string dbName, string serverName, int portNumber)
		{
			_databaseName = dbName;
			_serverName = serverName;
			_portNumber = portNumber;
		}

		/// <summary>
		/// DBInfo class constructor.
		/// </summary>
		/// <param name="dbName">Name of the data historian database.</param>
		/// <param name="serverName">Server name where the data historian database exists.</param>
		/// <param name="portNumber">Port number for the connection</param>
		/// <param name="databaseType">Type of the database.</param>
		/// <param name="location">Location of the database.</param>
		public DBInfo(string dbName, string serverName, int portNumber, DBType databaseType, string location)
		{
			_databaseName = dbName;
			_serverName = serverName;
			_portNumber = portNumber;
			_dbType = databaseType;
			_databaseFilePath = location;
		}

		/// <summary>
		/// Gets or sets the target database name.
		/// </summary>
		public string DatabaseName
		{
			get { return _databaseName; }
			set 
			{ 
				_databaseName = value;
				if (DatabaseNameChanged != null)
					DatabaseNameChanged(this, EventArgs.Empty);
				_isDirty = true;
			}
		}

		/// <summary>
		/// Gets or sets the database server name.
		/// </summary>
		public string ServerName
		{
			get { return _serverName; }
			set
			{
				_serverName = value;
				_isDirty = true;
			}
		}

		/// <summary>
		/// Gets or sets the type of the database to populate.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public DBType DatabaseType
		{
			get { return _dbType; }
			set
			{
				_dbType = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of the database type.
		/// </summary>
		public string DatabaseTypeStr
		{
			get
			{
				// DBType has several names for each kind; the text form is the first one declared
				// (ACCESS, SQLSERVER, ...), the one the callers compare with.
				foreach (System.Reflection.FieldInfo declared in typeof(DBType).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				{
					if ((DBType)declared.GetValue(null) == _dbType)
						return declared.Name;
				}
				return _dbType.ToString(SymConverter.Culture);
			}
			set
			{
				// Parsing ignores case, so any casing of an enum name is accepted; unknown text
				// throws and leaves the type unchanged.
				object oDBtype = Enum.Parse(typeof(DBType), value, true);
				_dbType = (DBType)oDBtype;
				_isDirty = true;
			}
		}

		/// <summary>
		/// Gets or sets the database port number.
		/// </summary>
		public int PortNumber
		{
			get { return _portNumber; }
			set
			{
				_portNumber = value;
				_isDirty = true;
			}
		}

		/// <summary>
		/// Gets or sets the database location.
		/// </summary>
		public string DatabaseFilePath
		{
			get { return _databaseFilePath; }
			set
			{
				_databaseFilePath = value;
				_isDirty = true;
			}
		}

		/// <summary>
		/// Excluded from XML so the back reference to the owning collection is not serialized.
		/// </summary>
		[Browsable(false), XmlIgnore()]
		public object Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// Gets or sets the Database UserName .
		/// </summary>
		public string DatabaseUser
		{
			get { return _databaseUser; }
			set 
			{ 
				_databaseUser = value;
				if (DatabaseUserChanged != null)
					DatabaseUserChanged(this, EventArgs.Empty);
				_isDirty = true;
			}
		}

		/// <summary>
		/// Gets or sets the value of Interval Units.
		/// </summary>
		public string IntervalUnits
		{
			get
			{
				return _intervalUnits;
			}
			set
			{
				_intervalUnits = value;
			}
		}

		/// <summary>
		/// Gets or sets the Database password.
		/// </summary>
		public string DatabasePWD
		{
			get { return _databasePWD; }
			set 
			{
				_databasePWD = value;
				if (DatabasePWDChanged != null)
					DatabasePWDChanged(this, EventArgs.Empty);
				_isDirty = true;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the connection info is dirty (whether it was modified).
		/// </summary>
		[XmlIgnore()]
		public bool IsDirty
		{
			get { return _isDirty; }
			set { _isDirty = value; }
		}
	}
}
