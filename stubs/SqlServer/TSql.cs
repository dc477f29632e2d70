// Stand-in for SQL Server: turns the T-SQL text the suite sends into PostgreSQL statements.
// Only what the suite's SQL uses: [brackets], Db..Table / Db.dbo.Table names, TOP n, table hints
// (NOLOCK), N'..' strings, ISNULL, COUNT (int), CONVERT(type, x[, 126]), CAST types, SELECT alias = expr,
// @name parameters, INFORMATION_SCHEMA.TABLES/COLUMNS/TABLE_CONSTRAINTS/KEY_COLUMN_USAGE, USE, EXEC, SET options and transaction statements.
// T-SQL functions with a PostgreSQL twin of the same name (GETDATE, SCOPE_IDENTITY, string +,
// sysdatabases, ...) are defined in PostgreSQL by stubs/SqlServer/tsql.sql.
using System.Text;

namespace SqlServerStandIn;

enum StmtKind { Sql, Ignore, Use, Begin, Commit, Rollback, Save, RollbackTo, Exec }

sealed class Statement
{
    public StmtKind Kind;
    public string Sql, Target;
    public ushort CurCmd;
    public List<string> ParamNames = new();
    public List<(string Name, string Expr)> Args = new();
}

static class TSql
{
    enum K { Ws, Word, QIdent, Str, Num, Param, SysVar, Op }
    sealed record Tok(K Kind, string Text)
    {
        public string Up => Text.ToUpperInvariant();
        public bool Is(string word) => Kind == K.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsOp(string op) => Kind == K.Op && Text == op;
    }

    static List<Tok> Tokenize(string s)
    {
        var ts = new List<Tok>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            int st = i;
            if (char.IsWhiteSpace(c)) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; ts.Add(new(K.Ws, " ")); continue; }
            if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; ts.Add(new(K.Ws, " ")); continue; }
            if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
            {
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = e < 0 ? s.Length : e + 2; ts.Add(new(K.Ws, " ")); continue;
            }
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var sb = new StringBuilder("'");
                i++;
                while (i < s.Length)
                {
                    if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append("''"); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                sb.Append('\'');
                ts.Add(new(K.Str, sb.ToString()));
                continue;
            }
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var sb = new StringBuilder();
                i++;
                while (i < s.Length)
                {
                    if (s[i] == close) { if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                var id = sb.ToString();
                bool simple = id.Length > 0 && (char.IsLetter(id[0]) || id[0] == '_') && id.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
                ts.Add(new(simple ? K.Word : K.QIdent, id));
                continue;
            }
            if (c == '@')
            {
                bool sys = i + 1 < s.Length && s[i + 1] == '@';
                i += sys ? 2 : 1;
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                ts.Add(new(sys ? K.SysVar : K.Param, s[st..i]));
                continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1]) && (ts.Count == 0 || ts[^1].Kind != K.Word)))
            {
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                { i += 2; while (i < s.Length && char.IsDigit(s[i])) i++; }
                ts.Add(new(K.Num, s[st..i]));
                continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                ts.Add(new(K.Word, s[st..i]));
                continue;
            }
            if (i + 1 < s.Length && (s.Substring(i, 2) is "<>" or "!=" or ">=" or "<=" or "!<" or "!>" or "::" or "||"))
            { ts.Add(new(K.Op, s.Substring(i, 2))); i += 2; continue; }
            ts.Add(new(K.Op, c.ToString()));
            i++;
        }
        return ts;
    }

    static readonly HashSet<string> StmtStarts = new(StringComparer.OrdinalIgnoreCase)
    { "SELECT", "INSERT", "UPDATE", "DELETE", "EXEC", "EXECUTE", "SET", "DECLARE", "USE", "BEGIN", "COMMIT", "ROLLBACK", "SAVE", "IF", "PRINT", "TRUNCATE", "WHILE", "RETURN" };

    /// <summary>Splits a T-SQL batch into statements and translates each.</summary>
    public static List<Statement> Translate(string text)
    {
        var all = Clean(Tokenize(text));
        var result = new List<Statement>();
        foreach (var part in Split(all))
        {
            var st = TranslateStatement(part);
            if (st != null) result.Add(st);
        }
        return result;
    }

    /// <summary>Removes table hints, joins [Db]..[T] / Db.dbo.T / dbo.T names.</summary>
    static List<Tok> Clean(List<Tok> ts)
    {
        var o = new List<Tok>();
        for (int i = 0; i < ts.Count; i++)
        {
            var t = ts[i];
            // WITH (NOLOCK) and bare (NOLOCK)
            if (t.IsOp("(") || t.Is("WITH"))
            {
                int j = i;
                if (t.Is("WITH")) { j = NextSig(ts, i + 1); if (j >= ts.Count || !ts[j].IsOp("(")) { o.Add(t); continue; } }
                int k = NextSig(ts, j + 1);
                // Dropping NOLOCK means reads never see uncommitted rows, whereas SQL Server under
                // NOLOCK can return rows that other transactions have not yet committed.
                bool hint = k < ts.Count && ts[k].Is("NOLOCK");
                if (hint)
                {
                    int e = k;
                    while (e < ts.Count && !ts[e].IsOp(")")) e++;
                    i = e;
                    continue;
                }
            }
            if (t.IsOp("."))
            {
                // Db..T -> Db.T ; Db.dbo.T -> Db.T
                int n = NextSig(ts, i + 1);
                if (n < ts.Count && ts[n].IsOp(".")) { o.Add(t); i = n; continue; }
                if (n < ts.Count && ts[n].Is("dbo"))
                {
                    int n2 = NextSig(ts, n + 1);
                    if (n2 < ts.Count && ts[n2].IsOp(".")) { o.Add(t); i = n2; continue; }
                }
            }
            // INFORMATION_SCHEMA.TABLES / COLUMNS / TABLE_CONSTRAINTS / KEY_COLUMN_USAGE: the current database's, see tsql.sql
            if (t.Is("INFORMATION_SCHEMA"))
            {
                int d = NextSig(ts, i + 1), v = NextSig(ts, d + 1);
                if (v < ts.Count && ts[d].IsOp(".") && (ts[v].Is("TABLES") || ts[v].Is("COLUMNS") || ts[v].Is("TABLE_CONSTRAINTS") || ts[v].Is("KEY_COLUMN_USAGE")))
                { o.Add(new(K.Word, "public.tsql_is_" + ts[v].Text.ToLowerInvariant())); i = v; continue; }
            }
            if (t.Is("dbo") && (o.Count == 0 || !LastSig(o).IsOp(".")))
            {
                int n = NextSig(ts, i + 1);
                if (n < ts.Count && ts[n].IsOp(".")) { i = n; continue; }
            }
            o.Add(t);
        }
        return o;
    }

    static int NextSig(List<Tok> ts, int i) { while (i < ts.Count && ts[i].Kind == K.Ws) i++; return i; }
    static Tok LastSig(List<Tok> ts) { for (int i = ts.Count - 1; i >= 0; i--) if (ts[i].Kind != K.Ws) return ts[i]; return new Tok(K.Ws, ""); }

    static IEnumerable<List<Tok>> Split(List<Tok> ts)
    {
        var cur = new List<Tok>();
        int depth = 0;
        Tok first = null;
        bool sawValues = false;
        foreach (var t in ts)
        {
            if (t.IsOp("(")) depth++;
            if (t.IsOp(")")) depth--;
            if (depth == 0 && t.IsOp(";"))
            {
                if (first != null) yield return cur;
                cur = new(); first = null; sawValues = false;
                continue;
            }
            if (depth == 0 && t.Kind == K.Word && first != null && StmtStarts.Contains(t.Text))
            {
                var prev = LastSig(cur);
                bool continues =
                    (t.Is("SELECT") && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || (first.Is("INSERT") && !sawValues)))
                    || (t.Is("SET") && first.Is("UPDATE"));
                if (!continues) { yield return cur; cur = new(); first = null; sawValues = false; }
            }
            if (t.Is("VALUES")) sawValues = true;
            if (first == null && t.Kind != K.Ws) first = t;
            cur.Add(t);
        }
        if (first != null) yield return cur;
    }

    static Statement TranslateStatement(List<Tok> ts)
    {
        var sig = ts.Where(t => t.Kind != K.Ws).ToList();
        if (sig.Count == 0) return null;
        var head = sig[0];
        var st = new Statement();
        switch (head.Up)
        {
            case "USE":
                st.Kind = StmtKind.Use; st.Target = sig[1].Text; return st;
            case "SET":
                // Assigning a variable with SET @name throws here, whereas SQL Server assigns the
                // variable and carries on with the batch.
                if (sig.Count > 1 && sig[1].Kind == K.Param) throw new SqlError(8000, "SET @variable is not supported by the SQL Server stand-in");
                // Other SET options are only recorded in Target and have no effect, whereas SQL
                // Server changes the session setting; SET NOCOUNT ON, for example, stops the
                // row-count messages.
                st.Kind = StmtKind.Ignore;
                st.Target = string.Join(" ", sig.Skip(1).Select(t => t.Up));
                return st;
            // PRINT is dropped here, whereas SQL Server sends the printed text to the client as an
            // informational message.
            case "PRINT": st.Kind = StmtKind.Ignore; return st;
            case "BEGIN":
                if (sig.Count > 1 && (sig[1].Is("TRAN") || sig[1].Is("TRANSACTION"))) { st.Kind = StmtKind.Begin; return st; }
                break;
            case "COMMIT": st.Kind = StmtKind.Commit; return st;
            case "ROLLBACK":
            {
                int n = sig.Count > 1 && (sig[1].Is("TRAN") || sig[1].Is("TRANSACTION") || sig[1].Is("WORK")) ? 2 : 1;
                if (sig.Count > n) { st.Kind = StmtKind.RollbackTo; st.Target = sig[n].Text; }
                else st.Kind = StmtKind.Rollback;
                return st;
            }
            case "SAVE": st.Kind = StmtKind.Save; st.Target = sig[^1].Text; return st;
            case "EXEC": case "EXECUTE": return TranslateExec(ts);
            // DECLARE, IF, WHILE and RETURN make this throw, whereas SQL Server runs such batches.
            case "DECLARE": case "IF": case "WHILE": case "RETURN":
                throw new SqlError(8000, $"T-SQL {head.Up} batches are not supported by the SQL Server stand-in");
        }
        st.Kind = StmtKind.Sql;
        st.CurCmd = head.Up switch { "INSERT" => Tds.CmdInsert, "UPDATE" => Tds.CmdUpdate, "DELETE" => Tds.CmdDelete, _ => Tds.CmdSelect };
        st.Sql = Emit(ts, 0, ts.Count, st.ParamNames, true).Trim();
        return st;
    }

    static Statement TranslateExec(List<Tok> ts)
    {
        var st = new Statement { Kind = StmtKind.Exec };
        int i = NextSig(ts, 0) + 1;
        i = NextSig(ts, i);
        // optional "@ret ="
        if (i < ts.Count && ts[i].Kind == K.Param) { int n = NextSig(ts, i + 1); if (n < ts.Count && ts[n].IsOp("=")) i = NextSig(ts, n + 1); }
        var name = new StringBuilder();
        while (i < ts.Count && (ts[i].Kind is K.Word or K.QIdent || ts[i].IsOp(".")))
        { name.Append(ts[i].Text); i++; }
        st.Target = name.ToString();
        // arguments: [@name =] expr [OUTPUT], ...
        while (true)
        {
            i = NextSig(ts, i);
            if (i >= ts.Count) break;
            string argName = null;
            if (ts[i].Kind == K.Param)
            {
                int n = NextSig(ts, i + 1);
                if (n < ts.Count && ts[n].IsOp("=")) { argName = ts[i].Text; i = NextSig(ts, n + 1); }
            }
            int end = i, depth = 0;
            while (end < ts.Count && !(depth == 0 && ts[end].IsOp(",")))
            {
                if (ts[end].IsOp("(")) depth++;
                if (ts[end].IsOp(")")) depth--;
                end++;
            }
            int exprEnd = end;
            int last = exprEnd - 1;
            while (last >= i && ts[last].Kind == K.Ws) last--;
            if (last >= i && (ts[last].Is("OUTPUT") || ts[last].Is("OUT"))) exprEnd = last;
            st.Args.Add((argName, Emit(ts, i, exprEnd, st.ParamNames).Trim()));
            i = end + 1;
        }
        return st;
    }

    static int Match(List<Tok> ts, int open, int end)
    {
        int depth = 0;
        for (int i = open; i < end; i++)
        {
            if (ts[i].IsOp("(")) depth++;
            else if (ts[i].IsOp(")") && --depth == 0) return i;
        }
        return end;
    }

    static List<(int s, int e)> SplitArgs(List<Tok> ts, int s, int e)
    {
        var parts = new List<(int, int)>();
        int depth = 0, start = s;
        for (int i = s; i < e; i++)
        {
            if (ts[i].IsOp("(")) depth++;
            else if (ts[i].IsOp(")")) depth--;
            else if (depth == 0 && ts[i].IsOp(",")) { parts.Add((start, i)); start = i + 1; }
        }
        parts.Add((start, e));
        return parts;
    }

    /// <summary>A T-SQL type name as the PostgreSQL type.</summary>
    static string MapType(List<Tok> ts, int s, int e)
    {
        var sig = new List<Tok>();
        for (int i = s; i < e; i++) if (ts[i].Kind != K.Ws) sig.Add(ts[i]);
        if (sig.Count == 0) return "";
        string name = sig[0].Text.ToLowerInvariant();
        string args = string.Concat(sig.Skip(1).Select(t => t.Text));
        bool max = args.Contains("max", StringComparison.OrdinalIgnoreCase);
        switch (name)
        {
            // A varchar, nvarchar or sysname with no length becomes unbounded text here, whereas
            // SQL Server gives it 30 characters in CAST and CONVERT and 1 in a declaration.
            case "varchar": case "nvarchar": case "sysname": return max || args == "" ? "text" : "varchar" + args;
            // A char or nchar with no length becomes char(1) even inside CAST and CONVERT, whereas
            // SQL Server uses a length of 30 there.
            case "char": case "nchar": return max ? "text" : "char" + (args == "" ? "(1)" : args);
            case "text": case "ntext": case "sql_variant": return "text";
            case "datetime": case "smalldatetime": case "datetime2": return "timestamp";
            case "datetimeoffset": return "timestamptz";
            case "bit": return "boolean";
            case "tinyint": return "smallint";
            case "money": case "smallmoney": return "numeric(19,4)";
            case "float": return "double precision";
            case "uniqueidentifier": return "uuid";
            case "image": case "varbinary": case "binary": case "timestamp": case "rowversion": return "bytea";
            default: return name + args;
        }
    }

    static readonly HashSet<string> NotAliases = new(StringComparer.OrdinalIgnoreCase)
    { "FROM", "WHERE", "INTO", "UNION", "ORDER", "GROUP", "HAVING", "ON", "INNER", "LEFT", "RIGHT", "JOIN", "OUTER", "CROSS", "FULL", "SELECT", "SET", "VALUES", "AND", "OR", "NOT", "NULL", "IS", "AS" };

    /// <summary>End of a select-list item: the next top-level comma, FROM, INTO or UNION.</summary>
    static int ItemEnd(List<Tok> ts, int e, int end)
    {
        int depth = 0;
        while (e < end)
        {
            if (ts[e].IsOp("(")) depth++;
            else if (ts[e].IsOp(")")) depth--;
            else if (depth == 0 && (ts[e].IsOp(",") || ts[e].Is("FROM") || ts[e].Is("INTO") || ts[e].Is("UNION"))) break;
            e++;
        }
        return e;
    }

    /// <summary>Translates tokens [start, end). Only the statement's own select list (top) names its
    /// columns in the case they are written; ORDER BY there may name those aliases.</summary>
    static string Emit(List<Tok> ts, int start, int end, List<string> prms, bool top = false)
    {
        var sb = new StringBuilder();
        var aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        bool inOrderBy = false;
        string limit = null;
        bool inSelectList = false, itemStart = false;
        int i = start;
        while (i < end)
        {
            var t = ts[i];
            if (t.Kind == K.Ws) { sb.Append(' '); i++; continue; }

            if (inSelectList && itemStart && top)
            {
                itemStart = false;
                // SELECT alias = expr
                int eq = NextSig(ts, i + 1);
                if ((t.Kind is K.Word or K.QIdent or K.Str) && eq < end && ts[eq].IsOp("=") && !NotAliases.Contains(t.Text))
                {
                    int e = ItemEnd(ts, eq + 1, end);
                    string alias = t.Kind == K.Str ? t.Text.Trim('\'') : t.Text;
                    aliases.Add(alias);
                    sb.Append(Emit(ts, eq + 1, e, prms).Trim()).Append(" AS ").Append(Session.Quote(alias)).Append(' ');
                    i = e;
                    continue;
                }
                // a plain column (UsrId, T.UsrId) keeps the case it is written in, as SQL Server
                // returns the column's declared name and PostgreSQL a lower-cased one
                int ie = ItemEnd(ts, i, end);
                var item = ts.Skip(i).Take(ie - i).Where(x => x.Kind != K.Ws).ToList();
                bool plain = item.Count % 2 == 1 && item.Select((x, k) => k % 2 == 0 ? x.Kind == K.Word && !NotAliases.Contains(x.Text) : x.IsOp(".")).All(b => b);
                if (plain && item[^1].Text.Any(char.IsUpper) && !item[^1].Is("CURRENT_TIMESTAMP"))
                {
                    sb.Append(string.Join("", item.Select(x => x.Text))).Append(" AS ").Append(Session.Quote(item[^1].Text)).Append(' ');
                    aliases.Add(item[^1].Text);
                    i = ie;
                    continue;
                }
            }

            if (t.IsOp("("))
            {
                int j = Match(ts, i, end);
                sb.Append('(').Append(Emit(ts, i + 1, j, prms)).Append(')');
                i = j + 1;
                continue;
            }
            if (inSelectList && t.IsOp(",")) { sb.Append(','); itemStart = true; i++; continue; }

            if (t.Kind == K.Word)
            {
                int n = NextSig(ts, i + 1);
                bool call = n < end && ts[n].IsOp("(");
                switch (t.Up)
                {
                    case "SELECT":
                    {
                        sb.Append("SELECT");
                        i++;
                        int k = NextSig(ts, i);
                        if (k < end && (ts[k].Is("DISTINCT") || ts[k].Is("ALL"))) { sb.Append(' ').Append(ts[k].Text); i = k + 1; k = NextSig(ts, i); }
                        if (k < end && ts[k].Is("TOP"))
                        {
                            int v = NextSig(ts, k + 1);
                            if (ts[v].IsOp("(")) { int m = Match(ts, v, end); limit = Emit(ts, v + 1, m, prms).Trim(); i = m + 1; }
                            else { limit = ts[v].Kind == K.Param ? Emit(ts, v, v + 1, prms) : ts[v].Text; i = v + 1; }
                            int p = NextSig(ts, i);
                            // TOP n PERCENT is read as n rows here, whereas SQL Server returns n
                            // percent of the result's rows.
                            if (p < end && ts[p].Is("PERCENT")) i = p + 1;
                        }
                        inSelectList = true; itemStart = true;
                        continue;
                    }
                    case "FROM": case "INTO":
                        inSelectList = false; break;
                    case "COUNT":
                        // COUNT is int in SQL Server, bigint in PostgreSQL
                        if (call)
                        {
                            int m = Match(ts, n, end);
                            sb.Append("CAST(COUNT(").Append(Emit(ts, n + 1, m, prms)).Append(')');
                            int o = NextSig(ts, m + 1);
                            if (o < end && ts[o].Is("OVER") && NextSig(ts, o + 1) < end && ts[NextSig(ts, o + 1)].IsOp("("))
                            {
                                int w0 = NextSig(ts, o + 1), w1 = Match(ts, w0, end);
                                sb.Append(" OVER (").Append(Emit(ts, w0 + 1, w1, prms)).Append(')');
                                m = w1;
                            }
                            sb.Append(" AS int)");
                            i = m + 1;
                            continue;
                        }
                        break;
                    case "ISNULL":
                        if (call) { sb.Append("COALESCE"); i++; continue; }
                        break;
                    case "CONVERT":
                        if (call)
                        {
                            int m = Match(ts, n, end);
                            var a = SplitArgs(ts, n + 1, m);
                            string expr = Emit(ts, a[1].s, a[1].e, prms).Trim();
                            // Any style other than 126 is ignored by the cast below, whereas SQL
                            // Server uses the style to pick the date, time or number format of the
                            // conversion.
                            string style = a.Count > 2 ? Emit(ts, a[2].s, a[2].e, prms).Trim() : null;
                            string type = MapType(ts, a[0].s, a[0].e);
                            // style 126: ISO 8601 text (yyyy-mm-ddThh:mi:ss.mmm) read as a date
                            if (style == "126" && (type.StartsWith("timestamp") || type == "date"))
                                sb.Append($"CAST(to_timestamp(({expr})::text, 'YYYY-MM-DD\"T\"HH24:MI:SS.MS') AS {type})");
                            else sb.Append($"CAST(({expr}) AS {type})");
                            i = m + 1;
                            continue;
                        }
                        break;
                    case "CAST":
                        if (call)
                        {
                            int m = Match(ts, n, end), depth = 0, asAt = -1;
                            for (int k = n + 1; k < m; k++)
                            {
                                if (ts[k].IsOp("(")) depth++;
                                else if (ts[k].IsOp(")")) depth--;
                                else if (depth == 0 && ts[k].Is("AS")) asAt = k;
                            }
                            if (asAt > 0)
                            {
                                sb.Append("CAST(").Append(Emit(ts, n + 1, asAt, prms).Trim()).Append(" AS ").Append(MapType(ts, asAt + 1, m)).Append(')');
                                i = m + 1;
                                continue;
                            }
                        }
                        break;
                    case "ORDER":
                        inOrderBy = true; break;
                    case "AS":
                    {
                        // AS 'alias': T-SQL takes a string as a column alias (024 AS 'LastIdentity')
                        if (top && inSelectList && n < end && ts[n].Kind == K.Str)
                        {
                            aliases.Add(ts[n].Text.Trim('\''));
                            sb.Append("AS ").Append(Session.Quote(ts[n].Text.Trim('\'')));
                            i = n + 1;
                            continue;
                        }
                        // keep the alias's case, as SQL Server returns it
                        if (top && inSelectList && n < end && ts[n].Kind == K.Word && !NotAliases.Contains(ts[n].Text) && ts[n].Text.Any(char.IsUpper)
                            && !(n + 1 < end && ts[NextSig(ts, n + 1) < end ? NextSig(ts, n + 1) : n].IsOp("(")))
                        {
                            aliases.Add(ts[n].Text);
                            sb.Append("AS ").Append(Session.Quote(ts[n].Text));
                            i = n + 1;
                            continue;
                        }
                        break;
                    }
                }
                if (inOrderBy && aliases.Contains(t.Text) && !(i > start && ts[i - 1].IsOp(".")))
                    sb.Append(Session.Quote(aliases.First(a => string.Equals(a, t.Text, StringComparison.OrdinalIgnoreCase))));
                else sb.Append(t.Text);
                i++;
                continue;
            }
            switch (t.Kind)
            {
                case K.QIdent: sb.Append(Session.Quote(t.Text)); break;
                case K.Param:
                {
                    int k = prms.FindIndex(p => string.Equals(p, t.Text, StringComparison.OrdinalIgnoreCase));
                    if (k < 0) { prms.Add(t.Text); k = prms.Count - 1; }
                    sb.Append('$').Append(k + 1);
                    break;
                }
                case K.SysVar:
                    switch (t.Up)
                    {
                        // @@IDENTITY is sent to scope_identity(), whereas in SQL Server
                        // @@IDENTITY, unlike SCOPE_IDENTITY, also reports identity values inserted
                        // by triggers in other scopes.
                        case "@@IDENTITY": sb.Append("scope_identity()"); break;
                        // Any other @@ variable throws here, whereas SQL Server returns values
                        // such as @@ROWCOUNT or @@TRANCOUNT.
                        default: throw new SqlError(8000, $"{t.Text} is not supported by the SQL Server stand-in");
                    }
                    break;
                default: sb.Append(t.Text); break;
            }
            i++;
        }
        if (limit != null) sb.Append(" LIMIT ").Append(limit);
        return sb.ToString();
    }
}
