// Stand-in for SQL Server: RPC requests and SQL batches. A stored procedure [dbo].[Proc_Name] is the
// PostgreSQL function proc_name in the schema of the database (lower-cased), called with named
// arguments; SETOF refcursor / refcursor OUT parameters are result sets, OUT/INOUT parameters are
// output parameters, an OUT parameter return_value is the return value, an OUT parameter rows_affected
// the count ExecuteNonQuery returns, RAISE EXCEPTION is error 50000.
using Npgsql;

namespace SqlServerStandIn;

sealed class PgFunction
{
    public string Schema, Name, RetType;
    public bool RetSet;
    public string[] ArgNames, ArgTypes;
    public char[] Modes;
    public int Defaults;   // trailing input arguments that have a DEFAULT
}

sealed partial class Session
{
    void Rpc(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        while (!r.Eof)
        {
            string name;
            int nameLen = r.UShort();
            if (nameLen == 0xFFFF)
            {
                int id = r.UShort();
                // Only sp_executesql among these RPC ids gets its own handling; sp_prepare,
                // sp_execute, sp_prepexec and sp_unprepare, which SQL Server runs, are looked up
                // as functions of those names like any other procedure.
                name = id switch { 10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 15 => "sp_unprepare", _ => "sp_procid_" + id };
            }
            else name = r.UcsChars(nameLen);
            // The option flags, such as WITH RECOMPILE and no-metadata, are skipped and have no
            // effect here.
            r.UShort(); // option flags
            var ps = new List<Param>();
            while (!r.Eof)
            {
                byte b = r.Buf[r.Pos];
                if (b == 0x80 || b == 0xFF || b == 0xFE) { r.Pos++; break; }
                var p = new Param { Name = r.BVarChar() };
                byte status = r.Byte();
                p.Output = (status & 1) != 0;
                p.Default = (status & 2) != 0;
                p.Type = T.ReadTypeInfo(r);
                p.Value = T.ReadValue(r, p.Type);
                ps.Add(p);
            }
            ushort final = r.Eof ? Tds.DoneFinal : Tds.DoneMore;
            RunRpc(name, ps, w, final);
        }
    }

    static List<string> NameParts(string name)
    {
        var parts = new List<string>();
        var cur = new System.Text.StringBuilder();
        bool br = false;
        foreach (var c in name)
        {
            if (c == '[' && !br) { br = true; continue; }
            if (c == ']' && br) { br = false; continue; }
            if (c == '"') continue;
            if (c == '.' && !br) { parts.Add(cur.ToString()); cur.Clear(); continue; }
            cur.Append(c);
        }
        parts.Add(cur.ToString());
        return parts;
    }

    void RunRpc(string name, List<Param> ps, TdsWriter w, ushort final)
    {
        var parts = NameParts(name);
        string proc = parts[^1];
        if (Trace) Console.Error.WriteLine($"  rpc {name}({string.Join(", ", ps.Select(p => p.Name + (p.Output ? " out" : "") + "=" + T.ToText(p.Value)))})");
        string db = parts.Count >= 3 && parts[^3].Length > 0 ? parts[^3] : database;
        switch (proc.ToLowerInvariant())
        {
            case "sp_executesql":
            {
                string text = ps.Count > 0 ? ps[0].Value as string : null;
                var values = ps.Skip(2).ToList();
                // SET options inside sp_executesql last for that call only
                var (fmt, browse) = (fmtOnly, browseMode);
                try { RunText(text ?? "", values, w, true); }
                finally { (fmtOnly, browseMode) = (fmt, browse); }
                w.Byte(Tds.TokReturnStatus); w.Int(0);
                WriteOutputs(w, values, new Dictionary<string, object>());
                w.Done(Tds.TokDoneProc, final, Tds.CmdExec, 0);
                return;
            }
            case "sp_procedure_params_100_managed":
            case "sp_procedure_params_managed":
            case "sp_procedure_params_rowset":
                DeriveParameters(db, ps, w, final);
                return;
        }
        var f = FindFunction(db, proc) ?? throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
        var args = new List<string>();
        var pgParams = new List<NpgsqlParameter>();
        foreach (var p in ps)
        {
            int i = Array.FindIndex(f.ArgNames, a => string.Equals(a, p.Key, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new SqlError(8145, $"{p.Name} is not a parameter for procedure {proc}.");
            // An OUT parameter takes no input value, so whatever the client sends for it is
            // dropped, whereas a SQL Server procedure sees the value passed to its OUTPUT
            // parameter.
            if (f.Modes[i] is 'o' or 't' || p.Default) continue;
            pgParams.Add(PgParam(p.Value));
            args.Add($"{Quote(f.ArgNames[i])} => ${pgParams.Count}::{f.ArgTypes[i]}");
        }
        // an input parameter without a default that the client did not send
        var inputs = Enumerable.Range(0, f.ArgNames.Length).Where(i => f.Modes[i] is 'i' or 'b' or 'v').ToList();
        foreach (var i in inputs.Take(inputs.Count - f.Defaults))
            if (!ps.Any(p => !p.Default && string.Equals(p.Key, f.ArgNames[i], StringComparison.OrdinalIgnoreCase)))
                throw new SqlError(201, $"Procedure or function '{proc}' expects parameter '@{f.ArgNames[i]}', which was not supplied.");
        var res = Call(f, args, pgParams, w);
        WriteOutputs(w, ps, res.Outputs);
        w.Done(Tds.TokDoneProc, final, Tds.CmdExec, 0);
    }

    /// <summary>Runs the procedure's function atomically and writes its result sets, its row count and
    /// its return status.</summary>
    FunctionResult Call(PgFunction f, List<string> args, List<NpgsqlParameter> pgParams, TdsWriter w)
    {
        var res = Atomic(() => RunFunction(f, args, pgParams));
        foreach (var rs in res.Sets)
        {
            WriteResult(w, rs);
            w.Done(Tds.TokDoneInProc, (ushort)(Tds.DoneMore | Tds.DoneCount), Tds.CmdSelect, rs.Rows.Count);
        }
        // The procedure reports at most one row count, and only when its function has a
        // rows_affected output, whereas SQL Server sends a count for each statement it runs unless
        // SET NOCOUNT is on.
        if (res.RowsAffected >= 0) w.Done(Tds.TokDoneInProc, (ushort)(Tds.DoneMore | Tds.DoneCount), Tds.CmdUpdate, res.RowsAffected);
        w.Byte(Tds.TokReturnStatus); w.Int(res.ReturnValue);
        return res;
    }

    static void WriteOutputs(TdsWriter w, List<Param> ps, Dictionary<string, object> outs)
    {
        for (int k = 0; k < ps.Count; k++)
        {
            var p = ps[k];
            if (!p.Output) continue;
            var value = outs.TryGetValue(p.Key, out var v) ? v : p.Value;
            var ti = T.ForOutput(p.Type);
            w.Byte(Tds.TokReturnValue);
            w.UShort(k);
            w.BVarChar(p.Name);
            w.Byte(1);
            w.UInt(0);
            w.UShort(0x0001);
            T.WriteTypeInfo(w, ti);
            T.WriteValue(w, ti, value);
        }
    }

    sealed class FunctionResult
    {
        public List<ResultSet> Sets = new();
        public Dictionary<string, object> Outputs = new(StringComparer.OrdinalIgnoreCase);
        public int ReturnValue;
        public int RowsAffected = -1;
    }

    PgFunction FindFunction(string db, string proc)
    {
        const string sql = @"SELECT n.nspname, p.proname, p.proretset, format_type(p.prorettype, NULL),
  coalesce(p.proargnames, '{}'::text[]), coalesce(p.proargmodes::text[], '{}'::text[]),
  ARRAY(SELECT format_type(u.t, NULL) FROM unnest(coalesce(p.proallargtypes, p.proargtypes::oid[])) WITH ORDINALITY AS u(t, o) ORDER BY u.o),
  p.pronargdefaults
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
WHERE p.proname = $1 AND n.nspname IN ($2, 'public') AND p.prokind = 'f'
ORDER BY (n.nspname = $2) DESC, p.pronargs DESC LIMIT 1";
        using var cmd = new NpgsqlCommand(sql, pg);
        // PostgreSQL keeps the first 63 bytes of a longer name (NAMEDATALEN), as it made the function
        var name = proc.ToLowerInvariant();
        cmd.Parameters.Add(new NpgsqlParameter { Value = name.Length > 63 ? name[..63] : name });
        cmd.Parameters.Add(new NpgsqlParameter { Value = db.ToLowerInvariant() });
        using var rd = cmd.ExecuteReader();
        if (!rd.Read()) return null;
        var types = (string[])rd.GetValue(6);
        var names = (string[])rd.GetValue(4);
        var modes = ((string[])rd.GetValue(5)).Select(m => m[0]).ToArray();
        if (modes.Length == 0) modes = Enumerable.Repeat('i', types.Length).ToArray();
        if (names.Length < types.Length) names = names.Concat(Enumerable.Repeat("", types.Length - names.Length)).ToArray();
        return new PgFunction
        {
            Schema = rd.GetString(0), Name = rd.GetString(1), RetSet = rd.GetBoolean(2), RetType = rd.GetString(3),
            ArgNames = names, Modes = modes, ArgTypes = types, Defaults = rd.GetInt16(7)
        };
    }

    FunctionResult RunFunction(PgFunction f, List<string> args, List<NpgsqlParameter> pgParams)
    {
        string sql = $"SELECT * FROM {Quote(f.Schema)}.{Quote(f.Name)}({string.Join(", ", args)})";
        ResultSet main;
        using (var cmd = new NpgsqlCommand(sql, pg))
        {
            cmd.Parameters.AddRange(pgParams.ToArray());
            using var rd = cmd.ExecuteReader();
            main = ReadResult(rd);
        }
        var res = new FunctionResult();
        bool hasOut = f.Modes.Any(m => m is 'o' or 'b');
        // a column the function declares tinyint (tsql.sql's domain) is a tinyint, read with GetByte
        for (int i = 0; i < main.Names.Length; i++)
        {
            int a = Array.FindIndex(f.ArgNames, n => string.Equals(n, main.Names[i], StringComparison.OrdinalIgnoreCase));
            if (a >= 0 && f.Modes[a] == 't' && f.ArgTypes[a] is "tinyint" or "public.tinyint") main.Types[i] = TypeInfo.Of(T.IntN, 1);
        }
        if (f.RetSet)
        {
            if (f.RetType == "refcursor") foreach (var row in main.Rows) { if (row[0] is string c) res.Sets.Add(Fetch(c)); }
            else res.Sets.Add(main);
        }
        else if (hasOut)
        {
            var row = main.Rows.FirstOrDefault();
            for (int i = 0; i < main.Names.Length; i++)
            {
                var name = main.Names[i];
                var value = row?[i] ?? DBNull.Value;
                int a = Array.FindIndex(f.ArgNames, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
                bool cursor = a >= 0 ? f.ArgTypes[a] == "refcursor" : f.RetType == "refcursor";
                if (cursor) { if (value is string c) res.Sets.Add(Fetch(c)); }
                else if (string.Equals(name, "return_value", StringComparison.OrdinalIgnoreCase))
                { if (value is not DBNull) res.ReturnValue = Convert.ToInt32(value); }
                else if (string.Equals(name, "rows_affected", StringComparison.OrdinalIgnoreCase))
                { if (value is not DBNull) res.RowsAffected = Convert.ToInt32(value); }
                else res.Outputs[name] = value;
            }
        }
        else if (f.RetType == "void") { }
        else if (f.RetType == "refcursor") { if (main.Rows.Count > 0 && main.Rows[0][0] is string c) res.Sets.Add(Fetch(c)); }
        else res.Sets.Add(main);
        return res;
    }

    ResultSet Fetch(string cursor)
    {
        ResultSet rs;
        using (var cmd = new NpgsqlCommand($"FETCH ALL FROM {Quote(cursor)}", pg))
        using (var rd = cmd.ExecuteReader())
            rs = ReadResult(rd);
        Exec($"CLOSE {Quote(cursor)}");
        return rs;
    }

    /// <summary>SqlCommandBuilder.DeriveParameters: sys.sp_procedure_params_100_managed @procedure_name,
    /// answered from the function's signature (return value first, then the parameters in order).</summary>
    void DeriveParameters(string db, List<Param> ps, TdsWriter w, ushort final)
    {
        string proc = ps.FirstOrDefault(p => p.Key == "procedure_name")?.Value as string ?? "";
        var f = FindFunction(db, NameParts(proc)[^1]);
        TypeInfo nv = TypeInfo.Of(T.NVarChar, 256), i2 = TypeInfo.Of(T.IntN, 2), i4 = TypeInfo.Of(T.IntN, 4);
        var rs = new ResultSet
        {
            Names = new[] { "PARAMETER_NAME", "PARAMETER_TYPE", "MANAGED_DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "NUMERIC_PRECISION", "NUMERIC_SCALE",
                "TYPE_CATALOG_NAME", "TYPE_SCHEMA_NAME", "TYPE_NAME", "XML_CATALOGNAME", "XML_SCHEMANAME", "XML_SCHEMACOLLECTIONNAME", "ORDINAL_POSITION" },
            Types = new[] { nv, i2, i2, i4, i2, i2, nv, nv, nv, nv, nv, nv, i4 }
        };
        if (f != null)
        {
            object N = DBNull.Value;
            rs.Rows.Add(new object[] { "@RETURN_VALUE", (short)4, (short)8, N, (short)10, (short)0, N, N, "int", N, N, N, 0 });
            int ord = 0;
            for (int i = 0; i < f.ArgNames.Length; i++)
            {
                if (f.Modes[i] == 't' || f.ArgNames[i].ToLowerInvariant() is "return_value" or "rows_affected") continue;
                var (sqlDbType, size, prec, scale, typeName) = SqlTypeOf(f.ArgTypes[i]);
                short dir = f.Modes[i] is 'o' or 'b' ? (short)2 : (short)1;
                rs.Rows.Add(new object[] { "@" + f.ArgNames[i], dir, sqlDbType, size, prec, scale, N, N, typeName, N, N, N, ++ord });
            }
        }
        WriteResult(w, rs);
        w.Done(Tds.TokDoneInProc, (ushort)(Tds.DoneMore | Tds.DoneCount), Tds.CmdSelect, rs.Rows.Count);
        w.Byte(Tds.TokReturnStatus); w.Int(0);
        w.Done(Tds.TokDoneProc, final, Tds.CmdExec, 0);
    }

    /// <summary>PostgreSQL type -> (SqlDbType, CHARACTER_MAXIMUM_LENGTH, precision, scale, type name).</summary>
    static (short, object, object, object, string) SqlTypeOf(string pgType)
    {
        object N = DBNull.Value;
        string t = pgType.Split('(')[0].Trim();
        // Declared length, precision and scale are not reported: numeric always gives 38 and 10,
        // date and timestamps give datetime, and every other unlisted type gives nvarchar with
        // length 0, whereas SQL Server reports each parameter's declared type.
        return t switch
        {
            "integer" => (8, N, (short)10, (short)0, "int"),
            "bigint" => (0, N, (short)19, (short)0, "bigint"),
            "smallint" => (16, N, (short)5, (short)0, "smallint"),
            "boolean" => (2, N, N, N, "bit"),
            "numeric" => (5, N, (short)38, (short)10, "decimal"),
            "money" => (9, N, (short)19, (short)4, "money"),
            "double precision" => (6, N, (short)53, N, "float"),
            "real" => (13, N, (short)24, N, "real"),
            "timestamp without time zone" or "timestamp with time zone" or "date" => (4, N, (short)23, (short)3, "datetime"),
            "time without time zone" => (32, N, N, N, "time"),
            "uuid" => (14, N, N, N, "uniqueidentifier"),
            "bytea" => (21, 0, N, N, "varbinary"),
            "xml" => (12, 0, N, N, "nvarchar"),
            _ => (12, 0, N, N, "nvarchar"),
        };
    }

    // ------------------------------------------------------------------ SQL text

    void SqlBatch(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        string text = r.UcsChars((data.Length - r.Pos) / 2);
        RunText(text, new List<Param>(), w, false);
        w.Done(Tds.TokDone, Tds.DoneFinal, 0, 0);
    }

    /// <summary>Runs T-SQL text statement by statement; tokens use DONEINPROC inside an RPC.</summary>
    void RunText(string text, List<Param> ps, TdsWriter w, bool inRpc)
    {
        byte done = inRpc ? Tds.TokDoneInProc : Tds.TokDone;
        const ushort more = Tds.DoneMore;
        if (Trace) Console.Error.WriteLine("  sql " + text);
        foreach (var st in TSql.Translate(text))
        {
            if (Trace) Console.Error.WriteLine($"  -> {st.Kind} {st.Sql ?? st.Target}");
            List<NpgsqlParameter> Values() => st.ParamNames.Select(n =>
                PgParam((ps.FirstOrDefault(p => string.Equals(p.Name, n, StringComparison.OrdinalIgnoreCase))
                    ?? throw new SqlError(137, $"Must declare the scalar variable \"{n}\".")).Value)).ToList();
            switch (st.Kind)
            {
                case StmtKind.Ignore:
                    // SET FMTONLY / NO_BROWSETABLE: SqlClient's schema-only and key-info reads
                    if (st.Target == "FMTONLY ON") fmtOnly = true;
                    else if (st.Target == "FMTONLY OFF") fmtOnly = false;
                    else if (st.Target == "NO_BROWSETABLE ON") browseMode = true;
                    else if (st.Target == "NO_BROWSETABLE OFF") browseMode = false;
                    break;
                case StmtKind.Use:
                {
                    var old = database;
                    SetDatabase(st.Target);
                    w.EnvChange(1, database, old);
                    w.Done(done, more, 0, 0);
                    break;
                }
                case StmtKind.Begin: BeginTx(w); w.Done(done, more, 0, 0); break;
                case StmtKind.Commit: EndTx(w, true); w.Done(done, more, 0, 0); break;
                case StmtKind.Rollback: EndTx(w, false); w.Done(done, more, 0, 0); break;
                // SAVE TRANSACTION outside a transaction does nothing here, whereas SQL Server
                // raises an error.
                case StmtKind.Save: if (inTx) Exec($"SAVEPOINT {Quote(st.Target)}"); w.Done(done, more, 0, 0); break;
                case StmtKind.RollbackTo:
                    // Likewise a rollback to a savepoint outside a transaction is skipped here,
                    // whereas SQL Server raises an error.
                    if (inTx) Exec($"ROLLBACK TO SAVEPOINT {Quote(st.Target)}");
                    w.Done(done, more, 0, 0);
                    break;
                case StmtKind.Exec:
                {
                    var parts = NameParts(st.Target);   // Db.Proc: "dbo." was dropped by the translation
                    string db = parts.Count >= 2 && parts[^2].Length > 0 ? parts[^2] : database;
                    var f = FindFunction(db, parts[^1]) ?? throw new SqlError(2812, $"Could not find stored procedure '{parts[^1]}'.");
                    var inArgs = Enumerable.Range(0, f.ArgNames.Length).Where(i => f.Modes[i] is 'i' or 'b' or 'v').ToList();
                    var args = new List<string>();
                    for (int k = 0; k < st.Args.Count; k++)
                    {
                        var (name, expr) = st.Args[k];
                        int i = name == null ? (k < inArgs.Count ? inArgs[k] : -1)
                            : Array.FindIndex(f.ArgNames, a => string.Equals(a, name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                        // An unknown parameter name also gets error 8144 here, whereas SQL
                        // Server's EXEC reports 8145, as the RPC path does.
                        if (i < 0) throw new SqlError(8144, $"Procedure or function {parts[^1]} has too many arguments specified.");
                        if (f.Modes[i] is 'o' or 't' || expr.Equals("DEFAULT", StringComparison.OrdinalIgnoreCase)) continue;
                        args.Add($"{Quote(f.ArgNames[i])} => ({expr})::{f.ArgTypes[i]}");
                    }
                    Call(f, args, Values(), w);
                    w.Done(Tds.TokDoneProc, more, Tds.CmdExec, 0);
                    break;
                }
                default:
                {
                    var values = Values();
                    // FMTONLY: column information only, the statement's changes are undone
                    var (rs, count) = Atomic(() =>
                    {
                        using var cmd = new NpgsqlCommand(st.Sql, pg);
                        cmd.Parameters.AddRange(values.ToArray());
                        using var rd = cmd.ExecuteReader(browseMode ? System.Data.CommandBehavior.KeyInfo : System.Data.CommandBehavior.Default);
                        if (rd.FieldCount > 0) { var r = ReadResult(rd, browseMode); if (fmtOnly) r.Rows.Clear(); return (r, 0); }
                        rd.Close();
                        return ((ResultSet)null, rd.RecordsAffected);
                    }, fmtOnly);
                    if (rs != null)
                    {
                        WriteResult(w, rs);
                        w.Done(done, (ushort)(more | Tds.DoneCount), Tds.CmdSelect, rs.Rows.Count);
                    }
                    else w.Done(done, (ushort)(more | Tds.DoneCount), st.CurCmd, Math.Max(count, 0));
                    break;
                }
            }
        }
    }
}
