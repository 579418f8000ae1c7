// Stand-in for Microsoft SQL Server (stubs/SqlServer): one client connection. It answers
// PRELOGIN (no encryption) and LOGIN7 (the SQL login is passed to PostgreSQL as role and
// password), then runs SQL batches, RPC calls (sp_executesql and stored procedures by name) and
// transaction requests on one PostgreSQL connection, and sends back columns, rows, row counts
// and errors as SQL Server would. SET FMTONLY / NO_BROWSETABLE (what SqlCommandBuilder and
// FillSchema send) give column metadata only / base table, base column and key flags.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    class Session
    {
        // Chinese_PRC_CI_AS: code page 936, as the product's databases were set up.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        readonly Stream _stream;
        readonly PacketWriter _w;
        NpgsqlConnection _pg;
        bool _fmtOnly, _browse, _noCount, _inTran;
        long _tranId;
        static long _nextTranId;
        static int _nextSpid = 51;
        readonly int _spid = System.Threading.Interlocked.Increment(ref _nextSpid);
        public readonly List<string> Errors = new List<string>();

        // Pending DONE token: sent with DONE_MORE when more follows, without it at the end.
        byte _doneToken; ushort _doneStatus, _doneCmd; long _doneRows; bool _donePending;

        public Session(Stream stream) { _stream = stream; _w = new PacketWriter(stream); }

        /// <summary>A session with no client, used to run the schema script at start.</summary>
        public Session(NpgsqlConnection pg) { _stream = new MemoryStream(); _w = new PacketWriter(_stream) { PacketSize = 1 << 30 }; _pg = pg; }

        public void Run()
        {
            var reader = new PacketReader(_stream);
            try
            {
                while (true)
                {
                    var msg = reader.ReadMessage(out byte type);
                    if (msg == null) break;
                    if (reader.ResetConnection) ResetSession();
                    switch (type)
                    {
                        case PacketType.PreLogin: PreLogin(); break;
                        case PacketType.Login7: if (!Login(msg)) return; break;
                        case PacketType.SqlBatch: Batch(msg); break;
                        case PacketType.Rpc: Rpc(msg); break;
                        case PacketType.TransactionManager: TransactionManager(msg); break;
                        case PacketType.Attention: _w.Done(0xFD, PacketWriter.DoneAttn, 0, 0); _w.Flush(true); break;
                        default: throw new InvalidDataException("packet type " + type);
                    }
                    // A PostgreSQL connection that is gone (KILL, server stop) ends the session, as SQL Server closes a killed one.
                    if (_pg != null && _pg.State != ConnectionState.Open) break;
                }
            }
            catch (IOException) { }
            catch (Exception e) { Program.Log("session ended: " + e); }
            finally { _pg?.Dispose(); }
        }

        void ResetSession()
        {
            _fmtOnly = _browse = _noCount = false;
            if (_inTran) { Exec("ROLLBACK"); _inTran = false; }
        }

        void PreLogin()
        {
            // VERSION, ENCRYPTION (2 = not supported), INSTOPT (0 = ok), THREADID, MARS (0 = off).
            var opts = new (byte token, byte[] data)[]
            {
                (0, new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }),
                (1, new byte[] { 2 }),
                (2, new byte[] { 0 }),
                (3, BitConverter.GetBytes(_spid)),
                (4, new byte[] { 0 }),
            };
            int offset = opts.Length * 5 + 1;
            foreach (var o in opts)
            {
                _w.Byte(o.token); _w.Byte((byte)(offset >> 8)); _w.Byte((byte)offset);
                _w.Byte(0); _w.Byte((byte)o.data.Length);
                offset += o.data.Length;
            }
            _w.Byte(0xFF);
            foreach (var o in opts) _w.Bytes(o.data);
            _w.Flush(true);
        }

        bool Login(byte[] m)
        {
            int packetSize = BitConverter.ToInt32(m, 8);
            string Field(int at) { int off = BitConverter.ToUInt16(m, at), len = BitConverter.ToUInt16(m, at + 2); return Encoding.Unicode.GetString(m, off, len * 2); }
            string user = Field(40);
            int poff = BitConverter.ToUInt16(m, 44), plen = BitConverter.ToUInt16(m, 46);
            var pw = new byte[plen * 2];
            for (int i = 0; i < pw.Length; i++) { int b = m[poff + i] ^ 0xA5; pw[i] = (byte)(((b & 0x0F) << 4) | (b >> 4)); }
            string password = Encoding.Unicode.GetString(pw);
            string database = Field(68);
            // An empty database name logs in to master here, where SQL Server would use the
            // login's default database.
            if (database == "") database = "master";
            if (packetSize >= 512 && packetSize <= 32767) _w.PacketSize = packetSize;
            try
            {
                _pg = Program.OpenPostgres(user, password, database);
            }
            catch (Exception e)
            {
                Program.Log("login of '" + user + "' to " + database + " failed: " + e.Message);
                _w.Message(true, 18456, 14, "Login failed for user '" + user + "'.", "", 1);
                _w.Done(0xFD, PacketWriter.DoneError, 0, 0);
                _w.Flush(true);
                return false;
            }
            _w.EnvChange(1, database, "master");
            _w.EnvChangeBinary(7, Collation, new byte[0]);
            _w.EnvChange(2, "us_english", "");
            _w.Message(false, 5701, 0, "Changed database context to '" + database + "'.", "", 1);
            _w.EnvChange(4, _w.PacketSize.ToString(), "4096");
            var prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
            _w.Byte(0xAD); _w.UShort(1 + 4 + 1 + prog.Length + 4);
            _w.Byte(1); _w.Byte(0x74); _w.Byte(0); _w.Byte(0); _w.Byte(4);
            _w.Byte((byte)(prog.Length / 2)); _w.Bytes(prog);
            _w.Byte(11); _w.Byte(0); _w.Byte(0x0C); _w.Byte(0x38);
            _w.Done(0xFD, 0, 0, 0);
            _w.Flush(true);
            return true;
        }

        // ---------------- requests ----------------

        void Batch(byte[] m)
        {
            var r = new BodyReader(m);
            r.AllHeaders();
            string sql = Encoding.Unicode.GetString(m, r.Pos, m.Length - r.Pos);
            Program.Trace("batch: " + sql);
            RunBatch(sql, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), 0xFD);
            EndMessage();
        }

        void Rpc(byte[] m)
        {
            var r = new BodyReader(m);
            r.AllHeaders();
            while (!r.End)
            {
                string proc;
                int nameLen = r.UShort();
                // Of the TDS procedure ids only 10 (sp_executesql) is known here. Any other id,
                // such as the prepare and cursor ids SQL Server serves, becomes "#id" and fails as
                // a stored procedure that cannot be found.
                if (nameLen == 0xFFFF) { int id = r.UShort(); proc = id == 10 ? "sp_executesql" : "#" + id; }
                else proc = r.Unicode(nameLen);
                r.UShort(); // option flags
                var ps = new List<RpcParam>();
                try
                {
                    while (!r.End && r.B[r.Pos] != 0x80 && r.B[r.Pos] != 0xFF && r.B[r.Pos] != 0xFE)
                    {
                        var p = new RpcParam { Name = r.BVarChar() };
                        p.Output = (r.Byte() & 1) != 0;
                        TypeInfo.ReadParamValue(r, p);
                        ps.Add(p);
                    }
                }
                catch (NotSupportedException e)
                {
                    Error(0, e.Message);
                    break;
                }
                if (!r.End) r.Byte();
                Program.Trace("rpc " + proc + ": " + string.Join(", ", ps.Select(p => p.Name + "=" + p.Value)));
                RunProcedure(proc, ps);
            }
            EndMessage();
        }

        void RunProcedure(string proc, List<RpcParam> ps)
        {
            var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            int status = 0;
            // SET options made inside a procedure or sp_executesql end with it, as in SQL Server.
            var saved = (_fmtOnly, _browse, _noCount);
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string sql = ps.Count > 0 ? ps[0].Value as string : null;
                foreach (var p in ps.Skip(2)) args[p.Name] = p.Value;
                if (!RunBatch(sql ?? "", args, 0xFF)) status = 1;
            }
            else
            {
                string name = proc.Split('.').Last().Trim('[', ']');
                var def = Query("select params, body from tsql_procedures where lower(name) = lower(@n)", ("n", name));
                if (def == null)
                {
                    Error(2812, "Could not find stored procedure '" + name + "'.");
                    status = 1;
                }
                else
                {
                    var names = def[0].Split(',', StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ps.Count; i++)
                        args[string.IsNullOrEmpty(ps[i].Name) && i < names.Length ? names[i] : ps[i].Name] = ps[i].Value;
                    // A procedure parameter that the call leaves out gets NULL. SQL Server would
                    // use the declared default or fail with error 201, but CreateProcedure keeps
                    // no defaults.
                    foreach (var n in names) if (!args.ContainsKey(n)) args[n] = DBNull.Value;
                    if (!RunBatch(def[1], args, 0xFF)) status = 1;
                }
            }
            (_fmtOnly, _browse, _noCount) = saved;
            FlushDone();
            // Only the return status goes back. Output parameters (RpcParam.Output) get no
            // RETURNVALUE token, where SQL Server sends their final values.
            _w.Byte(0x79); _w.Int(status);
            Done(0xFE, 0, 0xE0, 0, true);
        }

        void TransactionManager(byte[] m)
        {
            var r = new BodyReader(m);
            r.AllHeaders();
            int request = r.UShort();
            try
            {
                switch (request)
                {
                    case 5: // begin
                    {
                        int iso = r.Byte();
                        // PostgreSQL runs READ UNCOMMITTED as READ COMMITTED, so the dirty reads
                        // SQL Server allows at level 1 do not occur. Level 5 (snapshot) becomes
                        // REPEATABLE READ, which PostgreSQL implements as snapshot isolation.
                        string level = iso switch { 1 => "READ UNCOMMITTED", 3 => "REPEATABLE READ", 4 => "SERIALIZABLE", 5 => "REPEATABLE READ", _ => "READ COMMITTED" };
                        Exec("BEGIN ISOLATION LEVEL " + level);
                        _inTran = true;
                        _tranId = System.Threading.Interlocked.Increment(ref _nextTranId);
                        _w.EnvChangeBinary(8, BitConverter.GetBytes(_tranId), new byte[0]);
                        break;
                    }
                    case 7: case 8: // commit, rollback
                    {
                        string name = r.End ? "" : r.BVarChar();
                        bool beginNew = !r.End && (r.Byte() & 1) != 0;
                        if (request == 8 && name != "") { Exec("ROLLBACK TO SAVEPOINT " + Ident(name)); break; }
                        Exec(request == 7 ? "COMMIT" : "ROLLBACK");
                        _inTran = false;
                        _w.EnvChangeBinary((byte)(request == 7 ? 9 : 10), new byte[0], BitConverter.GetBytes(_tranId));
                        if (beginNew)
                        {
                            Exec("BEGIN"); _inTran = true;
                            _tranId = System.Threading.Interlocked.Increment(ref _nextTranId);
                            _w.EnvChangeBinary(8, BitConverter.GetBytes(_tranId), new byte[0]);
                        }
                        break;
                    }
                    case 9: // save
                        Exec("SAVEPOINT " + Ident(r.BVarChar()));
                        break;
                    default:
                        // Requests that SQL Server serves for distributed transactions, such as
                        // getting the DTC address, propagate or promote, end here in error 0.
                        Error(0, "Transaction manager request " + request + " is not supported.");
                        break;
                }
            }
            catch (PostgresException e) { Error(e); }
            Done(0xFD, 0, 0, 0, false);
            EndMessage();
        }

        static string Ident(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        // ---------------- execution ----------------

        /// <summary>Runs a T-SQL batch statement by statement; false if a statement failed (the rest is skipped).</summary>
        public bool RunBatch(string sql, Dictionary<string, object> args, byte doneToken)
        {
            List<Statement> statements;
            try { statements = TSql.Split(sql); }
            catch (Exception e) { Error(102, "Incorrect syntax: " + e.Message); return false; }
            foreach (var st in statements)
            {
                try
                {
                    if (!RunStatement(st, args, doneToken)) return false;
                }
                catch (PostgresException e) { Error(e); Program.Trace("failed: " + st); return false; }
                catch (NpgsqlException e) { Error(0, e.Message, 20); return false; }
                catch (Exception e) when (!(e is IOException)) { Error(0, e.Message); return false; }
            }
            return true;
        }

        bool RunStatement(Statement st, Dictionary<string, object> args, byte doneToken)
        {
            var tk = st.Tokens;
            string first = st.FirstWord;
            if (first == "set")
            {
                // Only FMTONLY, NO_BROWSETABLE and NOCOUNT change state. Every other SET
                // (XACT_ABORT, ANSI_NULLS, DATEFORMAT and so on), and SET @variable = ...,
                // succeeds without effect, where SQL Server applies it.
                bool on = tk.Count > 2 && tk[tk.Count - 1].Is("on");
                string opt = tk.Count > 1 ? tk[1].Lower : "";
                if (opt == "fmtonly") _fmtOnly = on;
                else if (opt == "no_browsetable") _browse = on;
                else if (opt == "nocount") _noCount = on;
                return true;
            }
            if (first == "create" && tk.Count > 2 && (tk[1].Is("procedure") || tk[1].Is("proc")))
                return CreateProcedure(st);
            if (first == "drop" && tk.Count > 2 && (tk[1].Is("procedure") || tk[1].Is("proc")))
            {
                Exec("delete from tsql_procedures where lower(name) = lower(@n)", ("n", tk[2].Text));
                return true;
            }
            if (first == "kill")
            {
                if (!_fmtOnly) Exec("select pg_terminate_backend(" + int.Parse(tk[1].Text) + ")");
                Done(doneToken, 0, 0, 0, true);
                return true;
            }
            if (first == "exec" || first == "execute")
            {
                Error(0, "EXEC inside a batch is not supported by the stand-in.");
                return false;
            }
            bool isSelect = first == "select" && !tk.Any(t => t.Is("into"));
            if (_fmtOnly && !isSelect) return true;

            string pgSql = TSql.ToPostgres(st, InsertColumns);
            Program.Trace("  pg: " + pgSql);
            using var cmd = new NpgsqlCommand(pgSql, _pg);
            foreach (var t in tk.Where(t => t.Kind == Tok.Param).Select(t => t.Text.Substring(1)).Distinct(StringComparer.OrdinalIgnoreCase))
            {
                if (!args.TryGetValue("@" + t, out var v) && !args.TryGetValue(t, out v))
                {
                    Error(137, "Must declare the scalar variable \"@" + t + "\".");
                    return false;
                }
                cmd.Parameters.Add(Param(t, v));
            }
            var behavior = CommandBehavior.Default;
            if (_fmtOnly) behavior |= CommandBehavior.SchemaOnly;
            if (_browse) behavior |= CommandBehavior.KeyInfo;

            if (_inTran) Exec("SAVEPOINT tsql_stmt");
            try
            {
                using (var rd = cmd.ExecuteReader(behavior))
                {
                    do
                    {
                        if (rd.FieldCount > 0)
                        {
                            var cols = Columns(rd, st);
                            FlushDone();
                            TypeInfo.WriteColMetadata(_w, cols, Collation);
                            if (_browse) TypeInfo.WriteBrowseInfo(_w, cols);
                            long n = 0;
                            if (!_fmtOnly)
                                while (rd.Read())
                                {
                                    _w.Byte(0xD1);
                                    for (int i = 0; i < cols.Count; i++) TypeInfo.WriteValue(_w, cols[i], rd.IsDBNull(i) ? null : rd.GetValue(i));
                                    n++;
                                }
                            Done(doneToken, (ushort)(_noCount ? 0 : PacketWriter.DoneCount), 0xC1, n, true);
                        }
                        else
                        {
                            int n = rd.RecordsAffected;
                            bool counts = first == "insert" || first == "update" || first == "delete";
                            Done(doneToken, (ushort)(counts && !_noCount && n >= 0 ? PacketWriter.DoneCount : 0), (ushort)(first == "insert" ? 0xC3 : first == "update" ? 0xC5 : first == "delete" ? 0xC4 : 0), Math.Max(n, 0), true);
                        }
                    } while (rd.NextResult());
                }
                if (_inTran) Exec("RELEASE SAVEPOINT tsql_stmt");
            }
            catch (PostgresException) when (_inTran)
            {
                Exec("ROLLBACK TO SAVEPOINT tsql_stmt");
                throw;
            }
            return true;
        }

        /// <summary>CREATE PROCEDURE name @a type [= default] [OUTPUT], ... AS body: kept in tsql_procedures, run through RunBatch on call.</summary>
        bool CreateProcedure(Statement st)
        {
            var tk = st.Tokens;
            string name = tk[2].Text;
            int i = 3;
            var names = new List<string>();
            int depth = 0;
            for (; i < tk.Count; i++)
            {
                if (tk[i].Is("(")) depth++;
                else if (tk[i].Is(")")) depth--;
                else if (depth == 0 && tk[i].Is("as")) break;
                else if (tk[i].Kind == Tok.Param) names.Add(tk[i].Text);
            }
            string body = TSql.Join(tk.Skip(i + 1));
            Exec("insert into tsql_procedures(name, params, body) values(@n, @p, @b)", ("n", name), ("p", string.Join(",", names)), ("b", body));
            return true;
        }

        /// <summary>The non-identity columns of a table that has an identity column, for INSERT T VALUES(...).</summary>
        string[] InsertColumns(string table)
        {
            using var cmd = new NpgsqlCommand("select column_name, is_identity from information_schema.columns where table_schema = current_schema() and table_name = lower(@t) order by ordinal_position", _pg);
            cmd.Parameters.AddWithValue("t", table);
            var cols = new List<string>();
            bool identity = false;
            using (var rd = cmd.ExecuteReader())
                while (rd.Read())
                {
                    if (rd.GetString(1) == "YES") identity = true;
                    else cols.Add("\"" + rd.GetString(0) + "\"");
                }
            return identity ? cols.ToArray() : null;
        }

        List<TypeInfo.Column> Columns(NpgsqlDataReader rd, Statement st)
        {
            var spelled = new Dictionary<string, string>();
            foreach (var t in st.Tokens)
                if (t.Kind == Tok.Word || t.Kind == Tok.Quoted) spelled[t.Text.ToLowerInvariant()] = t.Text;
            string Name(string n) => spelled.TryGetValue(n, out var s) ? s : Program.Spelling.TryGetValue(n, out s) ? s : n;
            var schema = rd.GetColumnSchema();
            var cols = new List<TypeInfo.Column>();
            for (int i = 0; i < rd.FieldCount; i++)
            {
                var s = schema[i];
                string colName = rd.GetName(i);
                var c = new TypeInfo.Column
                {
                    Name = colName == "?column?" ? "" : Name(colName),
                    ClrType = rd.GetFieldType(i),
                    Nullable = s.AllowDBNull ?? true,
                    Identity = s.IsIdentity == true || s.IsAutoIncrement == true,
                    Key = s.IsKey == true,
                    Precision = (byte)Math.Min(s.NumericPrecision ?? 0, 38),
                    Scale = (byte)Math.Min(s.NumericScale ?? 0, 38),
                };
                if (!string.IsNullOrEmpty(s.BaseTableName))
                {
                    c.BaseTable = Name(s.BaseTableName);
                    c.BaseColumn = Name(s.BaseColumnName);
                }
                else c.Updatable = false;
                TypeInfo.Describe(c, s.DataTypeName != null && s.DataTypeName.StartsWith("character") ? s.ColumnSize ?? 0 : 0);
                cols.Add(c);
            }
            return cols;
        }

        /// <summary>Values go to PostgreSQL as untyped text, so it converts them to the column's type as SQL Server does; binary stays binary.</summary>
        static NpgsqlParameter Param(string name, object v)
        {
            if (v is byte[] b) return new NpgsqlParameter(name, NpgsqlDbType.Bytea) { Value = b };
            var p = new NpgsqlParameter(name, NpgsqlDbType.Unknown);
            p.Value = v switch
            {
                null => DBNull.Value,
                DBNull => DBNull.Value,
                bool x => x ? "1" : "0",
                DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", System.Globalization.CultureInfo.InvariantCulture),
                DateTimeOffset d => d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", System.Globalization.CultureInfo.InvariantCulture),
                double d => d.ToString("R", System.Globalization.CultureInfo.InvariantCulture),
                float f => f.ToString("R", System.Globalization.CultureInfo.InvariantCulture),
                IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
                _ => v.ToString(),
            };
            return p;
        }

        void Exec(string sql, params (string, object)[] ps)
        {
            using var cmd = new NpgsqlCommand(sql, _pg);
            foreach (var (n, v) in ps) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
            cmd.ExecuteNonQuery();
        }

        string[] Query(string sql, params (string, object)[] ps)
        {
            using var cmd = new NpgsqlCommand(sql, _pg);
            foreach (var (n, v) in ps) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
            using var rd = cmd.ExecuteReader();
            if (!rd.Read()) return null;
            var r = new string[rd.FieldCount];
            for (int i = 0; i < r.Length; i++) r[i] = rd.IsDBNull(i) ? null : rd.GetValue(i).ToString();
            return r;
        }

        // ---------------- reply tokens ----------------

        void Done(byte token, ushort status, ushort cmd, long rows, bool more)
        {
            FlushDone();
            _doneToken = token; _doneStatus = status; _doneCmd = cmd; _doneRows = rows; _donePending = true;
            if (!more) FlushDone(final: true);
        }

        void FlushDone(bool final = false)
        {
            if (!_donePending) return;
            _donePending = false;
            _w.Done(_doneToken, (ushort)(_doneStatus | (final ? 0 : PacketWriter.DoneMore)), _doneCmd, _doneRows);
        }

        void EndMessage()
        {
            if (_donePending) FlushDone(final: true);
            else _w.Done(0xFD, 0, 0, 0);
            _w.Flush(true);
        }

        void Error(PostgresException e)
        {
            // A SQLSTATE not in this table gives 50000, and the text is PostgreSQL's message.
            // Numbers and wording can therefore differ from the error SQL Server raises for the
            // same fault.
            int number = e.SqlState switch
            {
                "23505" => 2627, "23502" => 515, "23503" => 547, "42P01" => 208, "42703" => 207,
                "42601" => 102, "22P02" => 245, "22007" => 241, "22008" => 242, "42883" => 402, "57P01" => 596, _ => 50000,
            };
            // The session's PostgreSQL connection is gone: class 20 tells SqlClient to drop the connection.
            bool fatal = e.SqlState.StartsWith("57P") || e.SqlState.StartsWith("08");
            Error(number, e.MessageText + (e.Detail != null ? " (" + e.Detail + ")" : ""), fatal ? (byte)20 : (byte)16);
        }

        void Error(int number, string text, byte cls = 16)
        {
            Errors.Add(text);
            FlushDone();
            // The server name is empty and the line is always 1, where SQL Server names the server
            // and gives the line within the batch.
            _w.Message(true, number, cls, text, "", 1);
            _doneStatus |= PacketWriter.DoneError;
            _w.Done(0xFD, (ushort)(PacketWriter.DoneError | PacketWriter.DoneMore), 0, 0);
        }
    }
}
