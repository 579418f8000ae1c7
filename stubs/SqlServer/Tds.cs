// Stand-in for Microsoft SQL Server (stubs/SqlServer): the TDS 7.4 wire format, as far as the
// SqlClient of Mono and .NET Framework uses it: packets, the PRELOGIN/LOGIN7 records, the
// tokens of a reply (COLMETADATA, ROW, DONE, ERROR, ENVCHANGE, LOGINACK, ...), and the typed
// values of RPC parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Parses TDS request messages and writes TDS replies. PacketReader joins packet bodies until
    /// one carries the EOM bit, and BodyReader then walks the little-endian fields of that body,
    /// including ALL_HEADERS and RPC parameters decoded by TypeInfo.ReadParamValue. PacketWriter
    /// buffers reply tokens and sends a packet whenever the buffer reaches PacketSize minus the
    /// 8-byte header; Flush(true) ends the message and restarts packet ids at 1. For results,
    /// Describe must first fix each Column's TdsType and Length, since WriteColMetadata, the
    /// optional WriteBrowseInfo and WriteValue for each row all rely on them.
    /// </summary>
    static class PacketType
    {
        public const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06,
            TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
    }

    /// <summary>Reads whole TDS messages (one or more packets up to the EOM flag).</summary>
    class PacketReader
    {
        readonly Stream _s;
        public PacketReader(Stream s) { _s = s; }
        public bool ResetConnection;

        public byte[] ReadMessage(out byte type)
        {
            var body = new MemoryStream();
            type = 0;
            ResetConnection = false;
            var head = new byte[8];
            while (true)
            {
                if (!ReadFull(head, 8)) return null;
                type = head[0];
                if ((head[1] & 0x18) != 0) ResetConnection = true;
                int len = (head[2] << 8) | head[3];
                var data = new byte[len - 8];
                if (!ReadFull(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((head[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool ReadFull(byte[] buf, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = _s.Read(buf, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }
    }

    /// <summary>Writes one reply message, cut into packets of the negotiated size.</summary>
    class PacketWriter
    {
        readonly Stream _s;
        public int PacketSize = 4096;
        readonly MemoryStream _buf = new MemoryStream();
        byte _packetId = 1;
        public PacketWriter(Stream s) { _s = s; }

        public void Byte(byte b) { _buf.WriteByte(b); if (_buf.Length >= PacketSize - 8) Flush(false); }
        public void Bytes(byte[] b) { foreach (var x in b) Byte(x); }
        public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
        public void Int(int v) { UShort(v & 0xFFFF); UShort((v >> 16) & 0xFFFF); }
        public void Long(long v) { Int((int)v); Int((int)(v >> 32)); }
        public void BVarChar(string s) { s ??= ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { s ??= ""; UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        /// <summary>Sends what is buffered; the last packet of a message carries EOM.</summary>
        public void Flush(bool eom)
        {
            var data = _buf.ToArray();
            _buf.SetLength(0);
            // Bytes 4 and 5 of the header, the SPID, stay zero in this stub, whereas SQL Server
            // puts the session's process id there.
            var head = new byte[8];
            head[0] = PacketType.Reply;
            head[1] = (byte)(eom ? 1 : 0);
            int len = data.Length + 8;
            head[2] = (byte)(len >> 8); head[3] = (byte)len;
            head[6] = _packetId++;
            _s.Write(head, 0, 8);
            _s.Write(data, 0, data.Length);
            if (eom) { _s.Flush(); _packetId = 1; }
        }

        // ---- tokens ----
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

        public void Done(byte token, ushort status, ushort curCmd, long rows)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(rows);
        }

        public void Message(bool error, int number, byte cls, string text, string proc, int line)
        {
            var t = Encoding.Unicode.GetBytes(text ?? "");
            var p = Encoding.Unicode.GetBytes(proc ?? "");
            var srv = Encoding.Unicode.GetBytes(Program.ServerName);
            Byte(error ? (byte)0xAA : (byte)0xAB);
            UShort(4 + 1 + 1 + 2 + t.Length + 1 + srv.Length + 1 + p.Length + 4);
            // The state byte is always 1 in this stub, whereas SQL Server sends the state of the
            // particular error or message raised.
            Int(number); Byte(1); Byte(cls);
            UShort(t.Length / 2); Bytes(t);
            Byte((byte)(srv.Length / 2)); Bytes(srv);
            Byte((byte)(p.Length / 2)); Bytes(p);
            Int(line);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var n = Encoding.Unicode.GetBytes(newValue ?? "");
            var o = Encoding.Unicode.GetBytes(oldValue ?? "");
            Byte(0xE3); UShort(1 + 1 + n.Length + 1 + o.Length);
            Byte(type); Byte((byte)(n.Length / 2)); Bytes(n); Byte((byte)(o.Length / 2)); Bytes(o);
        }

        public void EnvChangeBinary(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3); UShort(1 + 1 + newValue.Length + 1 + oldValue.Length);
            Byte(type); Byte((byte)newValue.Length); Bytes(newValue); Byte((byte)oldValue.Length); Bytes(oldValue);
        }
    }

    /// <summary>Reads the little-endian fields of a request body.</summary>
    class BodyReader
    {
        public readonly byte[] B;
        public int Pos;
        public BodyReader(byte[] b, int pos = 0) { B = b; Pos = pos; }
        public bool End => Pos >= B.Length;
        public byte Byte() => B[Pos++];
        public ushort UShort() { var v = (ushort)(B[Pos] | (B[Pos + 1] << 8)); Pos += 2; return v; }
        public int Int() { var v = BitConverter.ToInt32(B, Pos); Pos += 4; return v; }
        public uint UInt() { var v = BitConverter.ToUInt32(B, Pos); Pos += 4; return v; }
        public long Long() { var v = BitConverter.ToInt64(B, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(B, Pos, r, 0, n); Pos += n; return r; }
        public string Unicode(int chars) { var s = Encoding.Unicode.GetString(B, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => Unicode(Byte());
        public string USVarChar() => Unicode(UShort());

        /// <summary>ALL_HEADERS of a batch, RPC or TM request (TDS 7.2+); returns the transaction descriptor.</summary>
        public long AllHeaders()
        {
            int start = Pos;
            int total = Int();
            long descriptor = 0;
            while (Pos < start + total)
            {
                int len = Int();
                int type = UShort();
                // Only the transaction descriptor header (type 2) is used, and the query
                // notification and trace activity headers are skipped unread, whereas SQL Server
                // acts on a query notification request.
                if (type == 2) descriptor = BitConverter.ToInt64(B, Pos);
                Pos += len - 6;
            }
            Pos = start + total;
            return descriptor;
        }
    }

    /// <summary>An RPC parameter: its name, whether it is an output, its SQL Server type and value.</summary>
    class RpcParam
    {
        public string Name;
        public bool Output;
        public byte Type;
        public int MaxLength;
        public byte Precision, Scale;
        public object Value;   // DBNull.Value for NULL
    }

    static class TypeInfo
    {
        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

        /// <summary>Reads TYPE_INFO and the value of one RPC parameter.</summary>
        public static void ReadParamValue(BodyReader r, RpcParam p)
        {
            byte t = p.Type = r.Byte();
            switch (t)
            {
                case 0x1F: p.Value = DBNull.Value; return;                       // NULL
                case 0x30: p.Value = (short)r.Byte(); return;                    // INT1 (tinyint)
                case 0x32: p.Value = r.Byte() != 0; return;                      // BIT
                case 0x34: p.Value = (short)r.UShort(); return;                  // INT2
                case 0x38: p.Value = r.Int(); return;                            // INT4
                case 0x7F: p.Value = r.Long(); return;                           // INT8
                case 0x3B: p.Value = BitConverter.ToSingle(r.Bytes(4), 0); return;
                case 0x3E: p.Value = BitConverter.ToDouble(r.Bytes(8), 0); return;
                case 0x3D: p.Value = DateTime8(r); return;
                case 0x3A: p.Value = DateTime4(r); return;
                case 0x3C: p.Value = Money8(r); return;
                case 0x7A: p.Value = (decimal)r.Int() / 10000m; return;
            }
            switch (t)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:  // INTN BITN FLTN MONEYN DATETIMN GUID
                {
                    p.MaxLength = r.Byte();
                    int len = r.Byte();
                    if (len == 0) { p.Value = DBNull.Value; return; }
                    var b = r.Bytes(len);
                    var v = new BodyReader(b);
                    p.Value = t switch
                    {
                        0x26 => len == 1 ? (object)(short)b[0] : len == 2 ? (short)v.UShort() : len == 4 ? v.Int() : (object)v.Long(),
                        0x68 => b[0] != 0,
                        0x6D => len == 4 ? (object)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0),
                        0x6E => len == 4 ? (object)((decimal)v.Int() / 10000m) : Money8(v),
                        0x6F => len == 4 ? (object)DateTime4(v) : DateTime8(v),
                        _ => new Guid(b),
                    };
                    return;
                }
                case 0x6A: case 0x6C: case 0x37: case 0x3F:                      // DECIMALN NUMERICN
                {
                    p.MaxLength = r.Byte(); p.Precision = r.Byte(); p.Scale = r.Byte();
                    int len = r.Byte();
                    if (len == 0) { p.Value = DBNull.Value; return; }
                    bool positive = r.Byte() == 1;
                    var mag = r.Bytes(len - 1);
                    var big = new System.Numerics.BigInteger(mag, isUnsigned: true, isBigEndian: false);
                    decimal d = (decimal)big;
                    for (int i = 0; i < p.Scale; i++) d /= 10m;
                    p.Value = positive ? d : -d;
                    return;
                }
                case 0x28:                                                       // DATEN
                {
                    int len = r.Byte();
                    p.Value = len == 0 ? DBNull.Value : DateTime.MinValue.AddDays(Date3(r));
                    return;
                }
                case 0x29: case 0x2A: case 0x2B:                                 // TIMEN DATETIME2N DATETIMEOFFSETN
                {
                    p.Scale = r.Byte();
                    int len = r.Byte();
                    if (len == 0) { p.Value = DBNull.Value; return; }
                    int tlen = p.Scale <= 2 ? 3 : p.Scale <= 4 ? 4 : 5;
                    var tb = r.Bytes(tlen);
                    long ticks = 0;
                    for (int i = tlen - 1; i >= 0; i--) ticks = (ticks << 8) | tb[i];
                    for (int i = p.Scale; i < 7; i++) ticks *= 10;
                    if (t == 0x29) { p.Value = new TimeSpan(ticks); return; }
                    var dt = DateTime.MinValue.AddDays(Date3(r)).AddTicks(ticks);
                    if (t == 0x2B) { int off = (short)r.UShort(); p.Value = new DateTimeOffset(dt, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(off)); }
                    else p.Value = dt;
                    return;
                }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // N/VARCHAR, N/CHAR, VARBINARY, BINARY
                {
                    p.MaxLength = r.UShort();
                    Encoding enc = Encoding.Unicode;
                    if (t == 0xA7 || t == 0xAF) enc = CollationEncoding(r.Bytes(5));
                    else if (t == 0xE7 || t == 0xEF) r.Bytes(5);
                    byte[] data;
                    if (p.MaxLength == 0xFFFF) data = ReadPlp(r);
                    else
                    {
                        int len = r.UShort();
                        data = len == 0xFFFF ? null : r.Bytes(len);
                    }
                    if (data == null) p.Value = DBNull.Value;
                    else if (t == 0xA5 || t == 0xAD) p.Value = data;
                    else p.Value = enc.GetString(data);
                    return;
                }
                case 0x23: case 0x63: case 0x22:                                 // TEXT NTEXT IMAGE
                {
                    p.MaxLength = r.Int();
                    Encoding enc = Encoding.Unicode;
                    if (t == 0x23) enc = CollationEncoding(r.Bytes(5));
                    else if (t == 0x63) r.Bytes(5);
                    int len = r.Int();
                    if (len == -1) { p.Value = DBNull.Value; return; }
                    var data = r.Bytes(len);
                    p.Value = t == 0x22 ? data : (object)enc.GetString(data);
                    return;
                }
                case 0xF1:                                                       // XML
                {
                    if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.USVarChar(); }
                    var data = ReadPlp(r);
                    p.Value = data == null ? DBNull.Value : Encoding.Unicode.GetString(data);
                    return;
                }
            }
            // Parameter types not handled above, such as sql_variant, table-valued and CLR
            // user-defined types, end in this exception in the stub, whereas SQL Server accepts
            // them.
            throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
        }

        static byte[] ReadPlp(BodyReader r)
        {
            ulong total = (ulong)r.Long();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = r.Int();
                if (chunk == 0) break;
                ms.Write(r.Bytes(chunk), 0, chunk);
            }
            return ms.ToArray();
        }

        static int Date3(BodyReader r) { var b = r.Bytes(3); return b[0] | (b[1] << 8) | (b[2] << 16); }
        static DateTime DateTime8(BodyReader r) { int days = r.Int(); uint t = r.UInt(); return Epoch1900.AddDays(days).AddMilliseconds(t * 10.0 / 3.0); }
        static DateTime DateTime4(BodyReader r) { int days = r.UShort(); int min = r.UShort(); return Epoch1900.AddDays(days).AddMinutes(min); }
        static decimal Money8(BodyReader r) { long hi = r.Int(); long lo = r.UInt(); return (decimal)((hi << 32) | lo) / 10000m; }

        /// <summary>The code page of a collation's LCID (varchar values are sent in it).</summary>
        public static Encoding CollationEncoding(byte[] coll)
        {
            int lcid = (coll[0] | (coll[1] << 8) | (coll[2] << 16)) & 0xFFFFF;
            try { return Encoding.GetEncoding(new System.Globalization.CultureInfo(lcid).TextInfo.ANSICodePage); }
            catch { return Encoding.GetEncoding(1252); }
        }

        // ---- result values ----

        /// <summary>A result column as sent in COLMETADATA.</summary>
        public class Column
        {
            public string Name;
            public Type ClrType;
            public byte TdsType;
            public int Length;       // bytes; 0xFFFF for (max)
            public byte Precision, Scale;
            public bool Nullable = true, Identity, Key, Updatable = true;
            public string BaseTable, BaseColumn;
        }

        public static void Describe(Column c, int declaredChars)
        {
            var t = c.ClrType;
            if (t == typeof(int)) { c.TdsType = 0x26; c.Length = 4; }
            else if (t == typeof(short)) { c.TdsType = 0x26; c.Length = 2; }
            else if (t == typeof(long)) { c.TdsType = 0x26; c.Length = 8; }
            else if (t == typeof(byte)) { c.TdsType = 0x26; c.Length = 1; }
            else if (t == typeof(bool)) { c.TdsType = 0x68; c.Length = 1; }
            else if (t == typeof(double)) { c.TdsType = 0x6D; c.Length = 8; }
            else if (t == typeof(float)) { c.TdsType = 0x6D; c.Length = 4; }
            else if (t == typeof(decimal))
            {
                c.TdsType = 0x6C; c.Length = 17;
                if (c.Precision == 0 || c.Precision > 38) { c.Precision = 38; c.Scale = 8; }
            }
            else if (t == typeof(DateTime) || t == typeof(DateTimeOffset)) { c.TdsType = 0x6F; c.Length = 8; }
            else if (t == typeof(Guid)) { c.TdsType = 0x24; c.Length = 16; }
            else if (t == typeof(byte[])) { c.TdsType = 0xA5; c.Length = 0xFFFF; }
            else { c.ClrType = typeof(string); c.TdsType = 0xE7; c.Length = declaredChars > 0 && declaredChars <= 4000 ? declaredChars * 2 : 0xFFFF; }
        }

        public static void WriteColMetadata(PacketWriter w, IList<Column> cols, byte[] collation)
        {
            w.Byte(0x81); w.UShort(cols.Count);
            foreach (var c in cols)
            {
                w.Int(0);
                int flags = (c.Nullable ? 0x01 : 0) | (c.Updatable && !c.Identity ? 0x08 : 0) | (c.Identity ? 0x10 : 0); // 0x08: updatable (SqlClient masks 0x0B)
                w.UShort(flags);
                w.Byte(c.TdsType);
                switch (c.TdsType)
                {
                    case 0x6C: w.Byte((byte)c.Length); w.Byte(c.Precision); w.Byte(c.Scale); break;
                    case 0xE7: w.UShort(c.Length); w.Bytes(collation); break;
                    case 0xA5: w.UShort(c.Length); break;
                    default: w.Byte((byte)c.Length); break;
                }
                w.BVarChar(c.Name);
            }
        }

        /// <summary>TABNAME and COLINFO, sent when the client asks for key information (NO_BROWSETABLE).</summary>
        public static void WriteBrowseInfo(PacketWriter w, IList<Column> cols)
        {
            var tables = new List<string>();
            foreach (var c in cols)
                if (c.BaseTable != null && !tables.Contains(c.BaseTable)) tables.Add(c.BaseTable);
            int len = 0;
            foreach (var t in tables) len += 1 + 2 + t.Length * 2;
            w.Byte(0xA4); w.UShort(len);
            foreach (var t in tables) { w.Byte(1); w.USVarChar(t); }
            len = 0;
            foreach (var c in cols) len += 3 + (Different(c) ? 1 + c.BaseColumn.Length * 2 : 0);
            w.Byte(0xA5); w.UShort(len);
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i];
                w.Byte((byte)(i + 1));
                w.Byte((byte)(c.BaseTable == null ? 0 : tables.IndexOf(c.BaseTable) + 1));
                int status = (c.BaseTable == null ? 0x04 : 0) | (c.Key ? 0x08 : 0) | (Different(c) ? 0x20 : 0);
                w.Byte((byte)status);
                if (Different(c)) w.BVarChar(c.BaseColumn);
            }
        }

        static bool Different(Column c) => c.BaseTable != null && c.BaseColumn != null && !string.Equals(c.BaseColumn, c.Name, StringComparison.Ordinal);

        public static void WriteValue(PacketWriter w, Column c, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (c.TdsType)
            {
                case 0x26:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte((byte)c.Length);
                    long n = Convert.ToInt64(v);
                    if (c.Length == 1) w.Byte((byte)n);
                    else if (c.Length == 2) w.UShort((int)n);
                    else if (c.Length == 4) w.Int((int)n);
                    else w.Long(n);
                    return;
                case 0x68:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte(1); w.Byte((byte)(Convert.ToBoolean(v) ? 1 : 0)); return;
                case 0x6D:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte((byte)c.Length);
                    w.Bytes(c.Length == 4 ? BitConverter.GetBytes(Convert.ToSingle(v)) : BitConverter.GetBytes(Convert.ToDouble(v)));
                    return;
                case 0x6C:
                {
                    if (isNull) { w.Byte(0); return; }
                    decimal d = Math.Round(Convert.ToDecimal(v), c.Scale);
                    var big = new System.Numerics.BigInteger(Math.Abs(d) * Pow10(c.Scale));
                    var mag = new byte[16];
                    var bb = big.ToByteArray(isUnsigned: true);
                    Array.Copy(bb, mag, Math.Min(16, bb.Length));
                    w.Byte(17); w.Byte((byte)(d < 0 ? 0 : 1)); w.Bytes(mag);
                    return;
                }
                case 0x6F:
                {
                    if (isNull) { w.Byte(0); return; }
                    DateTime dt = v is DateTimeOffset o ? o.LocalDateTime : (DateTime)v;
                    int days = (int)Math.Floor((dt - Epoch1900).TotalDays);
                    long ticks = (long)Math.Round((dt - Epoch1900.AddDays(days)).TotalMilliseconds * 0.3);
                    if (ticks >= 25920000) { days++; ticks = 0; }
                    w.Byte(8); w.Int(days); w.Int((int)ticks);
                    return;
                }
                case 0x24:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte(16); w.Bytes(((Guid)v).ToByteArray()); return;
                case 0xA5:
                case 0xE7:
                {
                    byte[] data = isNull ? null : c.TdsType == 0xA5 ? (byte[])v : Encoding.Unicode.GetBytes(Text(v));
                    if (c.Length != 0xFFFF)
                    {
                        if (data == null) { w.UShort(0xFFFF); return; }
                        w.UShort(data.Length); w.Bytes(data); return;
                    }
                    if (data == null) { w.Long(-1); return; }
                    w.Long(data.Length);
                    if (data.Length > 0) { w.Int(data.Length); w.Bytes(data); }
                    w.Int(0);
                    return;
                }
            }
        }

        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

        static string Text(object v) => v switch
        {
            string s => s,
            IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
            _ => v.ToString(),
        };
    }
}
