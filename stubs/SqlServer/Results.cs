// Stand-in for Microsoft SQL Server: turns SQLite result rows into TDS column metadata and rows,
// choosing each column's SQL Server type from its declared type in the table (or from the values
// for computed columns).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Valnoria.Stubs.SqlServer
{
    public enum ColumnKind { Int, BigInt, SmallInt, TinyInt, Bit, Float, Real, DateTime, Guid, NVarChar, VarBinary, Decimal }

    public sealed class ResultColumn
    {
        public string Name;
        public ColumnKind Kind;
        public bool Max; // nvarchar(max) / varbinary(max), sent as partially length-prefixed data
    }

    public static class Results
    {
        private static readonly Regex IsoDate = new Regex(@"^\d{4}-\d{2}-\d{2}[ T]\d{2}:\d{2}(:\d{2}(\.\d+)?)?$");

        /// <summary>Maps a declared column type (as SQLite keeps it) to the SQL Server type sent back.</summary>
        public static ColumnKind? FromDeclared(string declared)
        {
            if (string.IsNullOrEmpty(declared)) return null;
            string t = declared.ToUpperInvariant();
            int paren = t.IndexOf('(');
            if (paren >= 0) t = t.Substring(0, paren);
            t = t.Trim();
            switch (t)
            {
                case "INT": case "INTEGER": return ColumnKind.Int;
                case "BIGINT": return ColumnKind.BigInt;
                case "SMALLINT": return ColumnKind.SmallInt;
                case "TINYINT": return ColumnKind.TinyInt;
                case "BIT": case "BOOLEAN": return ColumnKind.Bit;
                case "FLOAT": case "DOUBLE": case "DOUBLE PRECISION": return ColumnKind.Float;
                case "REAL": return ColumnKind.Real;
                // DATE, DATETIME2 and SMALLDATETIME columns all go out as datetime, unlike SQL
                // Server, which sends each in its own type, so a client sees datetime's precision
                // and range for them.
                case "DATETIME": case "DATETIME2": case "SMALLDATETIME": case "DATE": return ColumnKind.DateTime;
                case "UNIQUEIDENTIFIER": return ColumnKind.Guid;
                // MONEY, SMALLMONEY and NUMERIC go out as decimal too, unlike SQL Server, which
                // keeps money as its own type and keeps each column's declared precision and
                // scale.
                case "DECIMAL": case "NUMERIC": case "MONEY": case "SMALLMONEY": return ColumnKind.Decimal;
                case "VARBINARY": case "BINARY": case "IMAGE": case "BLOB": return ColumnKind.VarBinary;
                // VARCHAR, CHAR, TEXT, NTEXT and XML all go out as nvarchar, where SQL Server
                // would send each in its own type.
                case "NVARCHAR": case "VARCHAR": case "NCHAR": case "CHAR": case "NTEXT": case "TEXT": case "XML": return ColumnKind.NVarChar;
            }
            return null;
        }

        /// <summary>Type of a column with no declared type, taken from the values it holds.</summary>
        public static ColumnKind FromValues(List<object[]> rows, int ordinal)
        {
            bool anyLong = false, anyDouble = false, anyText = false, anyBlob = false, allDates = true, anyValue = false;
            bool fitsInt = true;
            foreach (var row in rows)
            {
                object v = row[ordinal];
                if (v == null || v is DBNull) continue;
                anyValue = true;
                switch (v)
                {
                    case long l: anyLong = true; allDates = false; if (l < int.MinValue || l > int.MaxValue) fitsInt = false; break;
                    case double _: anyDouble = true; allDates = false; break;
                    case string s: anyText = true; if (!IsoDate.IsMatch(s)) allDates = false; break;
                    case byte[] _: anyBlob = true; allDates = false; break;
                }
            }
            if (!anyValue) return ColumnKind.NVarChar;
            if (anyBlob) return ColumnKind.VarBinary;
            // A computed text column whose values all look like ISO dates is sent as datetime; SQL
            // Server takes a computed column's type from its expression, not from the values it
            // happens to hold.
            if (anyText) return allDates ? ColumnKind.DateTime : ColumnKind.NVarChar;
            if (anyDouble) return ColumnKind.Float;
            if (anyLong) return fitsInt ? ColumnKind.Int : ColumnKind.BigInt;
            return ColumnKind.NVarChar;
        }

        public static void WriteMetadata(TokenWriter w, IList<ResultColumn> columns)
        {
            w.Byte(0x81);
            w.UShort((ushort)columns.Count);
            foreach (var c in columns)
            {
                w.UInt(0);          // user type
                // Every column is reported as nullable, NOT NULL ones included, unlike SQL Server.
                w.UShort(0x0009);   // nullable, updateability unknown
                switch (c.Kind)
                {
                    case ColumnKind.Int: w.Byte(0x26); w.Byte(4); break;
                    case ColumnKind.BigInt: w.Byte(0x26); w.Byte(8); break;
                    case ColumnKind.SmallInt: w.Byte(0x26); w.Byte(2); break;
                    case ColumnKind.TinyInt: w.Byte(0x26); w.Byte(1); break;
                    case ColumnKind.Bit: w.Byte(0x68); w.Byte(1); break;
                    case ColumnKind.Float: w.Byte(0x6D); w.Byte(8); break;
                    case ColumnKind.Real: w.Byte(0x6D); w.Byte(4); break;
                    case ColumnKind.DateTime: w.Byte(0x6F); w.Byte(8); break;
                    case ColumnKind.Guid: w.Byte(0x24); w.Byte(16); break;
                    // Precision 38 and scale 10 for every decimal column, whatever the table
                    // declared.
                    case ColumnKind.Decimal: w.Byte(0x6A); w.Byte(17); w.Byte(38); w.Byte(DecimalScale); break;
                    // The length is a fixed 8000 bytes, not the column's declared length that SQL
                    // Server would report.
                    case ColumnKind.NVarChar: w.Byte(0xE7); w.UShort(c.Max ? (ushort)0xFFFF : (ushort)8000); w.Bytes(TokenWriter.Collation); break;
                    case ColumnKind.VarBinary: w.Byte(0xA5); w.UShort(c.Max ? (ushort)0xFFFF : (ushort)8000); break;
                }
                w.BVarChar(c.Name);
            }
        }

        public const byte DecimalScale = 10;

        public static void WriteRow(TokenWriter w, IList<ResultColumn> columns, object[] row)
        {
            w.Byte(0xD1);
            for (int i = 0; i < columns.Count; i++)
                WriteValue(w, columns[i], row[i]);
        }

        private static void WriteValue(TokenWriter w, ResultColumn c, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (c.Kind)
            {
                case ColumnKind.Int:
                case ColumnKind.BigInt:
                case ColumnKind.SmallInt:
                case ColumnKind.TinyInt:
                    if (isNull) { w.Byte(0); return; }
                    long l = ToLong(v, c.Name);
                    switch (c.Kind)
                    {
                        case ColumnKind.Int: w.Byte(4); w.Int(checked((int)l)); break;
                        case ColumnKind.BigInt: w.Byte(8); w.Long(l); break;
                        case ColumnKind.SmallInt: w.Byte(2); w.Bytes(BitConverter.GetBytes(checked((short)l))); break;
                        default: w.Byte(1); w.Byte(checked((byte)l)); break;
                    }
                    return;
                case ColumnKind.Bit:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte(1); w.Byte(ToBool(v, c.Name) ? (byte)1 : (byte)0);
                    return;
                case ColumnKind.Float:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte(8); w.Bytes(BitConverter.GetBytes(ToDouble(v, c.Name)));
                    return;
                case ColumnKind.Real:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte(4); w.Bytes(BitConverter.GetBytes((float)ToDouble(v, c.Name)));
                    return;
                case ColumnKind.DateTime:
                    if (isNull) { w.Byte(0); return; }
                    DateTime d = ToDateTime(v, c.Name);
                    var baseDate = new DateTime(1900, 1, 1);
                    int days = (int)(d.Date - baseDate).TotalDays;
                    uint ticks = (uint)Math.Round((d - d.Date).Ticks / (TimeSpan.TicksPerSecond / 300.0));
                    if (ticks >= 300u * 86400u) { ticks = 0; days++; }
                    w.Byte(8); w.Int(days); w.UInt(ticks);
                    return;
                case ColumnKind.Guid:
                    if (isNull) { w.Byte(0); return; }
                    Guid g = v is byte[] gb && gb.Length == 16 ? new Guid(gb) : ParseOrFail(() => Guid.Parse(Convert.ToString(v, CultureInfo.InvariantCulture)), v, "uniqueidentifier");
                    w.Byte(16); w.Bytes(g.ToByteArray());
                    return;
                case ColumnKind.Decimal:
                    if (isNull) { w.Byte(0); return; }
                    decimal m = ToDecimal(v, c.Name);
                    var scaled = System.Numerics.BigInteger.Abs(new System.Numerics.BigInteger(decimal.Round(m * 10000000000m, 0)));
                    var mag = new byte[16];
                    var raw = scaled.ToByteArray();
                    Buffer.BlockCopy(raw, 0, mag, 0, Math.Min(raw.Length, 16));
                    w.Byte(17); w.Byte(m < 0 ? (byte)0 : (byte)1); w.Bytes(mag);
                    return;
                case ColumnKind.NVarChar:
                    if (isNull) { if (c.Max) w.ULong(ulong.MaxValue); else w.UShort(0xFFFF); return; }
                    WriteBytes(w, c, Encoding.Unicode.GetBytes(ToText(v)));
                    return;
                case ColumnKind.VarBinary:
                    if (isNull) { if (c.Max) w.ULong(ulong.MaxValue); else w.UShort(0xFFFF); return; }
                    WriteBytes(w, c, v is byte[] b ? b : Encoding.UTF8.GetBytes(ToText(v)));
                    return;
            }
        }

        private static void WriteBytes(TokenWriter w, ResultColumn c, byte[] bytes)
        {
            if (!c.Max) { w.UShort((ushort)bytes.Length); w.Bytes(bytes); return; }
            w.ULong((ulong)bytes.Length);
            if (bytes.Length > 0) { w.UInt((uint)bytes.Length); w.Bytes(bytes); }
            w.UInt(0);
        }

        public static string ToText(object v)
        {
            switch (v)
            {
                case string s: return s;
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case byte[] b: return Encoding.UTF8.GetString(b);
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        private static T ParseOrFail<T>(Func<T> parse, object v, string type)
        {
            try { return parse(); }
            catch (Exception) { throw new ConversionException(v, type); }
        }

        private static long ToLong(object v, string col)
        {
            switch (v)
            {
                case long l: return l;
                case double d: return (long)d;
                case string s:
                    if (s.Trim().Length == 0) return 0;
                    if (long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long r)) return r;
                    // The strings true and false give 1 and 0 here, where SQL Server fails to
                    // convert them to int.
                    if (bool.TryParse(s.Trim(), out bool b)) return b ? 1 : 0;
                    throw new ConversionException(v, "int");
            }
            throw new ConversionException(v, "int");
        }

        private static bool ToBool(object v, string col)
        {
            switch (v)
            {
                case long l: return l != 0;
                case double d: return d != 0;
                case string s:
                    if (bool.TryParse(s.Trim(), out bool b)) return b;
                    if (long.TryParse(s.Trim(), out long n)) return n != 0;
                    throw new ConversionException(v, "bit");
            }
            throw new ConversionException(v, "bit");
        }

        private static double ToDouble(object v, string col)
        {
            switch (v)
            {
                case long l: return l;
                case double d: return d;
                case string s:
                    if (s.Trim().Length == 0) return 0;
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double r)) return r;
                    throw new ConversionException(v, "float");
            }
            throw new ConversionException(v, "float");
        }

        private static decimal ToDecimal(object v, string col)
        {
            switch (v)
            {
                case long l: return l;
                case double d: return (decimal)d;
                case string s:
                    if (decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal r)) return r;
                    throw new ConversionException(v, "numeric");
            }
            throw new ConversionException(v, "numeric");
        }

        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "MM-dd-yyyy HH:mm:ss", "MM/dd/yyyy HH:mm:ss", "M/d/yyyy h:mm:ss tt", "M/d/yyyy H:mm:ss", "M/d/yyyy",
        };

        /// <summary>
        /// Reads a stored date the way SQL Server reads a date string under us_english: ISO forms
        /// and month-day-year; an empty string is 1900-01-01.
        /// </summary>
        public static DateTime ToDateTime(object v, string col = null)
        {
            switch (v)
            {
                case DateTime dt: return dt;
                case long l: return new DateTime(1900, 1, 1).AddDays(l);
                case double d: return new DateTime(1900, 1, 1).AddDays(d);
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) return new DateTime(1900, 1, 1);
                    if (DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime r)) return r;
                    if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out r)) return r;
                    if (DateTime.TryParse(s, new CultureInfo("en-US"), DateTimeStyles.None, out r)) return r;
                    break;
            }
            throw new ConversionException(v, "datetime");
        }

        /// <summary>The text form in which dates are stored, so that they sort and compare.</summary>
        public static string DateText(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }

    public sealed class ConversionException : Exception
    {
        public ConversionException(object value, string type)
            : base("Conversion failed when converting the value '" + Results.ToText(value) + "' to data type " + type + ".") { }

        public ConversionException(string message) : base(message) { }
    }
}
