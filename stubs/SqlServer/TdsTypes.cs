// Stand-in for SQL Server: SQL Server data types on the wire (TYPE_INFO and values), both as RPC
// parameters sent by the client and as result columns / output parameters sent back.
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

sealed class TypeInfo
{
    public byte Type;
    public int MaxLen;
    public byte Precision, Scale;
    public byte[] Collation;

    public static TypeInfo Of(byte type, int maxLen = 0, byte prec = 0, byte scale = 0) =>
        new() { Type = type, MaxLen = maxLen, Precision = prec, Scale = scale, Collation = Tds.Collation };
}

static class T
{
    public const byte Null = 0x1F, Int1 = 0x30, Bit = 0x32, Int2 = 0x34, Int4 = 0x38, Int8 = 0x7F, DateTim4 = 0x3A,
        Flt4 = 0x3B, Money = 0x3C, DateTime = 0x3D, Flt8 = 0x3E, Money4 = 0x7A,
        Guid = 0x24, IntN = 0x26, Decimal = 0x37, Numeric = 0x3F, BitN = 0x68, DecimalN = 0x6A, NumericN = 0x6C,
        FltN = 0x6D, MoneyN = 0x6E, DateTimN = 0x6F, DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A,
        DateTimeOffsetN = 0x2B, Char = 0x2F, VarChar = 0x27, Binary = 0x2D, VarBinary = 0x25,
        BigVarBinary = 0xA5, BigVarChar = 0xA7, BigBinary = 0xAD, BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF,
        Xml = 0xF1, Text = 0x23, Image = 0x22, NText = 0x63, Variant = 0x62;

    static readonly DateTime Base1900 = new(1900, 1, 1);

    public static TypeInfo ReadTypeInfo(TdsReader r)
    {
        var ti = new TypeInfo { Type = r.Byte() };
        switch (ti.Type)
        {
            case Null: break;
            case Int1: case Bit: ti.MaxLen = 1; break;
            case Int2: ti.MaxLen = 2; break;
            case Int4: case DateTim4: case Flt4: case Money4: ti.MaxLen = 4; break;
            case Int8: case Money: case DateTime: case Flt8: ti.MaxLen = 8; break;
            case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN:
            case Char: case VarChar: case Binary: case VarBinary:
                ti.MaxLen = r.Byte(); break;
            case Decimal: case Numeric: case DecimalN: case NumericN:
                ti.MaxLen = r.Byte(); ti.Precision = r.Byte(); ti.Scale = r.Byte(); break;
            case DateN: break;
            case TimeN: case DateTime2N: case DateTimeOffsetN: ti.Scale = r.Byte(); break;
            case BigVarBinary: case BigBinary: ti.MaxLen = r.UShort(); break;
            case BigVarChar: case BigChar: case NVarChar: case NChar:
                ti.MaxLen = r.UShort(); ti.Collation = r.Bytes(5); break;
            case Image: ti.MaxLen = r.Int(); break;
            case Text: case NText: ti.MaxLen = r.Int(); ti.Collation = r.Bytes(5); break;
            case Xml:
                // The schema collection names are read and dropped, so typed XML is not checked
                // against any schema here as SQL Server does.
                if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.USVarChar(); }
                ti.MaxLen = 0xFFFF; break;
            case Variant: ti.MaxLen = r.Int(); break;
            // Types this switch does not list, such as user-defined and table-valued parameters,
            // throw here, whereas SQL Server accepts them as RPC parameters.
            default: throw new NotSupportedException($"TDS type 0x{ti.Type:X2} is not supported by the stand-in");
        }
        return ti;
    }

    static byte[] ReadPlp(TdsReader r)
    {
        ulong total = r.ULong();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int chunk = r.Int();
            if (chunk == 0) break;
            ms.Write(r.Buf, r.Pos, chunk); r.Pos += chunk;
        }
        return ms.ToArray();
    }

    /// <summary>Reads a parameter value; DBNull for NULL.</summary>
    public static object ReadValue(TdsReader r, TypeInfo ti)
    {
        byte[] data;
        switch (ti.Type)
        {
            case Null: return DBNull.Value;
            case Int1: return r.Byte();
            case Bit: return r.Byte() != 0;
            case Int2: return r.Short();
            case Int4: return r.Int();
            case Int8: return r.Long();
            case Flt4: return BitConverter.ToSingle(r.Bytes(4));
            case Flt8: return BitConverter.ToDouble(r.Bytes(8));
            case Money: case Money4: case DateTime: case DateTim4:
                return Fixed(ti.Type, r.Bytes(ti.MaxLen));
            case DateN: case TimeN: case DateTime2N: case DateTimeOffsetN:
            case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN:
            case Decimal: case Numeric: case DecimalN: case NumericN:
            case Char: case VarChar: case Binary: case VarBinary:
            {
                int len = r.Byte();
                if (len == 0) return DBNull.Value;
                data = r.Bytes(len);
                break;
            }
            case BigVarBinary: case BigBinary: case BigVarChar: case BigChar: case NVarChar: case NChar:
                if (ti.MaxLen == 0xFFFF) { data = ReadPlp(r); if (data == null) return DBNull.Value; }
                else { int len = r.UShort(); if (len == 0xFFFF) return DBNull.Value; data = r.Bytes(len); }
                break;
            case Xml:
                data = ReadPlp(r); if (data == null) return DBNull.Value;
                break;
            case Text: case NText: case Image:
            {
                int len = r.Int();
                if (len == -1) return DBNull.Value;
                data = r.Bytes(len);
                break;
            }
            case Variant:
            {
                int len = r.Int();
                if (len == 0) return DBNull.Value;
                var vr = new TdsReader(r.Bytes(len));
                var vt = new TypeInfo { Type = vr.Byte() };
                int propLen = vr.Byte();
                if (vt.Type is Decimal or Numeric or DecimalN or NumericN) { vt.Precision = vr.Byte(); vt.Scale = vr.Byte(); }
                else if (vt.Type is TimeN or DateTime2N or DateTimeOffsetN) vt.Scale = vr.Byte();
                else vr.Pos += propLen;
                var rest = vr.Bytes(vr.Buf.Length - vr.Pos);
                return Decode(vt, rest);
            }
            default: throw new NotSupportedException($"TDS type 0x{ti.Type:X2}");
        }
        return Decode(ti, data);
    }

    static object Fixed(byte type, byte[] b) => type switch
    {
        Money => (decimal)(((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m,
        Money4 => BitConverter.ToInt32(b, 0) / 10000m,
        // 1/300 s units, to the millisecond as SqlClient reads them
        DateTime => Base1900.AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * (1000.0 / 300))),
        DateTim4 => Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2)),
        _ => throw new NotSupportedException()
    };

    static object Decode(TypeInfo ti, byte[] b)
    {
        switch (ti.Type)
        {
            case Int1: return b[0];
            case Bit: case BitN: return b[0] != 0;
            case Int2: return BitConverter.ToInt16(b);
            case Int4: return BitConverter.ToInt32(b);
            case Int8: return BitConverter.ToInt64(b);
            case IntN:
                return b.Length switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => (object)BitConverter.ToInt64(b) };
            case Flt4: return BitConverter.ToSingle(b);
            case Flt8: return BitConverter.ToDouble(b);
            case FltN: return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
            case Money: case Money4: case DateTime: case DateTim4: return Fixed(ti.Type, b);
            case MoneyN: return Fixed(b.Length == 4 ? Money4 : Money, b);
            case DateTimN: return Fixed(b.Length == 4 ? DateTim4 : DateTime, b);
            case Guid: return new Guid(b);
            case Decimal: case Numeric: case DecimalN: case NumericN:
            {
                var mag = new BigInteger(b.AsSpan(1), isUnsigned: true);
                if (b[0] == 0) mag = -mag;
                return ToDecimal(mag, ti.Scale);
            }
            case DateN: return new DateTime(1, 1, 1).AddDays(b[0] | (b[1] << 8) | (b[2] << 16));
            case TimeN: return TimeSpan.FromTicks(TimeTicks(b, b.Length, ti.Scale));
            case DateTime2N:
            {
                int tl = b.Length - 3;
                return new DateTime(1, 1, 1).AddDays(b[tl] | (b[tl + 1] << 8) | (b[tl + 2] << 16)).AddTicks(TimeTicks(b, tl, ti.Scale));
            }
            case DateTimeOffsetN:
            {
                int tl = b.Length - 5;
                var utc = new DateTime(1, 1, 1).AddDays(b[tl] | (b[tl + 1] << 8) | (b[tl + 2] << 16)).AddTicks(TimeTicks(b, tl, ti.Scale));
                var off = TimeSpan.FromMinutes(BitConverter.ToInt16(b, tl + 3));
                return new DateTimeOffset(utc + off, off);
            }
            case Char: case VarChar: case BigVarChar: case BigChar: case Text: return Tds.Ansi.GetString(b);
            case NVarChar: case NChar: case NText: return Encoding.Unicode.GetString(b);
            case Xml: return Encoding.Unicode.GetString(b).TrimStart('\uFEFF');
            default: return b;
        }
    }

    static long TimeTicks(byte[] b, int len, int scale)
    {
        long v = 0;
        for (int i = len - 1; i >= 0; i--) v = (v << 8) | b[i];
        for (int i = scale; i < 7; i++) v *= 10;
        return v;
    }

    static decimal ToDecimal(BigInteger mantissa, int scale)
    {
        bool neg = mantissa < 0;
        var m = BigInteger.Abs(mantissa);
        var max = (BigInteger.One << 96) - 1;
        // Digits beyond what a .NET decimal holds (scale above 28 or a mantissa over 96 bits) are
        // dropped by dividing by ten, whereas SQL Server keeps decimal(38) values whole.
        while ((m > max || scale > 28) && scale > 0) { m /= 10; scale--; }
        var b = m.ToByteArray(isUnsigned: true);
        Array.Resize(ref b, 12);
        return new decimal(BitConverter.ToInt32(b, 0), BitConverter.ToInt32(b, 4), BitConverter.ToInt32(b, 8), neg, (byte)scale);
    }

    // ---------------------------------------------------------------- writing

    /// <summary>The column type a .NET value of the given type is sent as.</summary>
    public static TypeInfo ForClrType(Type t, IEnumerable<object> values, int pgScale)
    {
        if (t == typeof(int)) return TypeInfo.Of(IntN, 4);
        if (t == typeof(long)) return TypeInfo.Of(IntN, 8);
        if (t == typeof(short)) return TypeInfo.Of(IntN, 2);
        if (t == typeof(byte)) return TypeInfo.Of(IntN, 1);
        if (t == typeof(bool)) return TypeInfo.Of(BitN, 1);
        if (t == typeof(double)) return TypeInfo.Of(FltN, 8);
        if (t == typeof(float)) return TypeInfo.Of(FltN, 4);
        // datetime2 keeps PostgreSQL's microseconds, so values read can be matched again (SqlCommandBuilder)
        if (t == typeof(System.DateTime) || t == typeof(DateTimeOffset) || t == typeof(DateOnly)) return TypeInfo.Of(DateTime2N, 0, 0, 7);
        if (t == typeof(System.Guid)) return TypeInfo.Of(Guid, 16);
        if (t == typeof(decimal))
        {
            int scale = pgScale;
            if (scale < 0)
            {
                scale = 0;
                foreach (var v in values) if (v is decimal d) scale = Math.Max(scale, d.Scale);
            }
            return TypeInfo.Of(DecimalN, 17, 38, (byte)Math.Min(scale, 28));
        }
        if (t == typeof(byte[]))
        {
            bool big = values.Any(v => v is byte[] b && b.Length > 8000);
            return TypeInfo.Of(BigVarBinary, big ? 0xFFFF : 8000);
        }
        bool longText = values.Any(v => v != null && v is not DBNull && ToText(v).Length > 4000);
        return TypeInfo.Of(NVarChar, longText ? 0xFFFF : 8000);
    }

    public static string ToText(object v) => v switch
    {
        string s => s,
        char[] c => new string(c),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString()
    };

    public static void WriteTypeInfo(TdsWriter w, TypeInfo ti)
    {
        w.Byte(ti.Type);
        switch (ti.Type)
        {
            case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN: w.Byte((byte)ti.MaxLen); break;
            case DecimalN: case NumericN: w.Byte((byte)ti.MaxLen); w.Byte(ti.Precision); w.Byte(ti.Scale); break;
            case DateN: break;
            case TimeN: case DateTime2N: case DateTimeOffsetN: w.Byte(ti.Scale); break;
            case BigVarBinary: case BigBinary: w.UShort(ti.MaxLen); break;
            case BigVarChar: case BigChar: case NVarChar: case NChar: w.UShort(ti.MaxLen); w.Bytes(ti.Collation ?? Tds.Collation); break;
            default: throw new NotSupportedException($"cannot send TDS type 0x{ti.Type:X2}");
        }
    }

    /// <summary>The type an output parameter is sent back as: the client's own type, in its nullable form.</summary>
    public static TypeInfo ForOutput(TypeInfo p)
    {
        switch (p.Type)
        {
            case Int1: return TypeInfo.Of(IntN, 1);
            case Int2: return TypeInfo.Of(IntN, 2);
            case Int4: return TypeInfo.Of(IntN, 4);
            case Int8: return TypeInfo.Of(IntN, 8);
            case Bit: return TypeInfo.Of(BitN, 1);
            case Flt4: return TypeInfo.Of(FltN, 4);
            case Flt8: return TypeInfo.Of(FltN, 8);
            case Money: return TypeInfo.Of(MoneyN, 8);
            case Money4: return TypeInfo.Of(MoneyN, 4);
            case DateTime: return TypeInfo.Of(DateTimN, 8);
            case DateTim4: return TypeInfo.Of(DateTimN, 4);
            case Decimal: case Numeric: return TypeInfo.Of(DecimalN, 17, p.Precision == 0 ? (byte)38 : p.Precision, p.Scale);
            case Char: case VarChar: case Text: return TypeInfo.Of(BigVarChar, 0xFFFF);
            case Binary: case VarBinary: case Image: return TypeInfo.Of(BigVarBinary, 0xFFFF);
            // An xml or sql_variant output parameter goes back as nvarchar(max) in this stub,
            // whereas SQL Server returns each one in its own type.
            case NText: case Xml: case Variant: case Null: return TypeInfo.Of(NVarChar, 0xFFFF);
            case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN: case DecimalN: case NumericN:
            case DateN: case TimeN: case DateTime2N: case DateTimeOffsetN:
            case BigVarBinary: case BigBinary: case BigVarChar: case BigChar: case NVarChar: case NChar:
                return new TypeInfo { Type = p.Type, MaxLen = p.MaxLen, Precision = p.Precision, Scale = p.Scale, Collation = p.Collation ?? Tds.Collation };
            default: return TypeInfo.Of(NVarChar, 0xFFFF);
        }
    }

    static void WritePlp(TdsWriter w, byte[] b)
    {
        if (b == null) { w.ULong(ulong.MaxValue); return; }
        w.ULong((ulong)b.Length);
        if (b.Length > 0) { w.Int(b.Length); w.Bytes(b); }
        w.Int(0);
    }

    public static void WriteValue(TdsWriter w, TypeInfo ti, object v)
    {
        bool isNull = v == null || v is DBNull;
        var ci = CultureInfo.InvariantCulture;
        switch (ti.Type)
        {
            case IntN:
                if (isNull) { w.Byte(0); return; }
                w.Byte((byte)ti.MaxLen);
                switch (ti.MaxLen)
                {
                    case 1: w.Byte(Convert.ToByte(Num(v), ci)); break;
                    case 2: w.UShort(Convert.ToInt16(Num(v), ci)); break;
                    case 4: w.Int(Convert.ToInt32(Num(v), ci)); break;
                    default: w.Long(Convert.ToInt64(Num(v), ci)); break;
                }
                return;
            case BitN:
                if (isNull) { w.Byte(0); return; }
                w.Byte(1); w.Byte((byte)(ToBool(v) ? 1 : 0)); return;
            case FltN:
                if (isNull) { w.Byte(0); return; }
                w.Byte((byte)ti.MaxLen);
                if (ti.MaxLen == 4) w.Bytes(BitConverter.GetBytes(Convert.ToSingle(Num(v), ci)));
                else w.Bytes(BitConverter.GetBytes(Convert.ToDouble(Num(v), ci)));
                return;
            case MoneyN:
            {
                if (isNull) { w.Byte(0); return; }
                long m = (long)Math.Round(Convert.ToDecimal(Num(v), ci) * 10000m);
                w.Byte((byte)ti.MaxLen);
                if (ti.MaxLen == 4) w.Int((int)m); else { w.Int((int)(m >> 32)); w.UInt((uint)m); }
                return;
            }
            case DateTimN:
            {
                if (isNull) { w.Byte(0); return; }
                var d = ToDateTime(v);
                w.Byte((byte)ti.MaxLen);
                if (ti.MaxLen == 4)
                {
                    w.UShort((ushort)(d.Date - Base1900).TotalDays); w.UShort((ushort)Math.Round(d.TimeOfDay.TotalMinutes));
                }
                else
                {
                    w.Int((int)(d.Date - Base1900).TotalDays); w.UInt((uint)Math.Round(d.TimeOfDay.Ticks * 300.0 / 10000000));
                }
                return;
            }
            case Guid:
                if (isNull) { w.Byte(0); return; }
                w.Byte(16); w.Bytes((v is System.Guid g ? g : System.Guid.Parse(ToText(v))).ToByteArray()); return;
            case DecimalN: case NumericN:
            {
                if (isNull) { w.Byte(0); return; }
                var d = Convert.ToDecimal(Num(v), ci);
                var scaled = decimal.Round(d, ti.Scale, MidpointRounding.AwayFromZero);
                var bits = decimal.GetBits(scaled);
                var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                int sc = (bits[3] >> 16) & 0xFF;
                for (int i = sc; i < ti.Scale; i++) mag *= 10;
                int len = ti.MaxLen == 0 ? 17 : ti.MaxLen;
                w.Byte((byte)len); w.Byte((byte)(scaled < 0 ? 0 : 1));
                var mb = mag.ToByteArray(isUnsigned: true);
                var outb = new byte[len - 1];
                Array.Copy(mb, outb, Math.Min(mb.Length, outb.Length));
                w.Bytes(outb);
                return;
            }
            case DateN:
                if (isNull) { w.Byte(0); return; }
                { int days = (int)(ToDateTime(v).Date - System.DateTime.MinValue).TotalDays; w.Byte(3); w.Byte((byte)days); w.Byte((byte)(days >> 8)); w.Byte((byte)(days >> 16)); }
                return;
            case TimeN: case DateTime2N: case DateTimeOffsetN:
            {
                if (isNull) { w.Byte(0); return; }
                int tlen = ti.Scale <= 2 ? 3 : ti.Scale <= 4 ? 4 : 5;
                System.DateTime dt; TimeSpan tod; short offMin = 0;
                if (ti.Type == TimeN) { tod = v is TimeSpan ts ? ts : ToDateTime(v).TimeOfDay; dt = default; }
                else if (ti.Type == DateTimeOffsetN)
                {
                    var dto = v is DateTimeOffset o ? o : new DateTimeOffset(ToDateTime(v));
                    dt = dto.UtcDateTime; tod = dt.TimeOfDay; offMin = (short)dto.Offset.TotalMinutes;
                }
                else { dt = ToDateTime(v); tod = dt.TimeOfDay; }
                long units = tod.Ticks;
                // Dividing drops the extra digits toward zero, whereas SQL Server rounds
                // fractional seconds when it narrows a time to fewer digits.
                for (int i = ti.Scale; i < 7; i++) units /= 10;
                int total = tlen + (ti.Type == TimeN ? 0 : 3) + (ti.Type == DateTimeOffsetN ? 2 : 0);
                w.Byte((byte)total);
                for (int i = 0; i < tlen; i++) w.Byte((byte)(units >> (8 * i)));
                if (ti.Type != TimeN)
                {
                    int days = (int)(dt.Date - System.DateTime.MinValue).TotalDays;
                    w.Byte((byte)days); w.Byte((byte)(days >> 8)); w.Byte((byte)(days >> 16));
                }
                if (ti.Type == DateTimeOffsetN) w.UShort(offMin);
                return;
            }
            case NVarChar: case NChar: case BigVarChar: case BigChar:
            {
                bool unicode = ti.Type is NVarChar or NChar;
                byte[] b = isNull ? null : (unicode ? Encoding.Unicode : Tds.Ansi).GetBytes(ToText(v));
                if (ti.MaxLen == 0xFFFF) { WritePlp(w, b); return; }
                if (b == null) { w.UShort(0xFFFF); return; }
                if (b.Length > ti.MaxLen) Array.Resize(ref b, unicode ? ti.MaxLen & ~1 : ti.MaxLen);
                w.UShort(b.Length); w.Bytes(b);
                return;
            }
            case BigVarBinary: case BigBinary:
            {
                byte[] b = isNull ? null : v as byte[] ?? Encoding.Unicode.GetBytes(ToText(v));
                if (ti.MaxLen == 0xFFFF) { WritePlp(w, b); return; }
                if (b == null) { w.UShort(0xFFFF); return; }
                if (b.Length > ti.MaxLen) Array.Resize(ref b, ti.MaxLen);
                w.UShort(b.Length); w.Bytes(b);
                return;
            }
            default: throw new NotSupportedException($"cannot send TDS type 0x{ti.Type:X2}");
        }
    }

    static object Num(object v) => v is bool b ? (b ? 1 : 0) : v is string s ? s.Trim() : v;

    static bool ToBool(object v) => v switch
    {
        bool b => b,
        string s => s.Trim() is "1" or "t" or "true" or "True" or "TRUE" or "y" or "yes",
        _ => Convert.ToDecimal(v, CultureInfo.InvariantCulture) != 0
    };

    static System.DateTime ToDateTime(object v) => v switch
    {
        System.DateTime d => d.Kind == DateTimeKind.Utc ? d.ToLocalTime() : d,
        DateTimeOffset o => o.LocalDateTime,
        DateOnly d => d.ToDateTime(TimeOnly.MinValue),
        _ => System.DateTime.Parse(ToText(v), CultureInfo.InvariantCulture)
    };
}
