// Stand-in for SQL Server: the TDS wire format (packets, byte readers and writers, response tokens)
// as System.Data.SqlClient speaks it (TDS 7.x, no TLS).
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

static class Tds
{
    public const byte PktSqlBatch = 0x01, PktRpc = 0x03, PktReply = 0x04, PktAttention = 0x06,
        PktTransMgr = 0x0E, PktLogin7 = 0x10, PktPreLogin = 0x12;

    public const byte TokColMetadata = 0x81, TokRow = 0xD1, TokDone = 0xFD, TokDoneProc = 0xFE,
        TokDoneInProc = 0xFF, TokReturnStatus = 0x79, TokReturnValue = 0xAC, TokError = 0xAA,
        TokEnvChange = 0xE3, TokLoginAck = 0xAD;

    public const ushort DoneFinal = 0, DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
    public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5, CmdExec = 0xE0;

    // SQL_Latin1_General_CP1_CI_AS (code page 1252).
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    public static readonly Encoding Ansi;

    static Tds()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Ansi = Encoding.GetEncoding(1252);
    }
}

/// <summary>Reads and writes whole TDS messages (one or more packets) on a socket.</summary>
sealed class TdsConnection
{
    readonly Stream stream;
    public int PacketSize = 4096;
    byte packetId;

    public TdsConnection(Stream s) { stream = s; }

    public sealed class Message { public byte Type; public byte Status; public byte[] Data; }

    public Message Read()
    {
        var body = new MemoryStream();
        var header = new byte[8];
        byte type = 0, status = 0;
        while (true)
        {
            if (!ReadExactly(header, 8)) return null;
            type = header[0];
            var st = header[1];
            if (body.Length == 0) status = st;
            int len = (header[2] << 8) | header[3];
            var buf = new byte[len - 8];
            if (!ReadExactly(buf, buf.Length)) return null;
            body.Write(buf, 0, buf.Length);
            if ((st & 0x01) != 0) break;
        }
        return new Message { Type = type, Status = status, Data = body.ToArray() };
    }

    bool ReadExactly(byte[] buf, int count)
    {
        int off = 0;
        while (off < count)
        {
            int n = stream.Read(buf, off, count - off);
            if (n <= 0) return false;
            off += n;
        }
        return true;
    }

    public void Write(byte type, byte[] data)
    {
        int max = PacketSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            var pkt = new byte[n + 8];
            pkt[0] = type;
            pkt[1] = (byte)(last ? 1 : 0);
            pkt[2] = (byte)((n + 8) >> 8);
            pkt[3] = (byte)(n + 8);
            // Header bytes 4 and 5, the SPID, stay zero here, whereas SQL Server puts the
            // session's process id there in every packet it sends.
            pkt[6] = ++packetId;
            Buffer.BlockCopy(data, off, pkt, 8, n);
            stream.Write(pkt, 0, pkt.Length);
            off += n;
        } while (off < data.Length);
        stream.Flush();
    }
}

sealed class TdsReader
{
    public readonly byte[] Buf;
    public int Pos;
    public TdsReader(byte[] b, int pos = 0) { Buf = b; Pos = pos; }
    public bool Eof => Pos >= Buf.Length;
    public byte Byte() => Buf[Pos++];
    public ushort UShort() { var v = BitConverter.ToUInt16(Buf, Pos); Pos += 2; return v; }
    public short Short() { var v = BitConverter.ToInt16(Buf, Pos); Pos += 2; return v; }
    public int Int() { var v = BitConverter.ToInt32(Buf, Pos); Pos += 4; return v; }
    public long Long() { var v = BitConverter.ToInt64(Buf, Pos); Pos += 8; return v; }
    public ulong ULong() { var v = BitConverter.ToUInt64(Buf, Pos); Pos += 8; return v; }
    public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(Buf, Pos, b, 0, n); Pos += n; return b; }
    public string UcsChars(int chars) { var s = Encoding.Unicode.GetString(Buf, Pos, chars * 2); Pos += chars * 2; return s; }
    public string BVarChar() => UcsChars(Byte());
    public string USVarChar() => UcsChars(UShort());

    /// <summary>Skips the ALL_HEADERS block of TDS 7.2+ requests.</summary>
    public void SkipAllHeaders()
    {
        if (Buf.Length >= 4)
        {
            int total = BitConverter.ToInt32(Buf, 0);
            if (total >= 4 && total <= Buf.Length) Pos = total;
        }
    }
}

sealed class TdsWriter
{
    readonly MemoryStream ms = new();
    public byte[] ToArray() => ms.ToArray();
    public int Length => (int)ms.Length;
    public void Byte(byte b) => ms.WriteByte(b);
    public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
    public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void UInt(uint v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));
    public void ULong(ulong v) => Bytes(BitConverter.GetBytes(v));
    public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s[..255]; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVarChar(string s) { s ??= ""; if (s.Length > 65535) s = s[..65535]; UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void Done(byte token, ushort status, ushort curCmd, long count)
    {
        Byte(token); UShort(status); UShort(curCmd); Long(count);
    }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        var body = new TdsWriter();
        body.Byte(type); body.BVarChar(newValue); body.BVarChar(oldValue);
        Byte(Tds.TokEnvChange); UShort(body.Length); Bytes(body.ToArray());
    }

    public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
    {
        Byte(Tds.TokEnvChange);
        UShort(1 + 1 + newValue.Length + 1 + oldValue.Length);
        Byte(type);
        Byte((byte)newValue.Length); Bytes(newValue);
        Byte((byte)oldValue.Length); Bytes(oldValue);
    }

    public void Error(int number, byte cls, string message, string proc)
    {
        var body = new TdsWriter();
        body.Int(number); body.Byte(1); body.Byte(cls);
        body.USVarChar(message); body.BVarChar("127.0.0.1"); body.BVarChar(proc ?? ""); body.Int(1);
        Byte(Tds.TokError); UShort(body.Length); Bytes(body.ToArray());
    }
}
