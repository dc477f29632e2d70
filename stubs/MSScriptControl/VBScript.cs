// Stand-in for Microsoft's VBScript engine (vbscript.dll) as the Script Control hosts it, a Windows
// component no registry serves. Not a VBScript implementation: a small evaluator of what the suite's
// own scripts use (051 States and BusinessRules, 057 Condition, 064 Engine): Dim/Const/Set and
// assignment, Function/Sub with arguments, Call and calls without parentheses, If/ElseIf/Else (block
// and one-line), On Error Resume Next/GoTo 0, Exit Sub/Function, string and number literals, " _"
// continuation, & + - * / \ Mod ^, comparisons, Is, And/Or/Xor/Not, Nothing/True/False/Empty/Null,
// Trim/CStr/CInt/CLng/CDbl/Len/UCase/LCase/CreateObject, vbCr/vbLf, names in any case and
// late-bound members (properties, methods, default members) of host objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MSScriptControl
{
    /// <summary>
    /// Tokenizes script text, parses it into statement and expression trees while collecting
    /// procedures by name, and then walks those trees. AddCode runs a module's top-level statements
    /// against the global dictionary, and Run calls a collected procedure in a fresh frame. Names
    /// resolve in this order: local, global, host object, procedure, then built-in. Members of host
    /// objects are reached through .NET reflection on the object's runtime type, whereas VBScript
    /// binds through IDispatch. Unlike VBScript, there are no loops, Select Case, arrays, Err
    /// object or ByRef passing here.
    /// </summary>
    internal enum TokKind { Name, Number, Text, Op, Eol, Eof }

    internal class Tok
    {
        public TokKind Kind;
        public string Text;
        public object Value;
        public int Line;

        public bool Is(string s)
        {
            return (Kind == TokKind.Name || Kind == TokKind.Op) && string.Equals(Text, s, StringComparison.OrdinalIgnoreCase);
        }
    }

    internal abstract class Expr { }
    internal class Lit : Expr { public object Value; }
    internal class Name : Expr { public string Id; }
    internal class Member : Expr { public Expr Target; public string Id; }
    internal class CallExpr : Expr { public Expr Target; public List<Expr> Args; }
    internal class Unary : Expr { public string Op; public Expr Operand; }
    internal class Binary : Expr { public string Op; public Expr Left, Right; }

    internal abstract class Stmt { public int Line; }
    internal class DimStmt : Stmt { public List<string> Names = new List<string>(); }
    internal class ConstStmt : Stmt { public List<KeyValuePair<string, Expr>> Items = new List<KeyValuePair<string, Expr>>(); }
    internal class AssignStmt : Stmt { public Expr Target, Value; }
    internal class CallStmt : Stmt { public Expr Target; public List<Expr> Args; }
    internal class IfStmt : Stmt { public List<KeyValuePair<Expr, List<Stmt>>> Branches = new List<KeyValuePair<Expr, List<Stmt>>>(); public List<Stmt> Else; }
    internal class OnErrorStmt : Stmt { public bool ResumeNext; }
    internal class ExitStmt : Stmt { }

    internal class Proc
    {
        public string Name;
        public bool IsFunction;
        public List<string> Params = new List<string>();
        public List<Stmt> Body;
    }

    /// <summary> Turns script text into tokens; ":" and line ends are statement ends. </summary>
    internal static class Lexer
    {
        public static List<Tok> Read(string code)
        {
            var toks = new List<Tok>();
            int i = 0, line = 1, n = code.Length;
            while (i < n)
            {
                char c = code[i];
                if (c == ' ' || c == '\t' || c == '\r') { i++; continue; }
                // A ':' becomes a statement end. So in a one-line If, only the first statement
                // after Then belongs to the If and the rest run unconditionally; VBScript keeps
                // every ':'-separated statement on that line inside the If.
                if (c == '\n' || c == ':')
                {
                    toks.Add(new Tok { Kind = TokKind.Eol, Text = "\n", Line = line });
                    if (c == '\n') line++;
                    i++;
                    continue;
                }
                if (c == '\'') { while (i < n && code[i] != '\n') i++; continue; }
                if (c == '_')
                {
                    // " _" at the end of a line continues the statement on the next one
                    int j = i + 1;
                    while (j < n && (code[j] == ' ' || code[j] == '\t' || code[j] == '\r')) j++;
                    if (j < n && code[j] != '\n')
                        throw new ScriptException("Invalid character", line);
                    i = j + 1;
                    line++;
                    continue;
                }
                if (c == '"')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n || code[i] == '\n') throw new ScriptException("Unterminated string constant", line);
                        if (code[i] == '"')
                        {
                            if (i + 1 < n && code[i + 1] == '"') { sb.Append('"'); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(code[i++]);
                    }
                    toks.Add(new Tok { Kind = TokKind.Text, Value = sb.ToString(), Line = line });
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(code[i + 1])))
                {
                    int s = i;
                    while (i < n && char.IsDigit(code[i])) i++;
                    bool real = false;
                    if (i < n && code[i] == '.') { real = true; i++; while (i < n && char.IsDigit(code[i])) i++; }
                    if (i < n && (code[i] == 'e' || code[i] == 'E'))
                    {
                        real = true; i++;
                        if (i < n && (code[i] == '+' || code[i] == '-')) i++;
                        while (i < n && char.IsDigit(code[i])) i++;
                    }
                    string txt = code.Substring(s, i - s);
                    int iv;
                    object v = !real && int.TryParse(txt, NumberStyles.None, CultureInfo.InvariantCulture, out iv)
                        ? (object)iv : double.Parse(txt, CultureInfo.InvariantCulture);
                    toks.Add(new Tok { Kind = TokKind.Number, Value = v, Line = line });
                    continue;
                }
                if (char.IsLetter(c))
                {
                    int s = i;
                    while (i < n && (char.IsLetterOrDigit(code[i]) || code[i] == '_')) i++;
                    string id = code.Substring(s, i - s);
                    if (id.Equals("rem", StringComparison.OrdinalIgnoreCase)) { while (i < n && code[i] != '\n') i++; continue; }
                    toks.Add(new Tok { Kind = TokKind.Name, Text = id, Line = line });
                    continue;
                }
                // There is no hex or date literal. In "&H1F", the '&' is read as concatenation
                // followed by the name H1F, whereas VBScript reads &H1F as a number.
                string op = c.ToString();
                if ((c == '<' || c == '>') && i + 1 < n && (code[i + 1] == '=' || (c == '<' && code[i + 1] == '>')))
                    op = code.Substring(i, 2);
                else if ("=+-*/\\^&(),.<>".IndexOf(c) < 0)
                    throw new ScriptException("Invalid character '" + c + "'", line);
                i += op.Length;
                toks.Add(new Tok { Kind = TokKind.Op, Text = op, Line = line });
            }
            toks.Add(new Tok { Kind = TokKind.Eol, Text = "\n", Line = line });
            toks.Add(new Tok { Kind = TokKind.Eof, Text = "", Line = line });
            return toks;
        }
    }

    /// <summary> Parses a module: its statements run at AddCode, its procedures go to the engine. </summary>
    internal class Parser
    {
        private readonly List<Tok> _t;
        private int _p;
        private readonly Dictionary<string, Proc> _procs;

        public Parser(string code, Dictionary<string, Proc> procs)
        {
            _t = Lexer.Read(code);
            _procs = procs;
        }

        private Tok Peek { get { return _t[_p]; } }
        private Tok Next() { return _t[_p++]; }

        private bool Accept(string s)
        {
            if (Peek.Is(s)) { _p++; return true; }
            return false;
        }

        private void Expect(string s)
        {
            if (!Accept(s)) throw new ScriptException("Expected '" + s + "'", Peek.Line);
        }

        private string Ident()
        {
            if (Peek.Kind != TokKind.Name) throw new ScriptException("Expected identifier", Peek.Line);
            return Next().Text;
        }

        private bool AtEnd { get { return Peek.Kind == TokKind.Eol || Peek.Kind == TokKind.Eof; } }

        public List<Stmt> ParseModule()
        {
            var body = ParseBlock();
            if (Peek.Kind != TokKind.Eof) throw new ScriptException("Expected statement", Peek.Line);
            return body;
        }

        /// <summary> Statements up to End, Else or ElseIf (not taken) or the end of the code. </summary>
        private List<Stmt> ParseBlock()
        {
            var list = new List<Stmt>();
            while (true)
            {
                while (Peek.Kind == TokKind.Eol) _p++;
                if (Peek.Kind == TokKind.Eof || Peek.Is("end") || Peek.Is("else") || Peek.Is("elseif")) return list;
                Stmt s = ParseStatement();
                if (s != null) list.Add(s);
                if (!AtEnd) throw new ScriptException("Expected end of statement", Peek.Line);
            }
        }

        private Stmt ParseStatement()
        {
            int line = Peek.Line;
            Stmt s = ParseStatementCore();
            if (s != null) s.Line = line;
            return s;
        }

        private Stmt ParseStatementCore()
        {
            if (Accept("dim"))
            {
                var d = new DimStmt();
                // Only empty parentheses are accepted, and they still declare a plain variable.
                // "Dim a(5)" is rejected, whereas VBScript makes an array.
                do { d.Names.Add(Ident()); if (Accept("(")) Expect(")"); } while (Accept(","));
                return d;
            }
            if (Accept("const"))
            {
                var c = new ConstStmt();
                do { string id = Ident(); Expect("="); c.Items.Add(new KeyValuePair<string, Expr>(id, ParseExpr())); } while (Accept(","));
                return c;
            }
            if (Accept("set"))
            {
                Expr target = ParsePostfix();
                Expect("=");
                return new AssignStmt { Target = target, Value = ParseExpr() };
            }
            if (Accept("call")) return new CallStmt { Target = ParsePostfix() };
            if (Accept("if")) return ParseIf();
            if (Accept("on"))
            {
                Expect("error");
                if (Accept("resume")) { Expect("next"); return new OnErrorStmt { ResumeNext = true }; }
                Expect("goto");
                // Whatever token follows GoTo is consumed and treated as 0. VBScript accepts only
                // "On Error GoTo 0".
                Next();
                return new OnErrorStmt { ResumeNext = false };
            }
            if (Accept("exit")) { Ident(); return new ExitStmt(); }
            // Option Explicit is accepted and ignored. An undeclared name still reads as Empty
            // (see Call), whereas VBScript would raise "Variable is undefined".
            if (Accept("option")) { Expect("explicit"); return null; }
            if (Peek.Is("function") || Peek.Is("sub")) { ParseProc(); return null; }

            Expr e = ParsePostfix();
            if (Accept("=")) return new AssignStmt { Target = e, Value = ParseExpr() };
            var call = new CallStmt { Target = e };
            if (!AtEnd && !Peek.Is("else"))
            {
                call.Args = new List<Expr>();
                do call.Args.Add(ParseExpr()); while (Accept(","));
            }
            return call;
        }

        private Stmt ParseIf()
        {
            var s = new IfStmt();
            Expr cond = ParseExpr();
            Expect("then");
            if (!AtEnd)
            {
                // one-line If: If cond Then statement [Else statement]
                s.Branches.Add(new KeyValuePair<Expr, List<Stmt>>(cond, new List<Stmt> { ParseStatement() }));
                if (Accept("else")) s.Else = new List<Stmt> { ParseStatement() };
                return s;
            }
            s.Branches.Add(new KeyValuePair<Expr, List<Stmt>>(cond, ParseBlock()));
            while (true)
            {
                if (Accept("elseif"))
                {
                    Expr c = ParseExpr();
                    Expect("then");
                    s.Branches.Add(new KeyValuePair<Expr, List<Stmt>>(c, ParseBlock()));
                }
                else if (Accept("else")) s.Else = ParseBlock();
                else { Expect("end"); Expect("if"); return s; }
            }
        }

        private void ParseProc()
        {
            var proc = new Proc { IsFunction = Next().Is("function"), Name = Ident() };
            if (Accept("("))
            {
                if (!Accept(")"))
                {
                    do
                    {
                        // ByVal and ByRef are both accepted, but every argument is passed by
                        // value. CallProc copies the arguments into locals, so assigning to a
                        // parameter never reaches the caller; VBScript passes ByRef by default.
                        if (!Accept("byval")) Accept("byref");
                        proc.Params.Add(Ident());
                    } while (Accept(","));
                    Expect(")");
                }
            }
            proc.Body = ParseBlock();
            Expect("end");
            Expect(proc.IsFunction ? "function" : "sub");
            _procs[proc.Name] = proc;
        }

        private Expr ParseExpr() { return ParseOr(); }

        private Expr ParseOr()
        {
            Expr l = ParseAnd();
            // Xor shares a level with Or here, so "a Xor b Or c" groups as (a Xor b) Or c.
            // VBScript ranks Xor below Or and groups it as a Xor (b Or c).
            while (Peek.Is("or") || Peek.Is("xor")) { string op = Next().Text.ToLowerInvariant(); l = new Binary { Op = op, Left = l, Right = ParseAnd() }; }
            return l;
        }

        private Expr ParseAnd()
        {
            Expr l = ParseNot();
            while (Accept("and")) l = new Binary { Op = "and", Left = l, Right = ParseNot() };
            return l;
        }

        private Expr ParseNot()
        {
            if (Accept("not")) return new Unary { Op = "not", Operand = ParseNot() };
            return ParseCompare();
        }

        private static readonly string[] Comparisons = { "=", "<>", "<", ">", "<=", ">=", "is" };

        private Expr ParseCompare()
        {
            Expr l = ParseConcat();
            while (Comparisons.Any(o => Peek.Is(o))) { string op = Next().Text.ToLowerInvariant(); l = new Binary { Op = op, Left = l, Right = ParseConcat() }; }
            return l;
        }

        private Expr ParseConcat()
        {
            Expr l = ParseAdd();
            while (Accept("&")) l = new Binary { Op = "&", Left = l, Right = ParseAdd() };
            return l;
        }

        private Expr ParseAdd()
        {
            Expr l = ParseMod();
            while (Peek.Is("+") || Peek.Is("-")) { string op = Next().Text; l = new Binary { Op = op, Left = l, Right = ParseMod() }; }
            return l;
        }

        private Expr ParseMod()
        {
            Expr l = ParseIntDiv();
            while (Accept("mod")) l = new Binary { Op = "mod", Left = l, Right = ParseIntDiv() };
            return l;
        }

        private Expr ParseIntDiv()
        {
            Expr l = ParseMul();
            while (Accept("\\")) l = new Binary { Op = "\\", Left = l, Right = ParseMul() };
            return l;
        }

        private Expr ParseMul()
        {
            Expr l = ParseUnary();
            while (Peek.Is("*") || Peek.Is("/")) { string op = Next().Text; l = new Binary { Op = op, Left = l, Right = ParseUnary() }; }
            return l;
        }

        private Expr ParseUnary()
        {
            if (Accept("-")) return new Unary { Op = "-", Operand = ParseUnary() };
            if (Accept("+")) return ParseUnary();
            Expr l = ParsePrimary();
            while (Accept("^")) l = new Binary { Op = "^", Left = l, Right = ParsePrimary() };
            return l;
        }

        private Expr ParsePrimary()
        {
            Tok t = Peek;
            if (t.Kind == TokKind.Number || t.Kind == TokKind.Text) { _p++; return new Lit { Value = t.Value }; }
            if (Accept("("))
            {
                Expr e = ParseExpr();
                Expect(")");
                return e;
            }
            if (Accept("true")) return new Lit { Value = true };
            if (Accept("false")) return new Lit { Value = false };
            if (Accept("nothing") || Accept("empty")) return new Lit { Value = null };
            if (Accept("null")) return new Lit { Value = DBNull.Value };
            return ParsePostfix();
        }

        private Expr ParsePostfix()
        {
            Expr e = new Name { Id = Ident() };
            while (true)
            {
                if (Accept(".")) e = new Member { Target = e, Id = Ident() };
                else if (Accept("("))
                {
                    var args = new List<Expr>();
                    if (!Accept(")"))
                    {
                        do args.Add(ParseExpr()); while (Accept(","));
                        Expect(")");
                    }
                    e = new CallExpr { Target = e, Args = args };
                }
                else return e;
            }
        }
    }

    /// <summary> A script error, with the line of the statement. </summary>
    public class ScriptException : Exception
    {
        public ScriptException(string message, int line) : base(message + " (line " + line + ")") { }
        public ScriptException(string message, int line, Exception inner) : base(message + " (line " + line + ")", inner) { }
    }

    /// <summary> One VBScript module: globals, procedures and named host objects. </summary>
    internal class VBScriptEngine
    {
        private class Frame
        {
            public Dictionary<string, object> Locals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            public Proc Proc;
            public object Result;
            public bool ResumeNext;
        }

        private readonly Dictionary<string, object> _globals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Proc> _procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void AddObject(string name, object value)
        {
            _objects[name] = value;
        }

        public void AddCode(string code)
        {
            List<Stmt> body = new Parser(code, _procs).ParseModule();
            var module = new Frame();
            module.Locals = _globals;
            Exec(body, module);
        }

        public object Run(string name, object[] args)
        {
            Proc proc;
            if (!_procs.TryGetValue(name, out proc)) throw new ScriptException("Procedure not defined: '" + name + "'", 0);
            return CallProc(proc, args ?? new object[0]);
        }

        private object CallProc(Proc proc, object[] args)
        {
            if (args.Length != proc.Params.Count) throw new ScriptException("Wrong number of arguments or invalid property assignment: '" + proc.Name + "'", proc.Body.Count > 0 ? proc.Body[0].Line : 0);
            var f = new Frame { Proc = proc };
            for (int i = 0; i < args.Length; i++) f.Locals[proc.Params[i]] = args[i];
            Exec(proc.Body, f);
            return f.Result;
        }

        /// <summary> Runs statements; true when an Exit left the procedure. </summary>
        private bool Exec(List<Stmt> body, Frame f)
        {
            foreach (Stmt s in body)
            {
                try
                {
                    if (ExecOne(s, f)) return true;
                }
                catch (Exception ex)
                {
                    if (!f.ResumeNext)
                        throw ex is ScriptException ? ex : new ScriptException(ex.Message, s.Line, ex);
                }
            }
            return false;
        }

        private bool ExecOne(Stmt s, Frame f)
        {
            if (s is DimStmt)
            {
                foreach (string id in ((DimStmt)s).Names)
                    if (!f.Locals.ContainsKey(id)) f.Locals[id] = null;
            }
            else if (s is ConstStmt)
            {
                // A constant is evaluated when the statement runs and stored as an ordinary
                // variable, so a later assignment can change it. VBScript rejects assignment to a
                // constant.
                foreach (var c in ((ConstStmt)s).Items) f.Locals[c.Key] = Eval(c.Value, f);
            }
            else if (s is AssignStmt)
            {
                var a = (AssignStmt)s;
                Assign(a.Target, Eval(a.Value, f), f);
            }
            else if (s is CallStmt)
            {
                var c = (CallStmt)s;
                if (c.Args == null) Eval(c.Target, f);
                else Eval(new CallExpr { Target = c.Target, Args = c.Args }, f);
            }
            else if (s is IfStmt)
            {
                var i = (IfStmt)s;
                foreach (var b in i.Branches)
                    if (ToBool(Eval(b.Key, f))) return Exec(b.Value, f);
                if (i.Else != null) return Exec(i.Else, f);
            }
            else if (s is OnErrorStmt) f.ResumeNext = ((OnErrorStmt)s).ResumeNext;
            else if (s is ExitStmt) return true;
            return false;
        }

        private void Assign(Expr target, object value, Frame f)
        {
            if (target is Name)
            {
                string id = ((Name)target).Id;
                if (f.Proc != null && f.Proc.IsFunction && id.Equals(f.Proc.Name, StringComparison.OrdinalIgnoreCase)) f.Result = value;
                else if (!f.Locals.ContainsKey(id) && _globals.ContainsKey(id)) _globals[id] = value;
                else f.Locals[id] = value;
            }
            else if (target is Member)
            {
                var m = (Member)target;
                Late.Set(Eval(m.Target, f), m.Id, new object[0], value);
            }
            else
            {
                var c = (CallExpr)target;
                object[] args = c.Args.Select(a => Eval(a, f)).ToArray();
                if (c.Target is Member) Late.Set(Eval(((Member)c.Target).Target, f), ((Member)c.Target).Id, args, value);
                else Late.SetDefault(Eval(c.Target, f), args, value);
            }
        }

        private bool TryVariable(string id, Frame f, out object value)
        {
            return f.Locals.TryGetValue(id, out value) || _globals.TryGetValue(id, out value) || _objects.TryGetValue(id, out value);
        }

        private object Eval(Expr e, Frame f)
        {
            if (e is Lit) return ((Lit)e).Value;
            if (e is Name) return Call(((Name)e).Id, new object[0], f, false);
            if (e is Member) return Late.Get(Eval(((Member)e).Target, f), ((Member)e).Id, new object[0]);
            if (e is CallExpr)
            {
                var c = (CallExpr)e;
                object[] args = c.Args.Select(a => Eval(a, f)).ToArray();
                if (c.Target is Member) return Late.Get(Eval(((Member)c.Target).Target, f), ((Member)c.Target).Id, args);
                if (c.Target is Name) return Call(((Name)c.Target).Id, args, f, true);
                return Late.GetDefault(Eval(c.Target, f), args);
            }
            if (e is Unary)
            {
                var u = (Unary)e;
                object v = Eval(u.Operand, f);
                if (u.Op == "not") return v is bool ? (object)!(bool)v : Num(~ToLong(v), true);
                return Num(-ToDouble(v), IsIntegral(v));
            }
            var b = (Binary)e;
            object l = Eval(b.Left, f);
            object r = Eval(b.Right, f);
            switch (b.Op)
            {
                case "&": return ToStr(l) + ToStr(r);
                case "+":
                    if ((l is string || l == null) && (r is string || r == null) && (l != null || r != null)) return ToStr(l) + ToStr(r);
                    return Num(ToDouble(l) + ToDouble(r), IsIntegral(l) && IsIntegral(r));
                case "-": return Num(ToDouble(l) - ToDouble(r), IsIntegral(l) && IsIntegral(r));
                case "*": return Num(ToDouble(l) * ToDouble(r), IsIntegral(l) && IsIntegral(r));
                // Dividing by zero yields an infinite or NaN double here (1/0 is Infinity, 0/0 is
                // NaN), where VBScript raises "Division by zero".
                case "/": return ToDouble(l) / ToDouble(r);
                case "\\": return Num(ToLong(l) / ToLong(r), true);
                case "mod": return Num(ToLong(l) % ToLong(r), true);
                case "^": return Math.Pow(ToDouble(l), ToDouble(r));
                case "is": return ReferenceEquals(l, r);
                case "=": return Compare(l, r) == 0;
                case "<>": return Compare(l, r) != 0;
                case "<": return Compare(l, r) < 0;
                case ">": return Compare(l, r) > 0;
                case "<=": return Compare(l, r) <= 0;
                case ">=": return Compare(l, r) >= 0;
                default: return Logical(b.Op, l, r);
            }
        }

        private static object Logical(string op, object l, object r)
        {
            if ((l is bool || l == null) && (r is bool || r == null))
            {
                bool a = l != null && (bool)l, c = r != null && (bool)r;
                return op == "and" ? a && c : op == "or" ? a || c : a ^ c;
            }
            long x = ToLong(l), y = ToLong(r);
            return Num(op == "and" ? x & y : op == "or" ? x | y : x ^ y, true);
        }

        /// <summary> A name: variable, host object, procedure or built-in, in that order. </summary>
        private object Call(string id, object[] args, Frame f, bool hasParens)
        {
            object value;
            if (TryVariable(id, f, out value))
            {
                if (args.Length == 0) return value;
                return Late.GetDefault(value, args);
            }
            Proc proc;
            if (_procs.TryGetValue(id, out proc)) return CallProc(proc, args);
            switch (id.ToLowerInvariant())
            {
                case "vbcr": return "\r";
                case "vblf": return "\n";
                case "trim": return Arg(args, id) is DBNull ? args[0] : ToStr(args[0]).Trim(' ');
                case "cstr": return ToStr(Arg(args, id));
                case "cint":
                    double d = Math.Round(ToDouble(Arg(args, id)), MidpointRounding.ToEven);
                    if (d < short.MinValue || d > short.MaxValue) throw new OverflowException("Overflow: 'CInt'");
                    return (int)d;
                case "clng": return checked((int)Math.Round(ToDouble(Arg(args, id)), MidpointRounding.ToEven));
                case "cdbl": return ToDouble(Arg(args, id));
                case "len": return Arg(args, id) is DBNull ? args[0] : ToStr(args[0]).Length;
                case "ucase": return Arg(args, id) is DBNull ? args[0] : ToStr(args[0]).ToUpperInvariant();
                case "lcase": return Arg(args, id) is DBNull ? args[0] : ToStr(args[0]).ToLowerInvariant();
                case "createobject":
                    string progId = ToStr(Arg(args, id));
                    try
                    {
                        return Microsoft.VisualBasic.Interaction.CreateObject(progId);
                    }
                    catch (Exception ex)
                    {
                        throw new InvalidOperationException("ActiveX component can't create object: '" + progId + "'", ex);
                    }
            }
            if (hasParens) throw new InvalidOperationException("Type mismatch: '" + id + "'");
            return null; // an undeclared variable is Empty
        }

        private static object Arg(object[] args, string id)
        {
            if (args.Length != 1) throw new ArgumentException("Wrong number of arguments or invalid property assignment: '" + id + "'");
            return args[0];
        }

        internal static bool IsIntegral(object v)
        {
            return v == null || v is int || v is long || v is short || v is byte || v is bool;
        }

        internal static object Num(double d, bool integral)
        {
            if (integral && d >= int.MinValue && d <= int.MaxValue) return (int)d;
            return d;
        }

        internal static double ToDouble(object v)
        {
            if (v == null) return 0;
            if (v is bool) return (bool)v ? -1 : 0;
            // Arithmetic on Null therefore throws here, whereas VBScript lets Null propagate, so
            // Null + 1 is Null.
            if (v is DBNull) throw new InvalidCastException("Invalid use of Null");
            var s = v as string;
            if (s != null)
            {
                double d;
                if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                throw new InvalidCastException("Type mismatch: '" + s + "'");
            }
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        internal static long ToLong(object v)
        {
            return (long)Math.Round(ToDouble(v), MidpointRounding.ToEven);
        }

        internal static string ToStr(object v)
        {
            if (v == null || v is DBNull) return "";
            if (v is bool) return (bool)v ? "True" : "False";
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        internal static bool ToBool(object v)
        {
            if (v is bool) return (bool)v;
            if (v == null || v is DBNull) return false;
            var s = v as string;
            if (s != null && (s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase)))
                return s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
            return ToDouble(v) != 0;
        }

        private static bool IsNumber(object v)
        {
            return v is bool || (v != null && !(v is string) && !(v is DBNull) && v is IConvertible && Type.GetTypeCode(v.GetType()) >= TypeCode.SByte && Type.GetTypeCode(v.GetType()) <= TypeCode.Decimal);
        }

        /// <summary> Numbers compare as numbers (a text that reads as a number too), texts as texts. </summary>
        private static int Compare(object l, object r)
        {
            // Null is compared as Empty, so Null = Null is True and Null = 0 is True. In VBScript
            // any comparison with Null gives Null, which If treats as False.
            if (l is DBNull) l = null;
            if (r is DBNull) r = null;
            if (l == null && r == null) return 0;
            if (l == null) l = IsNumber(r) ? (object)0 : "";
            if (r == null) r = IsNumber(l) ? (object)0 : "";
            double a, b;
            if (IsNumber(l) && IsNumber(r)) return ToDouble(l).CompareTo(ToDouble(r));
            if (IsNumber(l) && double.TryParse(ToStr(r).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out b)) return ToDouble(l).CompareTo(b);
            if (IsNumber(r) && double.TryParse(ToStr(l).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out a)) return a.CompareTo(ToDouble(r));
            if (!(l is string || IsNumber(l)) || !(r is string || IsNumber(r))) throw new InvalidCastException("Type mismatch");
            return Math.Sign(string.CompareOrdinal(ToStr(l), ToStr(r)));
        }
    }

    /// <summary> Late-bound members of host objects, by name in any case. </summary>
    internal static class Late
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

        public static object Get(object target, string name, object[] args)
        {
            if (target == null) throw new NullReferenceException("Object required: '" + name + "'");
            Type t = target.GetType();
            var methods = t.GetMethods(Flags).Where(m => !m.IsSpecialName && m.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).ToList();
            if (methods.Count > 0) return Invoke(target, methods, args, name);
            PropertyInfo p = Property(t, name);
            if (p != null)
            {
                ParameterInfo[] idx = p.GetIndexParameters();
                if (idx.Length > 0) return Unwrap(() => p.GetValue(target, Convert(args, idx, name)));
                object v = Unwrap(() => p.GetValue(target, null));
                return args.Length == 0 ? v : GetDefault(v, args);
            }
            FieldInfo fi = t.GetField(name, Flags);
            if (fi != null) return args.Length == 0 ? fi.GetValue(target) : GetDefault(fi.GetValue(target), args);
            throw new MissingMemberException("Object doesn't support this property or method: '" + name + "'");
        }

        public static void Set(object target, string name, object[] args, object value)
        {
            if (target == null) throw new NullReferenceException("Object required: '" + name + "'");
            Type t = target.GetType();
            PropertyInfo p = Property(t, name);
            if (p != null)
            {
                ParameterInfo[] idx = p.GetIndexParameters();
                if (args.Length == 0 && idx.Length == 0) { Unwrap(() => { p.SetValue(target, To(value, p.PropertyType), null); return null; }); return; }
                if (idx.Length == 0) { SetDefault(p.GetValue(target, null), args, value); return; }
                object[] index = Convert(args, idx, name);
                if (p.CanWrite) { Unwrap(() => { p.SetValue(target, To(value, p.PropertyType), index); return null; }); return; }
                SetDefault(p.GetValue(target, index), new object[0], value);
                return;
            }
            FieldInfo fi = t.GetField(name, Flags);
            if (fi != null && args.Length == 0) { fi.SetValue(target, To(value, fi.FieldType)); return; }
            throw new MissingMemberException("Object doesn't support this property or method: '" + name + "'");
        }

        /// <summary> obj(args): the default member (a collection's Item). </summary>
        public static object GetDefault(object target, object[] args)
        {
            return Get(target, DefaultName(target), args);
        }

        /// <summary> obj(args) = value, or obj = value on an item: through the default member. </summary>
        public static void SetDefault(object target, object[] args, object value)
        {
            Set(target, DefaultName(target), args, value);
        }

        private static string DefaultName(object target)
        {
            if (target == null) throw new NullReferenceException("Object required");
            var d = (DefaultMemberAttribute)Attribute.GetCustomAttribute(target.GetType(), typeof(DefaultMemberAttribute));
            if (d == null) throw new MissingMemberException("Object doesn't support this property or method");
            return d.MemberName;
        }

        private static PropertyInfo Property(Type t, string name)
        {
            return t.GetProperties(Flags).FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        private static object Invoke(object target, List<MethodInfo> methods, object[] args, string name)
        {
            foreach (MethodInfo m in methods.OrderBy(x => x.GetParameters().Length))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (args.Length > ps.Length || ps.Skip(args.Length).Any(x => !x.IsOptional)) continue;
                object[] call;
                try { call = Convert(args, ps, name); }
                catch (InvalidCastException) { continue; }
                catch (FormatException) { continue; }
                return Unwrap(() => m.Invoke(target, call));
            }
            throw new ArgumentException("Wrong number of arguments or invalid property assignment: '" + name + "'");
        }

        private static object[] Convert(object[] args, ParameterInfo[] ps, string name)
        {
            var r = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                r[i] = i < args.Length ? To(args[i], ps[i].ParameterType) : (ps[i].DefaultValue is DBNull ? Type.Missing : ps[i].DefaultValue);
            return r;
        }

        private static object To(object v, Type t)
        {
            if (t.IsByRef) t = t.GetElementType();
            if (t == typeof(object) || (v != null && t.IsInstanceOfType(v))) return v;
            Type u = Nullable.GetUnderlyingType(t);
            if (u != null) { if (v == null || v is DBNull) return null; t = u; }
            if (t == typeof(string)) return v is DBNull ? null : VBScriptEngine.ToStr(v);
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(bool)) return VBScriptEngine.ToBool(v);
            if (t.IsEnum) return Enum.ToObject(t, VBScriptEngine.ToLong(v));
            if (t.IsPrimitive || t == typeof(decimal))
                return System.Convert.ChangeType(t == typeof(double) || t == typeof(float) || t == typeof(decimal) ? VBScriptEngine.ToDouble(v) : (object)VBScriptEngine.ToLong(v), t, CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        private static object Unwrap(Func<object> call)
        {
            try { return call(); }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
