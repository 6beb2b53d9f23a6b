// Stand-in for Microsoft SQL Server: reads RPC requests (procedure name or id, then the parameters
// with their TYPE_INFO and values) as SqlClient sends them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace Valnoria.Stubs.SqlServer
{
    public sealed class RpcParam
    {
        public string Name;
        public object Value; // null for SQL NULL; else string, long, double, decimal, bool, DateTime, Guid or byte[]
        public bool Output;
    }

    public sealed class RpcCall
    {
        public string ProcName;
        public int ProcId;
        public List<RpcParam> Params = new List<RpcParam>();
    }

    public static class Rpc
    {
        public static List<RpcCall> Parse(byte[] payload)
        {
            var r = new PayloadReader(payload);
            r.SkipAllHeaders();
            var calls = new List<RpcCall>();
            while (!r.AtEnd)
            {
                var call = new RpcCall();
                ushort nameLen = r.UShort();
                if (nameLen == 0xFFFF) call.ProcId = r.UShort();
                else call.ProcName = r.Unicode(nameLen);
                // The option flags are read and dropped, so WITH RECOMPILE and no-metadata
                // requests have no effect here, unlike SQL Server.
                r.UShort(); // option flags
                while (!r.AtEnd)
                {
                    byte next = r.Data[r.Pos];
                    if (next == 0x80 || next == 0xFF || next == 0xFE) { r.Pos++; break; }
                    var p = new RpcParam();
                    p.Name = r.BVarChar();
                    byte status = r.Byte();
                    // Only the by-reference bit of the status is read; the default-value bit, with
                    // which SQL Server would use the parameter's default, is ignored.
                    p.Output = (status & 0x01) != 0;
                    p.Value = ReadTypedValue(r);
                    call.Params.Add(p);
                }
                calls.Add(call);
            }
            return calls;
        }

        private static object ReadTypedValue(PayloadReader r)
        {
            byte type = r.Byte();
            switch (type)
            {
                // fixed-length types
                case 0x1F: return null;                                   // NULLTYPE
                case 0x30: return (long)r.Byte();                         // TINYINT
                case 0x32: return r.Byte() != 0;                          // BIT
                case 0x34: return (long)r.Short();                        // SMALLINT
                case 0x38: return (long)r.Int();                          // INT
                case 0x7F: return r.Long();                               // BIGINT
                case 0x3B: return (double)r.Float();                      // REAL
                case 0x3E: return r.Double();                             // FLOAT
                case 0x3D: return ReadDateTime(r, 8);                     // DATETIME
                case 0x3A: return ReadDateTime(r, 4);                     // SMALLDATETIME
                case 0x3C: return ReadMoney(r, 8);                        // MONEY
                case 0x7A: return ReadMoney(r, 4);                        // SMALLMONEY

                // variable-length types with a one-byte length
                case 0x26: { r.Byte(); int n = r.Byte(); return ReadIntN(r, n); }           // INTN
                case 0x68: { r.Byte(); int n = r.Byte(); return n == 0 ? null : (object)(r.Byte() != 0); } // BITN
                case 0x6D: { r.Byte(); int n = r.Byte(); return n == 0 ? null : n == 4 ? (object)(double)r.Float() : r.Double(); } // FLTN
                case 0x6E: { r.Byte(); int n = r.Byte(); return n == 0 ? null : ReadMoney(r, n); } // MONEYN
                case 0x6F: { r.Byte(); int n = r.Byte(); return n == 0 ? null : ReadDateTime(r, n); } // DATETIMN
                case 0x24: { r.Byte(); int n = r.Byte(); return n == 0 ? null : (object)new Guid(r.Bytes(16)); } // GUID
                case 0x6A:
                case 0x6C:                                                                  // DECIMALN / NUMERICN
                    {
                        r.Byte(); r.Byte(); byte scale = r.Byte();
                        int n = r.Byte();
                        if (n == 0) return null;
                        byte sign = r.Byte();
                        var mag = r.Bytes(n - 1);
                        var big = new BigInteger(Concat(mag, new byte[] { 0 }));
                        decimal value = (decimal)big / (decimal)Math.Pow(10, scale);
                        return sign == 0 ? -value : value;
                    }
                case 0x28:                                                                  // DATEN
                    {
                        int n = r.Byte();
                        if (n == 0) return null;
                        return new DateTime(1, 1, 1).AddDays(ReadUInt24(r));
                    }
                case 0x29: case 0x2A: case 0x2B:                                            // TIMEN, DATETIME2N, DATETIMEOFFSETN
                    {
                        byte scale = r.Byte();
                        int n = r.Byte();
                        if (n == 0) return null;
                        int timeLen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        var tb = Concat(r.Bytes(timeLen), new byte[8 - timeLen]);
                        long units = BitConverter.ToInt64(tb, 0);
                        long ticks = units * (long)Math.Pow(10, 7 - scale);
                        // A time parameter comes back as text, unlike SQL Server, which keeps it
                        // as time.
                        if (type == 0x29) return new DateTime(1900, 1, 1).AddTicks(ticks).ToString("HH:mm:ss.fffffff");
                        var date = new DateTime(1, 1, 1).AddDays(ReadUInt24(r)).AddTicks(ticks);
                        // Adding the offset turns the stored UTC time into local wall time, and
                        // the offset itself is dropped, unlike SQL Server, which keeps a
                        // datetimeoffset's offset.
                        if (type == 0x2B) { short offset = r.Short(); date = date.AddMinutes(offset); }
                        return date;
                    }

                // variable-length types with a two-byte maximum length
                case 0xA5: case 0xAD:                                                       // BIGVARBINARY, BIGBINARY
                    {
                        ushort max = r.UShort();
                        return max == 0xFFFF ? ReadPlp(r) : ReadShortLen(r);
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:                                 // BIGVARCHAR, BIGCHAR, NVARCHAR, NCHAR
                    {
                        ushort max = r.UShort();
                        r.Bytes(5); // collation
                        byte[] bytes = max == 0xFFFF ? ReadPlp(r) : ReadShortLen(r);
                        if (bytes == null) return null;
                        // Single-byte strings are decoded as Latin-1 whatever the collation says,
                        // while SQL Server uses the collation's code page, such as 1252, which
                        // differs from Latin-1 between 0x80 and 0x9F.
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                    }

                // long types with a four-byte length
                case 0x22: case 0x23: case 0x63:                                            // IMAGE, TEXT, NTEXT
                    {
                        r.Int();
                        if (type != 0x22) r.Bytes(5);
                        int len = r.Int();
                        if (len == -1) return null;
                        byte[] bytes = r.Bytes(len);
                        if (type == 0x22) return bytes;
                        return type == 0x63 ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                    }
                case 0xF1:                                                                  // XML
                    {
                        byte schemaPresent = r.Byte();
                        if (schemaPresent != 0) { r.BVarChar(); r.BVarChar(); r.USVarChar(); }
                        byte[] bytes = ReadPlp(r);
                        return bytes == null ? null : Encoding.Unicode.GetString(bytes);
                    }
            }
            // Types such as sql_variant, table-valued and CLR user-defined parameters, which SQL
            // Server accepts, end the call here with this exception.
            throw new NotSupportedException("The parameter type 0x" + type.ToString("X2") + " is not supported.");
        }

        private static byte[] Concat(byte[] a, byte[] b)
        {
            var c = new byte[a.Length + b.Length];
            Buffer.BlockCopy(a, 0, c, 0, a.Length);
            Buffer.BlockCopy(b, 0, c, a.Length, b.Length);
            return c;
        }

        private static int ReadUInt24(PayloadReader r) => r.Byte() | (r.Byte() << 8) | (r.Byte() << 16);

        private static object ReadIntN(PayloadReader r, int n)
        {
            switch (n)
            {
                case 0: return null;
                case 1: return (long)r.Byte();
                case 2: return (long)r.Short();
                case 4: return (long)r.Int();
                default: return r.Long();
            }
        }

        private static object ReadMoney(PayloadReader r, int n)
        {
            if (n == 4) return r.Int() / 10000m;
            long high = r.Int();
            long low = r.UInt();
            return ((high << 32) | low) / 10000m;
        }

        private static object ReadDateTime(PayloadReader r, int n)
        {
            if (n == 4)
            {
                ushort days = r.UShort(); ushort minutes = r.UShort();
                return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(minutes);
            }
            int d = r.Int(); uint t = r.UInt();
            return new DateTime(1900, 1, 1).AddDays(d).AddTicks((long)Math.Round(t * (TimeSpan.TicksPerSecond / 300.0)));
        }

        private static byte[] ReadShortLen(PayloadReader r)
        {
            ushort len = r.UShort();
            return len == 0xFFFF ? null : r.Bytes(len);
        }

        private static byte[] ReadPlp(PayloadReader r)
        {
            ulong total = r.ULong();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                uint chunk = r.UInt();
                if (chunk == 0) break;
                ms.Write(r.Data, r.Pos, (int)chunk);
                r.Pos += (int)chunk;
            }
            return ms.ToArray();
        }
    }
}
