// Stand-in for Microsoft SQL Server: one client connection, from pre-login and login through SQL
// batches, RPC calls (sp_executesql, sp_prepexec/sp_execute, named procedures) and transaction
// requests, each run against the session's SQLite connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Valnoria.Stubs.SqlServer
{
    public sealed class SqlError : Exception
    {
        public readonly int Number;
        public readonly byte Severity;
        public SqlError(int number, string message, byte severity = 16) : base(message) { Number = number; Severity = severity; }
    }

    public sealed class Session
    {
        private const string ServerName = "VALNORIA-STANDIN";
        private readonly TcpClient _client;
        private readonly Catalog _catalog;
        private readonly string _user, _password;
        private readonly PacketStream _io;
        private SqliteConnection _db;
        private SqliteTransaction _tx;
        private long _txId;
        private static long _nextTxId;
        private readonly Dictionary<int, string> _prepared = new Dictionary<int, string>();
        private int _nextHandle = 1;

        public Session(TcpClient client, Catalog catalog, string user, string password, ushort spid)
        {
            _client = client;
            _catalog = catalog;
            _user = user;
            _password = password;
            _io = new PacketStream(client.GetStream()) { Spid = spid };
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    TdsMessage msg = _io.Read();
                    if (msg == null) break;
                    // A pooled connection handed out again asks for a reset: an open transaction ends.
                    if ((msg.Status & 0x18) != 0) RollbackOpen();
                    switch (msg.Type)
                    {
                        case PacketType.PreLogin: PreLogin(); break;
                        case PacketType.Login7: if (!Login(msg.Payload)) return; break;
                        case PacketType.SqlBatch: Reply(w => Batch(w, msg.Payload)); break;
                        case PacketType.Rpc: Reply(w => RpcRequest(w, msg.Payload)); break;
                        case PacketType.TransactionManager: Reply(w => TransactionRequest(w, msg.Payload)); break;
                        case PacketType.Attention:
                            var a = new TokenWriter();
                            a.Done(TokenWriter.DoneAttn, 0, 0);
                            _io.Write(PacketType.Reply, a.ToArray());
                            break;
                        default:
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is System.IO.IOException || ex is SocketException || ex is ObjectDisposedException))
                    Console.Error.WriteLine("session " + _io.Spid + ": " + ex.Message);
            }
            finally
            {
                RollbackOpen();
                _db?.Dispose();
                _client.Close();
            }
        }

        private void RollbackOpen()
        {
            if (_tx == null) return;
            try { _tx.Rollback(); } catch (Exception) { }
            _tx.Dispose();
            _tx = null;
        }

        private void Reply(Action<TokenWriter> body)
        {
            var w = new TokenWriter();
            try
            {
                body(w);
            }
            catch (Exception e) when (!(e is System.IO.IOException || e is SocketException))
            {
                // Whatever the request met, the client gets an error and the session goes on.
                w = new TokenWriter();
                w.Error(50000, 1, 16, e.Message, ServerName);
                w.Done(TokenWriter.DoneError, 0, 0);
            }
            _io.Write(PacketType.Reply, w.ToArray());
        }

        private void PreLogin()
        {
            // VERSION, ENCRYPTION (not supported: nothing is encrypted), INSTOPT, THREADID, MARS.
            var options = new List<(byte token, byte[] data)>
            {
                (0x00, new byte[] { 11, 0, 0, 0, 0, 0 }),
                (0x01, new byte[] { 0x02 }),
                (0x02, new byte[] { 0x00 }),
                (0x03, new byte[0]),
                (0x04, new byte[] { 0x00 }),
            };
            var w = new TokenWriter();
            int offset = options.Count * 5 + 1;
            foreach (var o in options)
            {
                w.Byte(o.token);
                w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                w.Byte((byte)(o.data.Length >> 8)); w.Byte((byte)o.data.Length);
                offset += o.data.Length;
            }
            w.Byte(0xFF);
            foreach (var o in options) w.Bytes(o.data);
            _io.Write(PacketType.Reply, w.ToArray());
        }

        private static string Field(byte[] p, int at)
        {
            int offset = BitConverter.ToUInt16(p, at), chars = BitConverter.ToUInt16(p, at + 2);
            return Encoding.Unicode.GetString(p, offset, chars * 2);
        }

        private bool Login(byte[] p)
        {
            int packetSize = BitConverter.ToInt32(p, 8);
            string user = Field(p, 40);
            int pwOffset = BitConverter.ToUInt16(p, 44), pwChars = BitConverter.ToUInt16(p, 46);
            var pw = new byte[pwChars * 2];
            for (int i = 0; i < pw.Length; i++)
            {
                int b = p[pwOffset + i] ^ 0xA5;
                pw[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            string password = Encoding.Unicode.GetString(pw);
            string database = Field(p, 68);
            bool integrated = (p[25] & 0x80) != 0;

            var w = new TokenWriter();
            // Every integrated (Windows) login is refused here, while SQL Server can accept
            // Windows authentication.
            if (integrated || user.Length == 0)
                return LoginFailed(w, 18452, "Login failed. The login is from an untrusted domain and cannot be used with Windows authentication.");
            // With no configured user, any login name and password are accepted, while SQL Server
            // always checks the credentials.
            if (_user != null && (user != _user || password != (_password ?? "")))
                return LoginFailed(w, 18456, "Login failed for user '" + user + "'.");
            if (database.Length == 0) database = _catalog.DefaultDatabase ?? "master";
            if (!_catalog.Exists(database))
                return LoginFailed(w, 4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.");

            _db = _catalog.Open(database);
            if (packetSize >= 512 && packetSize <= 32767) _io.PacketSize = packetSize;

            w.EnvChange(1, database, "master");
            w.Info(5701, 2, 0, "Changed database context to '" + database + "'.", ServerName);
            w.EnvChange(2, "us_english", "");
            w.EnvChangeBinary(7, TokenWriter.Collation, new byte[0]);
            w.LoginAck("Microsoft SQL Server");
            w.EnvChange(4, _io.PacketSize.ToString(CultureInfo.InvariantCulture), "4096");
            w.Done(TokenWriter.DoneFinal, 0, 0);
            _io.Write(PacketType.Reply, w.ToArray());
            return true;
        }

        private bool LoginFailed(TokenWriter w, int number, string message)
        {
            w.Error(number, 1, 14, message, ServerName);
            w.Done(TokenWriter.DoneError, 0, 0);
            _io.Write(PacketType.Reply, w.ToArray());
            return false;
        }

        // ----- SQL batches -----

        private void Batch(TokenWriter w, byte[] payload)
        {
            var r = new PayloadReader(payload);
            r.SkipAllHeaders();
            string sql = Encoding.Unicode.GetString(payload, r.Pos, payload.Length - r.Pos);
            try
            {
                var statements = Translator.Translate(sql);
                if (statements.Count == 0) { w.Done(TokenWriter.DoneFinal, 0, 0); return; }
                for (int i = 0; i < statements.Count; i++)
                    RunStatement(w, statements[i], null, i < statements.Count - 1 ? TokenWriter.DoneMore : TokenWriter.DoneFinal, false);
            }
            catch (SqlError e)
            {
                w.Error(e.Number, 1, e.Severity, e.Message, ServerName);
                w.Done(TokenWriter.DoneError, 0, 0);
            }
        }

        /// <summary>
        /// Runs one statement and writes its result set (if any) and its DONE token; inside a
        /// procedure call the DONE is a DONEINPROC.
        /// </summary>
        private void RunStatement(TokenWriter w, Statement st, List<RpcParam> args, ushort more, bool inProc)
        {
            void Done(ushort status, ushort cmd, long count)
            {
                if (inProc) w.DoneInProc((ushort)(status | TokenWriter.DoneMore), cmd, count);
                else w.Done((ushort)(status | more), cmd, count);
            }

            string h0 = st.Head[0], h1 = st.Head.Length > 1 ? st.Head[1] : "";
            // SET, USE and PRINT produce only a DONE here. The database stays the one opened at
            // login, no ENVCHANGE is sent and PRINT sends no INFO message, unlike SQL Server.
            if (h0 == "SET" || h0 == "USE" || h0 == "PRINT") { Done(0, 0, 0); return; }
            if ((h0 == "BEGIN" && (h1 == "TRAN" || h1 == "TRANSACTION")))
            {
                BeginTransaction(w);
                Done(0, 0, 0);
                return;
            }
            if (h0 == "COMMIT" || (h0 == "ROLLBACK" && h1 != "TO"))
            {
                EndTransaction(w, h0 == "COMMIT");
                Done(0, 0, 0);
                return;
            }
            // Any EXEC inside a batch fails with 2812, even for procedures SQL Server would run.
            if (h0 == "EXEC" || h0 == "EXECUTE")
                throw new SqlError(2812, "Could not find stored procedure '" + (st.Tokens.Count > 1 ? st.Tokens[1].Text : "") + "'.");

            using var cmd = _db.CreateCommand();
            cmd.Transaction = _tx;
            cmd.CommandText = st.Sql;
            if (args != null)
            {
                foreach (var a in args)
                {
                    string name = a.Name.StartsWith("@") ? a.Name : "@" + a.Name;
                    if (st.Sql.IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0) continue;
                    cmd.Parameters.AddWithValue(name, ToSqlite(a.Value));
                }
            }

            ushort curCmd = h0 == "SELECT" ? TokenWriter.CmdSelect : h0 == "INSERT" ? TokenWriter.CmdInsert
                : h0 == "UPDATE" ? TokenWriter.CmdUpdate : h0 == "DELETE" ? TokenWriter.CmdDelete : TokenWriter.CmdNone;
            try
            {
                using var reader = cmd.ExecuteReader();
                if (reader.FieldCount > 0)
                {
                    var rows = new List<object[]>();
                    var declared = new ColumnKind?[reader.FieldCount];
                    bool first = true;
                    while (reader.Read())
                    {
                        if (first)
                        {
                            for (int c = 0; c < reader.FieldCount; c++) declared[c] = DeclaredKind(reader, c);
                            first = false;
                        }
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    if (first) for (int c = 0; c < reader.FieldCount; c++) declared[c] = DeclaredKind(reader, c);

                    var columns = new List<ResultColumn>();
                    for (int c = 0; c < reader.FieldCount; c++)
                    {
                        var kind = declared[c] ?? Results.FromValues(rows, c);
                        bool max = (kind == ColumnKind.NVarChar && rows.Any(x => x[c] is string s && s.Length > 4000))
                            || (kind == ColumnKind.VarBinary && rows.Any(x => x[c] is byte[] b && b.Length > 8000));
                        columns.Add(new ResultColumn { Name = reader.GetName(c), Kind = kind, Max = max });
                    }
                    var body = new TokenWriter();
                    Results.WriteMetadata(body, columns);
                    foreach (var row in rows) Results.WriteRow(body, columns, row);
                    w.Bytes(body.ToArray());
                    Done(TokenWriter.DoneCount, TokenWriter.CmdSelect, rows.Count);
                }
                else
                {
                    while (reader.NextResult()) { }
                    if (curCmd == TokenWriter.CmdNone) Done(0, 0, 0);
                    else Done(TokenWriter.DoneCount, curCmd, Math.Max(0, reader.RecordsAffected));
                }
            }
            catch (SqliteException e)
            {
                throw Map(e);
            }
            catch (InvalidOperationException e)
            {
                // A @name that the call gave no value for: SQL Server's "Must declare the scalar variable".
                var named = new HashSet<string>((args ?? new List<RpcParam>()).Select(a => a.Name.TrimStart('@')), StringComparer.OrdinalIgnoreCase);
                var missing = st.Tokens.FirstOrDefault(t => t.Kind == TokenKind.Word && t.Text.StartsWith("@") && !t.Text.StartsWith("@@") && !named.Contains(t.Text.Substring(1)));
                if (missing != null) throw new SqlError(137, "Must declare the scalar variable \"" + missing.Text + "\".", 15);
                throw Map(e);
            }
            catch (ConversionException e)
            {
                throw new SqlError(245, e.Message);
            }
        }

        /// <summary>The declared type of a table column in the current row, if it has one.</summary>
        private static ColumnKind? DeclaredKind(SqliteDataReader reader, int ordinal)
        {
            try
            {
                string name = reader.GetDataTypeName(ordinal);
                // Without a declared type SQLite names the storage class of the value instead.
                if (name == "INTEGER" || name == "REAL" || name == "TEXT" || name == "BLOB") return null;
                return Results.FromDeclared(name);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case DateTime d: return Results.DateText(d);
                case Guid g: return g.ToString().ToUpperInvariant();
                case decimal m: return (double)m;
                default: return v;
            }
        }

        private static readonly Regex NoTable = new Regex("no such table: (?:main\\.)?([^\\s']+)");
        private static readonly Regex NoColumn = new Regex("(?:no such column: |has no column named )([^\\s']+)");
        private static readonly Regex Unique = new Regex("UNIQUE constraint failed: ([^\\s']+)");
        private static readonly Regex MissingParameter = new Regex("Must add values for the following parameters: ?([^\\s,']*)");
        private static readonly Regex Syntax = new Regex("near \"([^\"]*)\": syntax error");

        private static SqlError Map(Exception e)
        {
            string m = e.Message;
            Match x;
            if ((x = NoTable.Match(m)).Success) return new SqlError(208, "Invalid object name '" + x.Groups[1].Value + "'.");
            if ((x = NoColumn.Match(m)).Success) return new SqlError(207, "Invalid column name '" + x.Groups[1].Value + "'.");
            if ((x = Unique.Match(m)).Success) return new SqlError(2627, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key in object '" + x.Groups[1].Value.Split('.')[0] + "'.", 14);
            if ((x = Syntax.Match(m)).Success) return new SqlError(102, "Incorrect syntax near '" + x.Groups[1].Value + "'.", 15);
            if ((x = MissingParameter.Match(m)).Success) return new SqlError(137, "Must declare the scalar variable \"" + x.Groups[1].Value + "\".", 15);
            if (m.Contains("out-of-range value")) return new SqlError(242, "The conversion of a nvarchar data type to a datetime data type resulted in an out-of-range value.");
            if (m.Contains("Conversion failed")) return new SqlError(241, m.Substring(m.IndexOf("Conversion failed")).TrimEnd('\'', '.') + ".");
            if (m.Contains("NOT NULL constraint failed")) return new SqlError(515, "Cannot insert the value NULL into column: " + m.Substring(m.IndexOf("failed:") + 7).Trim() + ".");
            if (m.Contains("already exists")) return new SqlError(2714, "There is already an object named in the database: " + m);
            return new SqlError(50000, m);
        }

        // ----- RPC -----

        private void RpcRequest(TokenWriter w, byte[] payload)
        {
            List<RpcCall> calls;
            try { calls = Rpc.Parse(payload); }
            catch (Exception e) when (!(e is SqlError))
            {
                w.Error(8009, 1, 16, "The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. " + e.Message, ServerName);
                w.Done(TokenWriter.DoneError, 0, 0);
                return;
            }
            for (int i = 0; i < calls.Count; i++)
            {
                ushort more = i < calls.Count - 1 ? TokenWriter.DoneMore : TokenWriter.DoneFinal;
                try
                {
                    int status = Call(w, calls[i]);
                    w.ReturnStatus(status);
                    w.DoneProc(more, 0xE0, 0);
                }
                catch (SqlError e)
                {
                    w.Error(e.Number, 1, e.Severity, e.Message, ServerName);
                    w.DoneProc((ushort)(TokenWriter.DoneError | more), 0xE0, 0);
                }
            }
        }

        private int Call(TokenWriter w, RpcCall call)
        {
            string name = (call.ProcName ?? "").ToLowerInvariant().Replace("[", "").Replace("]", "");
            if (name.StartsWith("sys.")) name = name.Substring(4);
            int id = call.ProcId != 0 ? call.ProcId
                : name == "sp_executesql" ? 10 : name == "sp_prepare" ? 11 : name == "sp_execute" ? 12
                : name == "sp_prepexec" ? 13 : name == "sp_unprepare" ? 15 : 0;
            var ps = call.Params;
            switch (id)
            {
                case 10: // sp_executesql @stmt, @params, args...
                    // The @params declaration list in ps[1] is skipped, so arguments are bound by
                    // name without the type conversion SQL Server applies from those declarations.
                    RunText(w, (string)ps[0].Value, ps.Skip(2).ToList());
                    return 0;
                case 11: // sp_prepare @handle OUTPUT, @params, @stmt
                    {
                        int handle = _nextHandle++;
                        _prepared[handle] = (string)ps[2].Value;
                        OutputHandle(w, ps[0], handle);
                        return 0;
                    }
                case 12: // sp_execute @handle, args...
                    {
                        int handle = Convert.ToInt32(ps[0].Value, CultureInfo.InvariantCulture);
                        if (!_prepared.TryGetValue(handle, out string sql)) throw new SqlError(8179, "Could not find prepared statement with handle " + handle + ".");
                        RunText(w, sql, ps.Skip(1).ToList());
                        return 0;
                    }
                case 13: // sp_prepexec @handle OUTPUT, @params, @stmt, args...
                    {
                        int handle = _nextHandle++;
                        _prepared[handle] = (string)ps[2].Value;
                        OutputHandle(w, ps[0], handle);
                        RunText(w, (string)ps[2].Value, ps.Skip(3).ToList());
                        return 0;
                    }
                case 15: // sp_unprepare @handle
                    _prepared.Remove(Convert.ToInt32(ps[0].Value, CultureInfo.InvariantCulture));
                    return 0;
            }
            // Only sp_executesql, sp_prepare, sp_execute, sp_prepexec and sp_unprepare are
            // handled. Any other procedure, including user procedures SQL Server would run, ends
            // with 2812.
            throw new SqlError(2812, "Could not find stored procedure '" + (call.ProcName ?? "#" + call.ProcId) + "'.");
        }

        private void RunText(TokenWriter w, string sql, List<RpcParam> args)
        {
            foreach (var st in Translator.Translate(sql ?? ""))
                RunStatement(w, st, args, TokenWriter.DoneMore, true);
        }

        private static void OutputHandle(TokenWriter w, RpcParam p, int handle)
        {
            // RETURNVALUE token: ordinal, name, status (output), user type, flags, TYPE_INFO, value.
            w.Byte(0xAC);
            w.UShort(0);
            w.BVarChar(p.Name);
            w.Byte(0x01);
            w.UInt(0);
            w.UShort(0x0009);
            w.Byte(0x26); w.Byte(4);
            w.Byte(4); w.Int(handle);
        }

        // ----- transactions -----

        private void TransactionRequest(TokenWriter w, byte[] payload)
        {
            var r = new PayloadReader(payload);
            r.SkipAllHeaders();
            ushort request = r.UShort();
            try
            {
                switch (request)
                {
                    case 5: BeginTransaction(w); break;          // TM_BEGIN_XACT
                    case 7: EndTransaction(w, true); break;      // TM_COMMIT_XACT
                    case 8: EndTransaction(w, false); break;     // TM_ROLLBACK_XACT
                    // A savepoint is acknowledged but not created, so nothing can later be rolled
                    // back to it as in SQL Server.
                    case 9: break;                               // TM_SAVE_XACT: nothing to keep
                    case 1: break;                               // TM_GET_DTC_ADDRESS
                    default: throw new SqlError(8005, "The transaction request " + request + " is not supported.");
                }
                w.Done(TokenWriter.DoneFinal, 0, 0);
            }
            catch (SqlError e)
            {
                w.Error(e.Number, 1, e.Severity, e.Message, ServerName);
                w.Done(TokenWriter.DoneError, 0, 0);
            }
        }

        private void BeginTransaction(TokenWriter w)
        {
            // A second BEGIN TRANSACTION fails with 3902 here. SQL Server instead nests it,
            // raising @@TRANCOUNT, and only the outermost COMMIT commits.
            if (_tx != null) throw new SqlError(3902, "Nested transactions are not supported by this server.");
            _tx = _db.BeginTransaction();
            _txId = System.Threading.Interlocked.Increment(ref _nextTxId);
            w.EnvChangeBinary(8, BitConverter.GetBytes(_txId), new byte[0]);
        }

        private void EndTransaction(TokenWriter w, bool commit)
        {
            if (_tx == null)
                throw new SqlError(commit ? 3902 : 3903, commit
                    ? "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION."
                    : "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            try
            {
                if (commit) _tx.Commit(); else _tx.Rollback();
            }
            catch (SqliteException e)
            {
                throw Map(e);
            }
            finally
            {
                _tx.Dispose();
                _tx = null;
            }
            w.EnvChangeBinary(commit ? (byte)9 : (byte)10, new byte[0], BitConverter.GetBytes(_txId));
        }
    }
}
