// Replacement for the FXC server's SQL Server: a minimal TDS 7.4 front on a loopback port that runs
// the client's SQL batches and RPC sp_executesql on PostgreSQL (Npgsql, @name parameters) and sends
// rows back as NVARCHAR(MAX) columns. No encryption (PRELOGIN answers ENCRYPT_NOT_SUP); any login is
// accepted; transactions and other RPCs are not supported.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

static class Tds
{
    const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    const ushort More = 0x1, Error = 0x2, Count = 0x10, Attn = 0x20;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS

    public static void Start(int port, NpgsqlDataSource db)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, db)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    static void Serve(TcpClient client, NpgsqlDataSource db)
    {
        using var _ = client;
        var s = client.GetStream();
        int packetSize = 4096;
        try
        {
            while (ReadMessage(s) is (byte type, byte status, byte[] data))
            {
                // Only logged: nothing is reset here, whereas SQL Server clears the session's
                // state before running a request that carries this status.
                if ((status & 0x18) != 0) Console.WriteLine("tds: connection reset (pooled connection reused)");
                var o = new MemoryStream();
                switch (type)
                {
                    case 0x12: // PRELOGIN: VERSION, ENCRYPTION = NOT_SUP, INSTOPT, MARS = off
                        o.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
                            16, 0, 0, 0, 0, 0, 2, 0, 0 });
                        break;
                    case 0x10: // LOGIN7
                        packetSize = Math.Clamp(BitConverter.ToInt32(data, 8), 512, 32767);
                        string dbName = Str(data, BitConverter.ToUInt16(data, 68), BitConverter.ToUInt16(data, 70));
                        Console.WriteLine($"tds: login from {client.Client.RemoteEndPoint}, database '{dbName}'");
                        // The requested database is reported as current without any check, and an
                        // empty name becomes "fxc". SQL Server rejects a login to a database that
                        // does not exist.
                        EnvChange(o, 1, BVar(dbName.Length > 0 ? dbName : "fxc"), BVar("master"));
                        EnvChange(o, 7, [5, .. Collation], [0]);
                        var ack = new MemoryStream();
                        ack.Write([1, 0x74, 0, 0, 4]); // interface SQL, TDS 7.4
                        ack.Write(BVar("FXC replacement"));
                        ack.Write([16, 0, 0x10, 0]);
                        Token(o, 0xAD, ack.ToArray());
                        EnvChange(o, 4, BVar(packetSize.ToString()), BVar("4096"));
                        WriteDone(o, Done, 0, 0);
                        break;
                    case 0x01: // SQL batch
                        Execute(db, o, Encoding.Unicode.GetString(data, SkipHeaders(data), data.Length - SkipHeaders(data)), [], false);
                        break;
                    case 0x03: // RPC
                        Rpc(db, o, data);
                        break;
                    case 0x06: // attention: every answer was already complete
                        WriteDone(o, Done, Attn, 0);
                        break;
                    default:
                        WriteError(o, $"TDS packet type {type} is not supported");
                        WriteDone(o, Done, Error, 0);
                        break;
                }
                Send(s, o.ToArray(), packetSize);
            }
        }
        catch (Exception e) when (e is IOException or SocketException) { }
        catch (Exception e) { Console.WriteLine("tds: " + e); }
    }

    // One TDS message: packets up to the one with the EOM status bit.
    static (byte, byte, byte[])? ReadMessage(Stream s)
    {
        var body = new MemoryStream();
        var h = new byte[8];
        while (true)
        {
            if (!ReadAll(s, h, 8)) return null;
            int len = h[2] << 8 | h[3];
            var part = new byte[len - 8];
            if (!ReadAll(s, part, part.Length)) return null;
            body.Write(part);
            if ((h[1] & 1) != 0) return (h[0], h[1], body.ToArray());
        }
    }

    static bool ReadAll(Stream s, byte[] b, int n)
    {
        for (int got = 0, r; got < n; got += r)
            if ((r = s.Read(b, got, n - got)) <= 0) return false;
        return true;
    }

    static void Send(Stream s, byte[] data, int packetSize)
    {
        int pos = 0, id = 1;
        do
        {
            int n = Math.Min(packetSize - 8, data.Length - pos);
            bool last = pos + n == data.Length;
            // The SPID bytes are always 0 here, while SQL Server puts the session's id in each
            // packet header it sends.
            s.Write([4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0]);
            s.Write(data, pos, n);
            pos += n;
        } while (pos < data.Length);
        s.Flush();
    }

    static int SkipHeaders(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0; // ALL_HEADERS

    static void Rpc(NpgsqlDataSource db, MemoryStream o, byte[] d)
    {
        int p = SkipHeaders(d);
        ushort nameLen = U16(d, ref p);
        string proc = nameLen == 0xFFFF ? "#" + U16(d, ref p) : Str(d, p, nameLen);
        if (nameLen != 0xFFFF) p += nameLen * 2;
        p += 2; // option flags
        var args = new List<(string Name, object Value)>();
        while (p < d.Length && d[p] != 0x80 && d[p] != 0xFF)
        {
            int n = d[p++];
            string name = Str(d, p, n);
            p += n * 2 + 1; // name, status flags
            args.Add((name.TrimStart('@'), ReadValue(d, ref p)));
        }
        // The first parameter is run as the statement, and every parameter after the second is
        // bound by name. The declared types in the second parameter are ignored here, unlike SQL
        // Server, which converts each value to its declared type.
        if (proc == "#10" || proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            Execute(db, o, args[0].Value as string ?? "", args.Skip(2).ToList(), true);
        else if (proc.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase))
            WriteDone(o, DoneProc, 0, 0);
        else
        {
            WriteError(o, $"procedure {proc} is not supported");
            WriteDone(o, DoneProc, Error, 0);
        }
    }

    // Parameter value (TYPE_INFO then data) of the types the client sends for the callers' values.
    static object ReadValue(byte[] d, ref int p)
    {
        byte t = d[p++];
        switch (t)
        {
            case 0x30: return (long)d[p++];
            case 0x32: return d[p++] != 0;
            case 0x34: p += 2; return (long)BitConverter.ToInt16(d, p - 2);
            case 0x38: p += 4; return (long)BitConverter.ToInt32(d, p - 4);
            case 0x7F: p += 8; return BitConverter.ToInt64(d, p - 8);
            case 0x26: case 0x68: case 0x6D: // INTN, BITN, FLTN
            {
                p++;
                int n = d[p++];
                p += n;
                return (t, n) switch
                {
                    (_, 0) => null,
                    (0x68, _) => d[p - 1] != 0,
                    (0x6D, 4) => (double)BitConverter.ToSingle(d, p - 4),
                    (0x6D, _) => BitConverter.ToDouble(d, p - 8),
                    (_, 1) => (long)d[p - 1],
                    (_, 2) => (long)BitConverter.ToInt16(d, p - 2),
                    (_, 4) => (long)BitConverter.ToInt32(d, p - 4),
                    _ => BitConverter.ToInt64(d, p - 8),
                };
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, VARCHAR, CHAR
            {
                var enc = t >= 0xE7 ? Encoding.Unicode : Encoding.Latin1;
                ushort max = U16(d, ref p);
                p += 5; // collation
                if (max != 0xFFFF)
                {
                    ushort n = U16(d, ref p);
                    if (n == 0xFFFF) return null;
                    p += n;
                    return enc.GetString(d, p - n, n);
                }
                if (BitConverter.ToUInt64(d, p) == ulong.MaxValue) { p += 8; return null; }
                p += 8; // PLP: total length, then chunks up to a zero-length one
                var buf = new MemoryStream();
                for (int n; (n = BitConverter.ToInt32(d, p)) != 0; p += n) { p += 4; buf.Write(d, p, n); }
                p += 4;
                return enc.GetString(buf.ToArray());
            }
            case 0x63: case 0x23: // NTEXT, TEXT
            {
                p += 4 + 5;
                int n = BitConverter.ToInt32(d, p);
                p += 4;
                if (n < 0) return null;
                p += n;
                return (t == 0x63 ? Encoding.Unicode : Encoding.Latin1).GetString(d, p - n, n);
            }
            default: throw new NotSupportedException($"parameter type 0x{t:X2} is not supported");
        }
    }

    // Runs the statement(s); each result set goes back as COLMETADATA (NVARCHAR(MAX)), ROWs and DONE.
    static void Execute(NpgsqlDataSource db, MemoryStream o, string sql, List<(string Name, object Value)> args, bool rpc)
    {
        var buf = new MemoryStream();
        byte done = rpc ? DoneInProc : Done;
        try
        {
            using var conn = db.OpenConnection();
            using var cmd = new NpgsqlCommand(sql, conn);
            foreach (var (name, value) in args) cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
            using var rd = cmd.ExecuteReader();
            do
            {
                if (rd.FieldCount == 0) continue;
                var meta = new MemoryStream();
                meta.Write(BitConverter.GetBytes((ushort)rd.FieldCount));
                for (int i = 0; i < rd.FieldCount; i++)
                {
                    meta.Write([0, 0, 0, 0, 1, 0, 0xE7, 0xFF, 0xFF]); // user type, nullable, NVARCHAR(MAX)
                    meta.Write(Collation);
                    meta.Write(BVar(rd.GetName(i) == "?column?" ? "" : rd.GetName(i)));
                }
                buf.WriteByte(0x81);
                buf.Write(meta.ToArray());
                long rows = 0;
                while (rd.Read())
                {
                    buf.WriteByte(0xD1);
                    for (int i = 0; i < rd.FieldCount; i++)
                    {
                        if (rd.IsDBNull(i)) { buf.Write(BitConverter.GetBytes(ulong.MaxValue)); continue; }
                        var b = Encoding.Unicode.GetBytes(Convert.ToString(rd.GetValue(i), CultureInfo.InvariantCulture));
                        buf.Write(BitConverter.GetBytes((long)b.Length)); // PLP: total, one chunk, terminator
                        if (b.Length > 0) { buf.Write(BitConverter.GetBytes(b.Length)); buf.Write(b); }
                        buf.Write(BitConverter.GetBytes(0));
                    }
                    rows++;
                }
                WriteDone(buf, done, More | Count, rows, 0xC1);
            } while (rd.NextResult());
            rd.Close();
            WriteDone(buf, done, (ushort)((rpc ? More : 0) | (rd.RecordsAffected >= 0 ? Count : 0)), Math.Max(rd.RecordsAffected, 0));
            o.Write(buf.ToArray());
            if (rpc) { Token(o, 0x79, [0, 0, 0, 0], false); WriteDone(o, DoneProc, 0, 0); }
        }
        catch (Exception e)
        {
            string msg = e is PostgresException pe ? $"{pe.SqlState}: {pe.MessageText}" : e.Message;
            Console.WriteLine("tds: query failed: " + msg);
            WriteError(o, msg);
            WriteDone(o, rpc ? DoneProc : Done, Error, 0);
        }
    }

    static void WriteError(MemoryStream o, string msg)
    {
        var b = new MemoryStream();
        // Every error carries number 50000, state 1 and class 16, whatever failed. SQL Server
        // sends the number, state and severity of the actual error.
        b.Write(BitConverter.GetBytes(50000));
        b.Write([1, 16]); // state, class
        b.Write(BitConverter.GetBytes((ushort)msg.Length));
        b.Write(Encoding.Unicode.GetBytes(msg));
        b.Write(BVar("FXC"));
        b.Write(BVar(""));
        b.Write(BitConverter.GetBytes(1));
        Token(o, 0xAA, b.ToArray());
    }

    static void WriteDone(MemoryStream o, byte token, ushort status, long rows, ushort curCmd = 0)
    {
        o.WriteByte(token);
        o.Write(BitConverter.GetBytes(status));
        o.Write(BitConverter.GetBytes(curCmd)); // 0xC1 = SELECT: its count is not "rows affected"
        o.Write(BitConverter.GetBytes(rows));
    }

    static void EnvChange(MemoryStream o, byte type, byte[] newValue, byte[] oldValue) =>
        Token(o, 0xE3, [type, .. newValue, .. oldValue]);

    static void Token(MemoryStream o, byte token, byte[] body, bool withLength = true)
    {
        o.WriteByte(token);
        if (withLength) o.Write(BitConverter.GetBytes((ushort)body.Length));
        o.Write(body);
    }

    static byte[] BVar(string s) => [(byte)s.Length, .. Encoding.Unicode.GetBytes(s)];
    static string Str(byte[] d, int offset, int chars) => Encoding.Unicode.GetString(d, offset, chars * 2);
    static ushort U16(byte[] d, ref int p) { p += 2; return BitConverter.ToUInt16(d, p - 2); }
}
