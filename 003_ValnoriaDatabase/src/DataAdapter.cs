/*
 * Keeps one shared ADO.NET connection and command, picked by database kind, for running SQL. A
 * caller first runs an Initialized overload or InitializedLoginDatabase, which builds the
 * connection string, opens the connection for MDB or MSSQL, and creates a command bound to it.
 * ExecuteQuery, PrepareQuery and ExecuteCommand then reopen that shared connection if it is closed
 * or broken, attach the current transaction, run, and close the connection again unless a
 * transaction is set. GetDataReader instead opens its own connection for each call, which closes
 * when the reader is closed.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Runtime.CompilerServices;

using Valnoria.Globals;
using Valnoria.LightRidge;

namespace Valnoria.Database
{
	using Enums = Valnoria.Globals.Enums;
	using Options = Valnoria.LightRidge.Options;
	public class DataAdapter
	{
		#region variable
		/// <summary>
		/// Set only after a successful open in the MDB or MSSQL branches. Initialized(string)
		/// leaves it unchanged, yet GetDataReader and GetParameter switch on it.
		/// </summary>
		private Enums.DBType _dbType;
		private bool _isInitialized = false;

		private string _connectionString = "";

		private IDbConnection _connection = null;
		private IDbCommand _command = null;
		/// <summary>
		/// When this is non-null, the execute methods attach it to each command and leave the
		/// connection open afterwards. The caller sets and clears it through ConnectionTransaction.
		/// </summary>
		private IDbTransaction _transaction = null;
		#endregion variable

		#region Constructor
		public DataAdapter()
		{
		}
		#endregion Constructor

		#region property
		private bool IsInitialized
		{
			get { return _isInitialized; }
			set { _isInitialized = value; }
		}

		public Enums.DBType CurrentDBType
		{
			get { return _dbType; }
		}

		public IDbTransaction ConnectionTransaction
		{
			get { return _transaction; }
			set { _transaction = value; }
		}
		#endregion property

		#region method
		/// <summary>
		/// Returns false when the MDB file is missing, when opening fails or for an unknown kind.
		/// XML succeeds without creating a connection. On success the connection is left open.
		/// </summary>
		public bool Initialized(Options.DBOptions.DBInfo dbInfo)
		{
			bool success = false;

			try {

				switch (dbInfo.DatabaseType) {
					case Enums.DBType.MDB:
						if (System.IO.File.Exists(dbInfo.DatabaseFilePath) == false) {
							// File.Exists is false on this path, so this returns false.
							return System.IO.File.Exists(dbInfo.DatabaseFilePath);
						}

						_connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbInfo.DatabaseFilePath +
								";User Id=" + dbInfo.DatabaseUser + ";Password=" + dbInfo.DatabasePWD + ";";

						_connection = new System.Data.OleDb.OleDbConnection(_connectionString);
						try {
							_connection.Open();
						} catch {
							return false;
						}

						_command = new System.Data.OleDb.OleDbCommand();
						_command.Connection = _connection;
						
						_dbType = dbInfo.DatabaseType;
						success = true;
						break;

					case Enums.DBType.MSSQL:
						// Integrated Windows security is used only when user and password are both
						// null or empty. A user name with an empty password switches to SQL login
						// and passes the empty password.
						if ((dbInfo.DatabaseUser == string.Empty || dbInfo.DatabaseUser == null) &&
							(dbInfo.DatabasePWD == string.Empty || dbInfo.DatabasePWD == null)) {
							_connectionString = "Server=" + dbInfo.ServerName +
									";Database=" + dbInfo.DatabaseName +
									";Integrated Security=SSPI";
						} else {
							_connectionString = "Server=" + dbInfo.ServerName +
									 ";Database=" + dbInfo.DatabaseName +
									 ";User ID=" + dbInfo.DatabaseUser +
									 ";Password=" + dbInfo.DatabasePWD +
									 ";Trusted_Connection=False";
						}
						_connection = new System.Data.SqlClient.SqlConnection(_connectionString);
						try {
							_connection.Open();
						} catch {
							return false;
						}
						
						_command = new System.Data.SqlClient.SqlCommand();
						_command.Connection = _connection;

						_dbType = dbInfo.DatabaseType;
						success = true;
						break;

					case Enums.DBType.XML:
						success = true;
						break;

					default:
						success = false;
						break;
				}

				IsInitialized = success;

				return success;

			} catch (Exception ex) {
				success = false;
				IsInitialized = success;
				Debug.Assert(false, ex.Message, ex.StackTrace);
				return success;
			}
		}

		/// <summary>
		/// Does the same setup as Initialized but reports the result as text. An empty string means
		/// success, which includes XML and any unknown kind, since the switch has no default.
		/// "False" means the MDB file is missing. Any other text is an exception message.
		/// </summary>
		public string InitializedLoginDatabase(Options.DBOptions.DBInfo dbInfo)
		{
			string success = "";

			try {

				switch (dbInfo.DatabaseType) {
					case Enums.DBType.MDB:
						if (System.IO.File.Exists(dbInfo.DatabaseFilePath) == false) {
							return System.IO.File.Exists(dbInfo.DatabaseFilePath).ToString();
						}

						_connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbInfo.DatabaseFilePath +
								";User Id=" + dbInfo.DatabaseUser + ";Password=" + dbInfo.DatabasePWD + ";";

						_connection = new System.Data.OleDb.OleDbConnection(_connectionString);
						try {
							_connection.Open();
						} catch (Exception ex) {
							return success = ex.Message;
						}

						_command = new System.Data.OleDb.OleDbCommand();
						_command.Connection = _connection;

						_dbType = dbInfo.DatabaseType;
						break;

					case Enums.DBType.MSSQL:
						if ((dbInfo.DatabaseUser == string.Empty || dbInfo.DatabaseUser == null) &&
							(dbInfo.DatabasePWD == string.Empty || dbInfo.DatabasePWD == null)) {
								_connectionString = "Server=" + dbInfo.ServerName +
								";Database=" + dbInfo.DatabaseName +
								";Integrated Security=SSPI";
						} else {
							_connectionString = "Server=" + dbInfo.ServerName +
									 ";Database=" + dbInfo.DatabaseName +
									 ";User ID=" + dbInfo.DatabaseUser +
									 ";Password=" + dbInfo.DatabasePWD +
									 ";Trusted_Connection=False;Connect Timeout=120";
						}
						
						_connection = new System.Data.SqlClient.SqlConnection(_connectionString);
						try {
							_connection.Open();
						} catch (Exception ex) {
							return success = ex.Message;
						}

						_command = new System.Data.SqlClient.SqlCommand();
						_command.Connection = _connection;

						_dbType = dbInfo.DatabaseType;
						break;

					case Enums.DBType.XML:
						break;
				}

				return success;

			} catch (Exception ex) {
				success = ex.Message;
				
				Debug.Assert(false, ex.Message, ex.StackTrace);
				return success;
			}
		}

		/// <summary>
		/// Builds OleDb objects whatever the string names. It neither opens the connection nor sets
		/// _dbType.
		/// </summary>
		public bool Initialized(string connectStr)
		{
			bool success = false;
			
			try {
				_connectionString = connectStr;

				_connection = new System.Data.OleDb.OleDbConnection(_connectionString);
				_command = new System.Data.OleDb.OleDbCommand();

				_command.Connection = _connection;

				success = true;
				IsInitialized = success;
				return success;

			} catch ( Exception ex ) {
				success = false;
				IsInitialized = success;
				Debug.Assert(false, ex.Message, ex.StackTrace);
				return success;
			}
		}

		public string GetConnectionString()
		{
			return _connectionString;
		}

		public IDbConnection GetConnection()
		{
			return _connection;
		}

		/// <summary>
		/// Synchronized locks on this instance, so ExecuteQuery, PrepareQuery, ExecuteCommand and
		/// GetDataReader never overlap on one adapter.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool ExecuteQuery(string sqlQuery)
		{
			try {

				// When no transaction is set, the previous call closed the connection, so each
				// call reopens it with the saved _connectionString.
				if (_connection.State == ConnectionState.Broken ||
					_connection.State == ConnectionState.Closed) {
					_connection.ConnectionString = _connectionString;
					_connection.Open();
				}

				_command.Transaction = _transaction;
				_command.CommandText = sqlQuery;
				// Zero removes the command timeout, so a long statement waits without limit.
				_command.CommandTimeout = 0;
				_command.ExecuteNonQuery();

				// The connection stays open while a transaction is set, because the transaction is
				// bound to it.
				if (_transaction == null) _connection.Close();

				return true;
			} catch ( Exception ex ) {
				Debug.Assert(false, ex.Message, ex.StackTrace);
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool PrepareQuery(IDbCommand cmd)
		{
			try {
				if (_connection.State == ConnectionState.Broken ||
					_connection.State == ConnectionState.Closed) {
					_connection.ConnectionString = _connectionString;
					_connection.Open();

					// Polls in 10 ms steps while the connection reports Connecting, before binding
					// the command.
					while (_connection.State == ConnectionState.Connecting) {
						System.Threading.Thread.Sleep(10);
					}
				}

				// The caller's command is rebound to the shared connection and current
				// transaction, replacing whatever it carried.
				cmd.Transaction = _transaction;
				cmd.Connection = _connection;
				cmd.Prepare();

				if (_transaction == null) _connection.Close();

				return true;
			} catch (Exception ex) {
				Debug.Assert(false, ex.Message, ex.StackTrace);
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool ExecuteCommand(IDbCommand cmd)
		{
			try {
				if (_connection.State == ConnectionState.Broken ||
					_connection.State == ConnectionState.Closed) {
					_connection.ConnectionString = _connectionString;
					_connection.Open();

					while (_connection.State == ConnectionState.Connecting) {
						System.Threading.Thread.Sleep(10);
					}
				}

				cmd.Transaction = _transaction;
				cmd.Connection = _connection;
				cmd.CommandTimeout = 0;
				cmd.ExecuteNonQuery();

				if (_transaction == null) _connection.Close();

				return true;
			} catch (Exception ex) {
				Debug.Assert(false, ex.Message, ex.StackTrace);
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public IDataReader GetDataReader(string queryString)
		{
			try {
				// Uses a separate connection for each call, so the reader is outside any
				// transaction and is not touched by the close steps of the other methods.
				// CommandBehavior.CloseConnection closes this connection when the caller closes
				// the reader.
				IDbConnection connection = DBCoreObjectFactory.GetConnection(_dbType);
				connection.ConnectionString = _connectionString;

				if (connection.State == ConnectionState.Broken ||
					connection.State == ConnectionState.Closed) {
					connection.Open();
				}

				IDbCommand readCommand = DBCoreObjectFactory.GetCommand(_dbType);
				readCommand.CommandText = queryString;
				readCommand.Connection = connection;
				readCommand.CommandTimeout = 0;

				return readCommand.ExecuteReader(CommandBehavior.CloseConnection);
			} catch (Exception ex) {
				// Any failure returns null, including the null the factory gives for an XML or
				// unknown kind. Callers must check for it.
				return null;
			}
		}

		public IDbCommand GetCommand()
		{
			return _command;
		}

		/// <summary>
		/// Returns an empty parameter of the provider that matches _dbType, or null for other
		/// kinds.
		/// </summary>
		public IDataParameter GetParameter()
		{
			if (_dbType == Enums.DBType.MDB)
				return new System.Data.OleDb.OleDbParameter();
			if (_dbType == Enums.DBType.MSSQL)
				return new System.Data.SqlClient.SqlParameter();

			return null;
		}

		public IDataParameter GetParameter(string paramName, Type type, int size)
		{
			// The size and CLR type are passed on unchanged, together with the current _dbType.
			return DBParameterObjectFactory.GetParameter(paramName, _dbType, type, size);
		}
		#endregion method
	}
}
