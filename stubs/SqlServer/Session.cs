// Stand-in for SQL Server: one client connection. Pre-login, login, SQL batches, RPC calls
// (stored procedures, sp_executesql, parameter derivation), transaction manager requests and
// attention, executed on one PostgreSQL connection (database = schema, see README/db).
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

sealed class SqlError : Exception
{
    public readonly int Number;
    public SqlError(int number, string message) : base(message) { Number = number; }
}

sealed class ResultSet
{
    public string[] Names;
    public TypeInfo[] Types;
    public List<object[]> Rows = new();
    // browse mode (SET NO_BROWSETABLE ON, SqlCommandBuilder): base tables and, per column,
    // its table (1-based, 0 = expression), base column name and whether it is a key column
    public List<string> BaseTables;
    public (int Table, string Column, bool Key)[] BaseColumns;
}

/// <summary>A parameter as the client sent it (RPC) or as a text command names it.</summary>
sealed class Param
{
    public string Name;          // with '@', as sent
    public bool Output, Default;
    public TypeInfo Type;
    public object Value;
    public string Key => (Name ?? "").TrimStart('@').ToLowerInvariant();
}

sealed partial class Session
{
    readonly TdsConnection tds;
    readonly string pgConnString;
    NpgsqlConnection pg;
    string database = "master", loginDatabase = "master";
    bool inTx, fmtOnly, browseMode;
    long txId;
    byte[] txDescriptor = new byte[8];
    uint tdsVersion = 0x74000004;

    public static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_TRACE") == "1";

    public Session(Stream s, string pgConn) { tds = new TdsConnection(s); pgConnString = pgConn; }

    public void Run()
    {
        try
        {
            while (true)
            {
                var msg = tds.Read();
                if (msg == null) break;
                var w = new TdsWriter();
                if (Trace) Console.Error.WriteLine($"[{database}] request 0x{msg.Type:X2} status 0x{msg.Status:X2} {msg.Data.Length} bytes");
                if ((msg.Status & 0x18) != 0 && pg != null) ResetConnection((msg.Status & 0x10) != 0);
                switch (msg.Type)
                {
                    case Tds.PktPreLogin: PreLogin(msg.Data); continue;
                    case Tds.PktLogin7: Login(msg.Data, w); break;
                    case Tds.PktSqlBatch: Guarded(w, () => SqlBatch(msg.Data, w)); break;
                    case Tds.PktRpc: Guarded(w, () => Rpc(msg.Data, w)); break;
                    case Tds.PktTransMgr: Guarded(w, () => TransMgr(msg.Data, w)); break;
                    // Nothing is cancelled: each request is run to its end before the next message
                    // is read, so an attention only gets the acknowledging DONE.
                    case Tds.PktAttention: w.Done(Tds.TokDone, Tds.DoneAttn, 0, 0); break;
                    default: w.Error(4002, 20, $"Unsupported TDS packet type {msg.Type}", ""); w.Done(Tds.TokDone, Tds.DoneError, 0, 0); break;
                }
                tds.Write(Tds.PktReply, w.ToArray());
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine("session ended: " + e); }
        finally
        {
            try { pg?.Dispose(); } catch { }
        }
    }

    /// <summary>Runs a request; an error becomes an ERROR token and a final DONE with the error bit.</summary>
    void Guarded(TdsWriter w, Action body)
    {
        var start = w.Length;
        // An error ends the whole request, so the rest of a batch and any later RPC in the same
        // message do not run, whereas SQL Server goes on after many statement-level errors such as
        // a constraint violation.
        try { body(); }
        catch (Exception e)
        {
            var (number, message) = MapError(e);
            if (e is not SqlError && e is not PostgresException) Console.Error.WriteLine(e);
            else Console.Error.WriteLine($"error {number}: {message}");
            w.Error(number, 16, message, "");
            w.Done(Tds.TokDone, Tds.DoneError, 0, 0);
        }
    }

    static (int, string) MapError(Exception e)
    {
        if (e is SqlError se) return (se.Number, se.Message);
        if (e is PostgresException pe)
        {
            int n = pe.SqlState switch
            {
                "P0001" => 50000, "23505" => 2627, "23503" => 547, "23502" => 515, "42P01" => 208,
                "42703" => 207, "22012" => 8134, "40P01" => 1205, "42601" => 102, "22P02" => 245,
                "42883" => 4121, _ => 8000
            };
            return (n, pe.MessageText);
        }
        return (8000, e.Message);
    }

    // ------------------------------------------------------------------ pre-login and login

    void PreLogin(byte[] data)
    {
        // Options: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS.
        var opts = new (byte token, byte[] data)[]
        {
            (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
            (1, new byte[] { 2 }),
            (2, new byte[] { 0 }),
            (3, Array.Empty<byte>()),
            (4, new byte[] { 0 }),
        };
        var w = new TdsWriter();
        int offset = opts.Length * 5 + 1;
        foreach (var (token, d) in opts)
        {
            w.Byte(token);
            w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
            w.Byte((byte)(d.Length >> 8)); w.Byte((byte)d.Length);
            offset += d.Length;
        }
        w.Byte(0xFF);
        foreach (var (_, d) in opts) w.Bytes(d);
        tds.Write(Tds.PktReply, w.ToArray());
    }

    void Login(byte[] data, TdsWriter w)
    {
        uint clientVersion = BitConverter.ToUInt32(data, 4);
        int packetSize = BitConverter.ToInt32(data, 8);
        string Str(int at)
        {
            int off = BitConverter.ToUInt16(data, at), len = BitConverter.ToUInt16(data, at + 2);
            return len == 0 ? "" : Encoding.Unicode.GetString(data, off, len * 2);
        }
        string db = Str(68);
        // TDS version: the client's (7.1 .. 7.4), sent back big-endian style in LOGINACK.
        tdsVersion = clientVersion switch { 0x74000004 => 0x74000004u, 0x730B0003 => 0x730B0003u, 0x730A0003 => 0x730A0003u, 0x72090002 => 0x72090002u, _ => 0x71000001u };
        // The login's user name and password are never read or checked; login fails only if the
        // PostgreSQL connection or the switch to the requested database fails.
        try
        {
            pg = new NpgsqlConnection(pgConnString);
            pg.Open();
            SetDatabase(string.IsNullOrEmpty(db) ? "master" : db);
            loginDatabase = database;
        }
        catch (Exception e)
        {
            w.Error(18456, 14, "Login failed: " + e.Message, "");
            w.Done(Tds.TokDone, Tds.DoneError, 0, 0);
            return;
        }
        if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
        w.EnvChange(1, database, "master");
        w.EnvChangeBytes(7, Tds.Collation, Array.Empty<byte>());
        w.EnvChange(2, "us_english", "");
        w.EnvChange(4, packetSize.ToString(), "4096");
        var ack = new TdsWriter();
        ack.Byte(1);
        ack.Byte((byte)(tdsVersion >> 24)); ack.Byte((byte)(tdsVersion >> 16)); ack.Byte((byte)(tdsVersion >> 8)); ack.Byte((byte)tdsVersion);
        ack.BVarChar("Microsoft SQL Server");
        ack.Byte(15); ack.Byte(0); ack.Byte(0x07); ack.Byte(0xD0);
        w.Byte(Tds.TokLoginAck); w.UShort(ack.Length); w.Bytes(ack.ToArray());
        w.Done(Tds.TokDone, Tds.DoneFinal, 0, 0);
        tds.PacketSize = packetSize;
    }

    /// <summary>A pooled connection is reused: back to the login database; the open transaction is
    /// rolled back unless the client asks to keep it (RESETCONNECTIONSKIPTRAN).</summary>
    void ResetConnection(bool keepTransaction)
    {
        // Only the transaction and the current database are reset, so the FMTONLY and
        // NO_BROWSETABLE settings carry over, whereas SQL Server's reset also restores SET options
        // and drops temporary objects.
        if (inTx && !keepTransaction) { Exec("ROLLBACK"); inTx = false; }
        if (database != loginDatabase) SetDatabase(loginDatabase);
    }

    void SetDatabase(string db)
    {
        Exec($"SET search_path TO {Quote(db.ToLowerInvariant())}, public");
        database = db;
    }

    public static string Quote(string ident) => "\"" + ident.Replace("\"", "\"\"") + "\"";

    int Exec(string sql)
    {
        using var cmd = new NpgsqlCommand(sql, pg);
        return cmd.ExecuteNonQuery();
    }

    // ------------------------------------------------------------------ transactions

    /// <summary>Runs a unit of work atomically: inside the client's transaction under a savepoint
    /// (so an error leaves the transaction usable, as in SQL Server), else in its own transaction.</summary>
    T Atomic<T>(Func<T> body, bool undo = false)
    {
        if (inTx)
        {
            Exec("SAVEPOINT tds_stmt");
            try { var r = body(); Exec(undo ? "ROLLBACK TO SAVEPOINT tds_stmt" : "RELEASE SAVEPOINT tds_stmt"); return r; }
            catch { if (pg.State == System.Data.ConnectionState.Open) Exec("ROLLBACK TO SAVEPOINT tds_stmt"); throw; }
        }
        Exec("BEGIN");
        try { var r = body(); Exec(undo ? "ROLLBACK" : "COMMIT"); return r; }
        catch { if (pg.State == System.Data.ConnectionState.Open) Exec("ROLLBACK"); throw; }
    }

    void BeginTx(TdsWriter w)
    {
        // Transactions do not nest: a second BEGIN is ignored and the first COMMIT ends
        // everything, whereas SQL Server counts nested BEGINs in @@TRANCOUNT and commits only at
        // the outermost COMMIT.
        if (inTx) return;
        Exec("BEGIN");
        inTx = true;
        txDescriptor = BitConverter.GetBytes(++txId);
        w.EnvChangeBytes(8, txDescriptor, Array.Empty<byte>());
    }

    void EndTx(TdsWriter w, bool commit)
    {
        // A ROLLBACK outside a transaction gets this same error 3902, whereas SQL Server reports
        // 3903.
        if (!inTx) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        inTx = false;
        Exec(commit ? "COMMIT" : "ROLLBACK");
        w.EnvChangeBytes((byte)(commit ? 9 : 10), Array.Empty<byte>(), txDescriptor);
    }

    void TransMgr(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        int request = r.UShort();
        string Name() { int bytes = r.Eof ? 0 : r.Byte(); return r.UcsChars(bytes / 2); }  // length in bytes here
        if (Trace) Console.Error.WriteLine($"  transaction request {request}, in transaction: {inTx}: {BitConverter.ToString(data, r.Pos)}");
        switch (request)
        {
            case 5: // TM_BEGIN_XACT: isolation level, name
                BeginTx(w);
                break;
            case 7: case 8: // TM_COMMIT_XACT / TM_ROLLBACK_XACT: name, fBeginXact
            {
                string name = Name();
                bool begin = !r.Eof && (r.Byte() & 1) != 0;
                if (request == 8 && name.Length > 0 && inTx) { Exec($"ROLLBACK TO SAVEPOINT {Quote(name)}"); break; }
                EndTx(w, request == 7);
                if (begin) BeginTx(w);
                break;
            }
            case 9: // TM_SAVE_XACT
                // A save request outside a transaction is skipped without an error.
                if (inTx) Exec($"SAVEPOINT {Quote(Name())}");
                break;
            default:
                throw new SqlError(8000, $"Transaction manager request {request} is not supported by the stand-in");
        }
        w.Done(Tds.TokDone, Tds.DoneFinal, 0, 0);
    }

    // ------------------------------------------------------------------ result sets

    // SQL Server names a table's columns as its definition declares them; PostgreSQL folds unquoted names to
    // lower case. A db file gives the declared name as the column's comment (db/BpRepository/154_soapport.sql).
    static readonly System.Collections.Concurrent.ConcurrentDictionary<uint, Dictionary<short, string>> declared = new();

    string Declared(Npgsql.Schema.NpgsqlDbColumn c, string name)
    {
        uint oid = c.TableOID;
        if (oid == 0 || c.ColumnAttributeNumber is not short num) return name;
        var names = declared.GetOrAdd(oid, _ =>
        {
            using var cn = new NpgsqlConnection(pgConnString);
            cn.Open();
            using var cmd = new NpgsqlCommand("SELECT attnum, col_description(attrelid, attnum) FROM pg_attribute WHERE attrelid = $1::oid AND attnum > 0", cn);
            cmd.Parameters.AddWithValue((long)oid);
            using var rd = cmd.ExecuteReader();
            var d = new Dictionary<short, string>();
            while (rd.Read()) if (!rd.IsDBNull(1)) d[rd.GetInt16(0)] = rd.GetString(1);
            return d;
        });
        return names.TryGetValue(num, out var n) && string.Equals(n, name, StringComparison.OrdinalIgnoreCase) ? n : name;
    }

    ResultSet ReadResult(NpgsqlDataReader rd, bool keyInfo = false)
    {
        int n = rd.FieldCount;
        var rs = new ResultSet { Names = new string[n], Types = new TypeInfo[n] };
        var clr = new Type[n];
        var scales = new int[n];
        var schema = rd.GetColumnSchema();
        if (keyInfo) { rs.BaseTables = new(); rs.BaseColumns = new (int, string, bool)[n]; }
        for (int i = 0; i < n; i++)
        {
            rs.Names[i] = rd.GetName(i) == "?column?" ? "" : Declared(schema[i], rd.GetName(i));
            clr[i] = rd.GetFieldType(i);
            scales[i] = schema[i].NumericScale ?? -1;
            if (keyInfo && !string.IsNullOrEmpty(schema[i].BaseTableName))
            {
                int t = rs.BaseTables.IndexOf(schema[i].BaseTableName);
                if (t < 0) { rs.BaseTables.Add(schema[i].BaseTableName); t = rs.BaseTables.Count - 1; }
                rs.BaseColumns[i] = (t + 1, schema[i].BaseColumnName, schema[i].IsKey == true);
            }
        }
        while (rd.Read())
        {
            var row = new object[n];
            for (int i = 0; i < n; i++)
            {
                if (rd.IsDBNull(i)) { row[i] = DBNull.Value; continue; }
                try { row[i] = rd.GetValue(i); }
                catch (Exception) { row[i] = rd.GetFieldValue<string>(i); clr[i] = typeof(string); }
            }
            rs.Rows.Add(row);
        }
        for (int i = 0; i < n; i++)
        {
            int col = i;
            rs.Types[i] = T.ForClrType(clr[i], rs.Rows.Select(r => r[col]), scales[i]);
        }
        return rs;
    }

    static void WriteResult(TdsWriter w, ResultSet rs)
    {
        w.Byte(Tds.TokColMetadata);
        w.UShort(rs.Names.Length);
        for (int i = 0; i < rs.Names.Length; i++)
        {
            w.UInt(0);
            w.UShort(0x0009); // nullable, updatability unknown (SqlClient reads read-only as 0)
            T.WriteTypeInfo(w, rs.Types[i]);
            w.BVarChar(rs.Names[i]);
        }
        if (rs.BaseTables != null)
        {
            var tab = new TdsWriter();
            foreach (var t in rs.BaseTables) { tab.Byte(1); tab.USVarChar(t); }
            w.Byte(0xA4); w.UShort(tab.Length); w.Bytes(tab.ToArray());
            var col = new TdsWriter();
            for (int i = 0; i < rs.Names.Length; i++)
            {
                var (table, column, key) = rs.BaseColumns[i];
                bool renamed = table > 0 && !string.Equals(column, rs.Names[i], StringComparison.Ordinal);
                col.Byte((byte)(i + 1)); col.Byte((byte)table);
                col.Byte((byte)((table == 0 ? 0x04 : 0) | (key ? 0x08 : 0) | (renamed ? 0x20 : 0)));
                if (renamed) col.BVarChar(column);
            }
            w.Byte(0xA5); w.UShort(col.Length); w.Bytes(col.ToArray());
        }
        foreach (var row in rs.Rows)
        {
            w.Byte(Tds.TokRow);
            for (int i = 0; i < row.Length; i++) T.WriteValue(w, rs.Types[i], row[i]);
        }
    }

    static NpgsqlParameter PgParam(object value)
    {
        if (value == null || value is DBNull) return new NpgsqlParameter { Value = DBNull.Value, NpgsqlDbType = NpgsqlDbType.Unknown };
        if (value is byte[] b) return new NpgsqlParameter { Value = b, NpgsqlDbType = NpgsqlDbType.Bytea };
        string text = value switch
        {
            bool v => v ? "1" : "0",
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fffffff", System.Globalization.CultureInfo.InvariantCulture),
            DateTimeOffset o => o.ToString("yyyy-MM-dd HH:mm:ss.fffffffzzz", System.Globalization.CultureInfo.InvariantCulture),
            double d => d.ToString("R", System.Globalization.CultureInfo.InvariantCulture),
            float f => f.ToString("R", System.Globalization.CultureInfo.InvariantCulture),
            _ => T.ToText(value)
        };
        return new NpgsqlParameter { Value = text, NpgsqlDbType = NpgsqlDbType.Unknown };
    }
}
