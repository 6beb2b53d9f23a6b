// Stand-in for Microsoft SQL Server: the TDS packet layer and the tokens that a server writes back.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Valnoria.Stubs.SqlServer
{
    /// <summary>One client message, gathered from its packets.</summary>
    public sealed class TdsMessage
    {
        public byte Type;
        public byte Status;
        public byte[] Payload;
    }

    public static class PacketType
    {
        public const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06,
            TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
    }

    /// <summary>Reads client packets and writes server replies split into packets.</summary>
    public sealed class PacketStream
    {
        private readonly Stream _stream;
        public int PacketSize = 4096;
        public ushort Spid;

        public PacketStream(Stream stream) { _stream = stream; }

        public TdsMessage Read()
        {
            var body = new MemoryStream();
            var header = new byte[8];
            TdsMessage msg = null;
            while (true)
            {
                if (!ReadExactly(header, 8)) return null;
                int length = (header[2] << 8) | header[3];
                var data = new byte[length - 8];
                if (!ReadExactly(data, data.Length)) return null;
                if (msg == null) msg = new TdsMessage { Type = header[0], Status = header[1] };
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            msg.Payload = body.ToArray();
            return msg;
        }

        private bool ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        public void Write(byte type, byte[] payload)
        {
            int max = PacketSize - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int chunk = Math.Min(max, payload.Length - offset);
                bool last = offset + chunk >= payload.Length;
                var packet = new byte[chunk + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((chunk + 8) >> 8);
                packet[3] = (byte)(chunk + 8);
                packet[4] = (byte)(Spid >> 8);
                packet[5] = (byte)Spid;
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, chunk);
                _stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < payload.Length);
            _stream.Flush();
        }
    }

    /// <summary>Little-endian reader over a message payload.</summary>
    public sealed class PayloadReader
    {
        public readonly byte[] Data;
        public int Pos;

        public PayloadReader(byte[] data, int pos = 0) { Data = data; Pos = pos; }

        public bool AtEnd => Pos >= Data.Length;
        public byte Byte() => Data[Pos++];
        public ushort UShort() { ushort v = BitConverter.ToUInt16(Data, Pos); Pos += 2; return v; }
        public short Short() { short v = BitConverter.ToInt16(Data, Pos); Pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(Data, Pos); Pos += 4; return v; }
        public uint UInt() { uint v = BitConverter.ToUInt32(Data, Pos); Pos += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(Data, Pos); Pos += 8; return v; }
        public ulong ULong() { ulong v = BitConverter.ToUInt64(Data, Pos); Pos += 8; return v; }
        public double Double() { double v = BitConverter.ToDouble(Data, Pos); Pos += 8; return v; }
        public float Float() { float v = BitConverter.ToSingle(Data, Pos); Pos += 4; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(Data, Pos, b, 0, n); Pos += n; return b; }
        public string Unicode(int chars) { string s = Encoding.Unicode.GetString(Data, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => Unicode(Byte());
        public string USVarChar() => Unicode(UShort());

        /// <summary>Skips the ALL_HEADERS block that starts batches, RPC and transaction requests.</summary>
        public void SkipAllHeaders()
        {
            if (Data.Length - Pos < 4) return;
            int total = BitConverter.ToInt32(Data, Pos);
            if (total >= 4 && total <= Data.Length - Pos) Pos += total;
        }
    }

    /// <summary>Builds the token stream of one server reply.</summary>
    public sealed class TokenWriter
    {
        public const ushort DoneFinal = 0x00, DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5, CmdNone = 0x00;

        // Latin1_General_CI_AS: LCID 1033, ignore case, sort id 52.
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream _buf = new MemoryStream();

        public byte[] ToArray() => _buf.ToArray();
        public int Length => (int)_buf.Length;

        public void Byte(byte b) => _buf.WriteByte(b);
        public void Bytes(byte[] b) => _buf.Write(b, 0, b.Length);
        public void UShort(ushort v) => Bytes(BitConverter.GetBytes(v));
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void UInt(uint v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void ULong(ulong v) => Bytes(BitConverter.GetBytes(v));
        public void Unicode(string s) => Bytes(Encoding.Unicode.GetBytes(s));
        public void BVarChar(string s) { Byte((byte)s.Length); Unicode(s); }
        public void USVarChar(string s) { UShort((ushort)s.Length); Unicode(s); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var body = new TokenWriter();
            body.Byte(type);
            body.BVarChar(newValue);
            body.BVarChar(oldValue);
            Byte(0xE3);
            UShort((ushort)body.Length);
            Bytes(body.ToArray());
        }

        public void EnvChangeBinary(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort((ushort)(1 + 1 + newValue.Length + 1 + oldValue.Length));
            Byte(type);
            Byte((byte)newValue.Length); Bytes(newValue);
            Byte((byte)oldValue.Length); Bytes(oldValue);
        }

        public void LoginAck(string progName)
        {
            var body = new TokenWriter();
            body.Byte(1);                                   // SQL_TSQL
            // TDS 7.4 is answered whatever version the client's login asked for, while SQL Server
            // answers with a version both sides support.
            body.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            body.BVarChar(progName);
            body.Bytes(new byte[] { 11, 0, 0, 0 });          // version 11.0
            Byte(0xAD);
            UShort((ushort)body.Length);
            Bytes(body.ToArray());
        }

        public void Info(int number, byte state, byte severity, string message, string server) => Message(0xAB, number, state, severity, message, server);
        public void Error(int number, byte state, byte severity, string message, string server) => Message(0xAA, number, state, severity, message, server);

        private void Message(byte token, int number, byte state, byte severity, string message, string server)
        {
            if (message.Length > 4000) message = message.Substring(0, 4000);
            var body = new TokenWriter();
            body.Int(number);
            body.Byte(state);
            body.Byte(severity);
            body.USVarChar(message);
            body.BVarChar(server);
            // The procedure name is always empty and the line number always 1, while SQL Server
            // reports where the message was raised.
            body.BVarChar("");
            body.Int(1);
            Byte(token);
            UShort((ushort)body.Length);
            Bytes(body.ToArray());
        }

        public void Done(ushort status, ushort curCmd, long rowCount) => DoneToken(0xFD, status, curCmd, rowCount);
        public void DoneInProc(ushort status, ushort curCmd, long rowCount) => DoneToken(0xFF, status, curCmd, rowCount);
        public void DoneProc(ushort status, ushort curCmd, long rowCount) => DoneToken(0xFE, status, curCmd, rowCount);

        private void DoneToken(byte token, ushort status, ushort curCmd, long rowCount)
        {
            Byte(token);
            UShort(status);
            UShort(curCmd);
            Long(rowCount);
        }

        public void ReturnStatus(int value) { Byte(0x79); Int(value); }
    }
}
