// Stands in for SQL Server's client (System.Data.SqlClient) over SQLite: runs T-SQL batches and the stored
// procedures kept in the database (table __Objects, with schemas, roles and table types). Control flow
// (DECLARE, SET, IF, BEGIN…END, TRY…CATCH, RETURN) runs here; each SELECT, INSERT, UPDATE and DELETE is
// translated and run by SQLite with the variables as parameters. Schema dbo maps to plain table names,
// any other schema S to table "S.Name". Values are kept as SQLite integers, reals, text (dates as
// 'yyyy-MM-dd HH:mm:ss.fffffff', GUIDs as text) and blobs, and come back as the T-SQL types imply.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    // Kinds: w word, q [quoted] name, s 'string', n number, v @variable, p punctuation.
    internal sealed record Tok(char Kind, string Text, int Pos)
    {
        internal static readonly Tok None = new('p', "", -1);
        internal bool Is(string text) => Kind is 'w' or 'p' && string.Equals(Text, text, StringComparison.OrdinalIgnoreCase);
        internal bool IsName => Kind is 'w' or 'q';
        internal string Up => Text.ToUpperInvariant();
    }

    // Kinds: block (A), try (A, catch B), if (condition T, A, else B), simple (T).
    internal sealed class Stmt
    {
        internal string Kind;
        internal List<Tok> T;
        internal List<Stmt> A, B;
    }

    internal sealed class Var
    {
        internal string Name, Type, Table;
        internal object Value;
    }

    internal sealed class Proc
    {
        internal readonly List<(string Name, string Type, List<Tok> Default, bool Output)> Params = new();
        internal List<Stmt> Body;
    }

    internal sealed class Parser
    {
        private readonly List<Tok> _t;
        private int _i;

        private Parser(List<Tok> t) => _t = t;

        internal static List<Tok> Lex(string s)
        {
            var r = new List<Tok>();
            for (int i = 0; i < s.Length;)
            {
                char c = s[i], d = i + 1 < s.Length ? s[i + 1] : '\0';
                int start = i;
                if (char.IsWhiteSpace(c)) i++;
                else if (c == '-' && d == '-') i = s.IndexOf('\n', i) is var e && e < 0 ? s.Length : e;
                else if (c == '/' && d == '*') i = s.IndexOf("*/", i + 2, StringComparison.Ordinal) is var e && e < 0 ? s.Length : e + 2;
                else if (c is '[' or '"') r.Add(new Tok('q', Quoted(s, ref i, c == '[' ? ']' : '"'), start));
                else if (c == '\'' || c is 'N' or 'n' && d == '\'')
                {
                    if (c != '\'') i++;
                    r.Add(new Tok('s', Quoted(s, ref i, '\''), start));
                }
                else if (char.IsLetterOrDigit(c) || c is '_' or '@' or '#')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '@' or '#' or '$' || s[i] == '.' && char.IsDigit(c))) i++;
                    r.Add(new Tok(c == '@' ? 'v' : char.IsDigit(c) ? 'n' : 'w', s[start..i], start));
                }
                else
                {
                    i += c == '<' && d is '>' or '=' || c is '>' or '!' && d == '=' ? 2 : 1;
                    r.Add(new Tok('p', s[start..i], start));
                }
            }
            return r;
        }

        private static string Quoted(string s, ref int i, char close)
        {
            var text = new StringBuilder();
            for (int from = i + 1; ;)
            {
                var end = s.IndexOf(close, from);
                if (end < 0) throw new SqlException(105, "Unclosed quotation mark after the character string '" + s[(i + 1)..] + "'.");
                text.Append(s, from, end - from);
                if (end + 1 < s.Length && s[end + 1] == close)
                {
                    text.Append(close);
                    from = end + 2;
                    continue;
                }
                i = end + 1;
                return text.ToString();
            }
        }

        internal static List<Stmt> Parse(List<Tok> t)
        {
            var p = new Parser(t);
            var list = p.List(null);
            return p._i < t.Count ? throw Syntax(t[p._i]) : list;
        }

        internal static SqlException Syntax(Tok t) =>
            new(102, t == null || t.Pos < 0 ? "Incorrect syntax near the end of the batch." : $"Incorrect syntax near '{t.Text}'.");

        internal static Tok Get(List<Tok> t, int i) => i < t.Count ? t[i] : Tok.None;

        private bool Is(string s, int ahead = 0) => Get(_t, _i + ahead).Is(s);

        private void Expect(string s)
        {
            if (!Is(s)) throw Syntax(Get(_t, _i));
            _i++;
        }

        // Statements up to END (END <end> when given) or the end of the batch.
        private List<Stmt> List(string end)
        {
            var list = new List<Stmt>();
            for (; ; )
            {
                while (Is(";")) _i++;
                if (_i >= _t.Count || Is("END") && (end == null || Is(end, 1))) return list;
                list.Add(Statement());
            }
        }

        private Stmt Statement()
        {
            var k = _i < _t.Count ? _t[_i] : throw Syntax(null);
            // BEGIN TRAN and BEGIN TRANSACTION are left to the simple-statement path, where Simple
            // has no case for them and raises Unsupported; SQL Server would open a transaction.
            if (k.Is("BEGIN") && !Is("TRAN", 1) && !Is("TRANSACTION", 1))
            {
                _i++;
                if (!Is("TRY"))
                {
                    var block = List(null);
                    Expect("END");
                    return new Stmt { Kind = "block", A = block };
                }
                _i++;
                var a = List("TRY");
                Expect("END"); Expect("TRY"); Expect("BEGIN"); Expect("CATCH");
                var b = List("CATCH");
                Expect("END"); Expect("CATCH");
                return new Stmt { Kind = "try", A = a, B = b };
            }
            if (k.Is("IF"))
            {
                int start = ++_i;
                Scan("IF");
                var s = new Stmt { Kind = "if", T = _t.GetRange(start, _i - start), A = new() { Statement() } };
                while (Is(";")) _i++;
                if (Is("ELSE"))
                {
                    _i++;
                    s.B = new() { Statement() };
                }
                return s;
            }
            if (k.Is("END") || k.Is("ELSE")) throw Syntax(k);
            int first = _i++;
            // CREATE PROCEDURE takes the rest of the batch.
            if ((k.Is("CREATE") || k.Is("ALTER")) && _t.Skip(first + 1).Take(3).Any(x => x.Is("PROC") || x.Is("PROCEDURE"))) _i = _t.Count;
            else Scan(k.Up);
            return new Stmt { Kind = "simple", T = _t.GetRange(first, _i - first) };
        }

        // Moves to the end of a statement (or an IF condition): ';', or a word that starts the next statement.
        private void Scan(string first)
        {
            for (int depth = 0, cases = 0; _i < _t.Count; _i++)
            {
                var x = _t[_i];
                if (x.Is("(")) depth++;
                else if (x.Is(")")) depth--;
                else if (depth > 0) continue;
                else if (x.Is(";")) return;
                else if (x.Kind != 'w') continue;
                else if (x.Is("CASE")) cases++;
                else if (x.Is("END") && cases > 0) cases--;
                else if (cases == 0 && Ends(x.Up, first, _t[_i - 1].Up)) return;
            }
        }

        /// <summary>
        /// These words only end the statement before them; Simple has no case for WHILE, PRINT,
        /// DROP, MERGE, TRUNCATE or USE, nor for EXEC of a procedure name, so each raises
        /// Unsupported where SQL Server would run it.
        /// </summary>
        private static bool Ends(string word, string first, string previous) => word switch
        {
            "END" or "ELSE" => true,
            _ when first == "GRANT" => word == "GRANT",
            "SELECT" => first != "INSERT" && previous is not ("UNION" or "ALL" or "EXCEPT" or "INTERSECT"),
            "SET" => first != "UPDATE",
            "INSERT" or "UPDATE" or "DELETE" or "DECLARE" or "IF" or "RETURN" or "BEGIN" or "CREATE" or "ALTER" or "GRANT"
                or "EXEC" or "EXECUTE" or "DROP" or "PRINT" or "WHILE" or "MERGE" or "TRUNCATE" or "USE" => true,
            _ => false
        };
    }

    internal sealed class TSql
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
        private const string Now = "(strftime('%Y-%m-%d %H:%M:%f','now','localtime')||'0000')";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly Regex CanonicalDate = new(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{7}$");
        private static readonly HashSet<string> Scalars = new()
        {
            "INT", "SMALLINT", "TINYINT", "BIGINT", "BIT", "NVARCHAR", "VARCHAR", "NCHAR", "CHAR", "NTEXT", "TEXT", "SYSNAME", "XML",
            "DATETIME", "DATETIME2", "DATE", "SMALLDATETIME", "UNIQUEIDENTIFIER", "VARBINARY", "BINARY", "DECIMAL", "NUMERIC",
            "MONEY", "FLOAT", "REAL"
        };
        private static readonly HashSet<string> NotAliases = new()
        {
            "WHERE", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "OUTER", "CROSS", "ON", "ORDER", "GROUP", "HAVING", "UNION",
            "EXCEPT", "INTERSECT", "SET", "VALUES", "SELECT", "WITH"
        };
        // What sys.fn_my_permissions(NULL, 'DATABASE') answers: the one local user holds every permission.
        private static readonly string Permissions = "(SELECT 'database' AS entity_name, '' AS subentity_name, column1 AS permission_name FROM (VALUES "
            + string.Join(", ", new[] { "CREATE TABLE", "CREATE VIEW", "CREATE PROCEDURE", "CREATE FUNCTION", "CREATE RULE", "CREATE DEFAULT",
                "CREATE TYPE", "CREATE SCHEMA", "CREATE ROLE", "BACKUP DATABASE", "REFERENCES", "SELECT", "INSERT", "UPDATE", "DELETE",
                "EXECUTE", "CONNECT", "ALTER", "CONTROL", "TAKE OWNERSHIP", "VIEW DEFINITION", "ALTER ANY SCHEMA", "ALTER ANY ROLE" }
                .Select(p => "('" + p + "')")) + "))";

        private readonly Session _s;
        private readonly Dictionary<string, Var> _vars = new(StringComparer.OrdinalIgnoreCase);
        internal readonly List<ResultSet> Sets;
        internal int Affected = -1, Return;
        private int _rowCount;
        private object _identity;
        private bool _noCount;
        private string _text;
        private HashSet<string> _schemas;

        internal TSql(Session session, List<ResultSet> sets = null)
        {
            _s = session;
            Sets = sets ?? new();
        }

        internal void Execute(SqlCommand cmd)
        {
            // As SqlClient: an input parameter whose Value is null is not sent.
            var sent = cmd.Parameters.Cast<SqlParameter>()
                .Where(p => p.Direction != ParameterDirection.ReturnValue && !(p.Direction == ParameterDirection.Input && p.Value == null)).ToList();
            var temps = new List<string>();
            try
            {
                if (cmd.CommandType == CommandType.StoredProcedure) RunProc(cmd.CommandText, sent, temps);
                else if (cmd.CommandType == CommandType.Text)
                {
                    foreach (var p in sent) Declare(Key(p.ParameterName), p.SqlDbType.ToString().ToUpperInvariant(), Db(p.Value));
                    Batch(cmd.CommandText);
                }
                else throw SqlException.Unsupported("CommandType " + cmd.CommandType);
                foreach (SqlParameter p in cmd.Parameters)
                {
                    if (p.Direction == ParameterDirection.ReturnValue && cmd.CommandType == CommandType.StoredProcedure) p.Value = Return;
                    else if (p.Direction is ParameterDirection.Output or ParameterDirection.InputOutput && _vars.TryGetValue(Key(p.ParameterName), out var v))
                        p.Value = Clr(v.Value, v.Type);
                }
            }
            catch (SqliteException e)
            {
                throw SqlException.From(e);
            }
            finally
            {
                foreach (var temp in temps) NonQuery("DROP TABLE IF EXISTS temp." + Q(temp));
            }
        }

        private void Batch(string text)
        {
            _text = text;
            RunList(Parser.Parse(Parser.Lex(text)));
        }

        private void RunProc(string commandText, List<SqlParameter> sent, List<string> temps)
        {
            int i = 0;
            var name = MapParts(ReadName(Parser.Lex(commandText), ref i));
            var text = Meta("Definition", "P", name) as string ?? throw new SqlException(2812, $"Could not find stored procedure '{name}'.");
            var proc = ParseProc(text);
            foreach (var p in sent)
                if (!proc.Params.Any(q => Same(q.Name, Key(p.ParameterName))))
                    throw new SqlException(8145, $"{Key(p.ParameterName)} is not a parameter for procedure {name}.");
            foreach (var (pname, type, dflt, output) in proc.Params)
            {
                var p = sent.FirstOrDefault(x => Same(Key(x.ParameterName), pname));
                if (p != null && p.Direction != ParameterDirection.Input && !output)
                    throw new SqlException(8162, $"The formal parameter \"{pname}\" was not declared as an OUTPUT parameter, but the actual parameter passed in requested output.");
                if (!Scalars.Contains(Base(type)))
                {
                    TableParameter(pname, type, p?.Value as DataTable);
                    temps.Add(pname);
                    continue;
                }
                var value = p != null ? Db(p.Value)
                    : dflt != null ? Eval(dflt, 0, dflt.Count)
                    : throw new SqlException(201, $"Procedure or function '{name}' expects parameter '{pname}', which was not supplied.");
                Declare(pname, type, value);
            }
            _text = text;
            RunList(proc.Body);
        }

        private static Proc ParseProc(string text)
        {
            var t = Parser.Lex(text);
            int i = 0;
            ReadName(t, ref i);
            var proc = new Proc();
            var paren = Parser.Get(t, i).Is("(");
            if (paren) i++;
            while (Parser.Get(t, i).Kind == 'v')
            {
                var name = t[i++].Text;
                if (Parser.Get(t, i).Is("AS")) i++;
                var type = ReadType(t, ref i);
                List<Tok> dflt = null;
                if (Parser.Get(t, i).Is("="))
                {
                    int start = ++i;
                    for (int depth = 0; i < t.Count && !(depth == 0 && (t[i].Is(",") || t[i].Is("AS") || t[i].Is("OUTPUT") || t[i].Is("OUT") || t[i].Is("READONLY") || t[i].Is(")"))); i++)
                        depth += t[i].Is("(") ? 1 : t[i].Is(")") ? -1 : 0;
                    dflt = t.GetRange(start, i - start);
                }
                var output = false;
                while (Parser.Get(t, i).Is("OUTPUT") || Parser.Get(t, i).Is("OUT") || Parser.Get(t, i).Is("READONLY")) output |= !t[i++].Is("READONLY");
                proc.Params.Add((name, type, dflt, output));
                if (Parser.Get(t, i).Is(",")) i++;
            }
            if (paren && !Parser.Get(t, i++).Is(")") || !Parser.Get(t, i++).Is("AS")) throw Parser.Syntax(Parser.Get(t, i - 1));
            proc.Body = Parser.Parse(t.GetRange(i, t.Count - i));
            return proc;
        }

        // A table-valued parameter becomes a temporary table holding the DataTable's rows (columns by position).
        private void TableParameter(string name, string type, DataTable rows)
        {
            var definition = Meta("Definition", "TT", type) as string ?? throw new SqlException(2715, $"Cannot find data type {type}.");
            var columns = new List<(string Name, string Type)>();
            NonQuery($"CREATE TEMP TABLE {Q(name)} ({TableBody(Parser.Lex(definition), 0, columns)})");
            _vars[name] = new Var { Name = name, Type = type, Table = "temp." + Q(name) };
            foreach (DataRow row in rows?.Rows ?? new DataTable().Rows)
                NonQuery($"INSERT INTO temp.{Q(name)} VALUES ({string.Join(", ", columns.Select((_, k) => "$" + k))})",
                    columns.Select((c, k) => new SqliteParameter("$" + k, Norm(c.Type, Db(row[k])) ?? DBNull.Value)).ToArray());
        }

        private bool RunList(List<Stmt> list)
        {
            foreach (var s in list)
                if (Run(s)) return true;
            return false;
        }

        // True when RETURN ran.
        private bool Run(Stmt s)
        {
            try
            {
                switch (s.Kind)
                {
                    case "block":
                        return RunList(s.A);
                    case "try":
                        try
                        {
                            return RunList(s.A);
                        }
                        catch (SqlException e) when (e.Catchable)
                        {
                            return RunList(s.B);
                        }
                    case "if":
                        var ps = new List<SqliteParameter>();
                        var sql = $"SELECT CASE WHEN {Sql(s.T, 0, s.T.Count, ps)} THEN 1 ELSE 0 END";
                        return Convert.ToInt64(Scalar(sql, ps.ToArray())) == 1 ? Run(s.A[0]) : s.B != null && Run(s.B[0]);
                    default:
                        return Simple(s.T);
                }
            }
            catch (SqliteException e)
            {
                throw SqlException.From(e);
            }
        }

        private bool Simple(List<Tok> t)
        {
            switch (t[0].Kind == 'w' ? t[0].Up : t[0].Text)
            {
                case "SELECT":
                    Select(t);
                    break;
                case "INSERT" or "UPDATE" or "DELETE":
                    Modify(t);
                    break;
                case "DECLARE":
                    DeclareStatement(t);
                    break;
                case "SET" when Parser.Get(t, 1).Kind == 'v' && Parser.Get(t, 2).Is("="):
                    var v = Variable(t[1]);
                    v.Value = Norm(v.Type, Eval(t, 3, t.Count));
                    _rowCount = 1;
                    break;
                // Any ON/OFF option other than NOCOUNT, such as XACT_ABORT or ANSI_NULLS, is
                // accepted and has no effect, whereas SQL Server applies it.
                case "SET" when t.Count == 3 && (t[2].Is("ON") || t[2].Is("OFF")):
                    if (t[1].Is("NOCOUNT")) _noCount = t[2].Is("ON");
                    break;
                // SQLite always takes explicit values for an identity column.
                case "SET" when t[1].Is("IDENTITY_INSERT") && (t[^1].Is("ON") || t[^1].Is("OFF")):
                    // Both settings are no-ops, so an explicit value for an identity column is
                    // taken even with IDENTITY_INSERT OFF, where SQL Server raises an error.
                    break;
                case "RETURN":
                    Return = t.Count > 1 ? Convert.ToInt32(Eval(t, 1, t.Count), Inv) : 0;
                    return true;
                case "CREATE" or "ALTER":
                    Create(t);
                    break;
                // GRANT is accepted and nothing is recorded; SQL Server would store the
                // permission.
                case "GRANT":
                    break;
                case "EXEC" or "EXECUTE" when t.Count == 4 && t[1].Is("(") && t[2].Kind == 's' && t[3].Is(")"):
                    var inner = new TSql(_s, Sets);
                    inner.Batch(t[2].Text);
                    if (inner.Affected >= 0) Affected = Math.Max(Affected, 0) + inner.Affected;
                    break;
                default:
                    throw SqlException.Unsupported(string.Join(" ", t.Take(3).Select(x => x.Text)));
            }
            return false;
        }

        private void Select(List<Tok> t)
        {
            // SQL Server assigns variables from a SELECT list; here that form raises Unsupported
            // and only SET @v = … assigns.
            if (Parser.Get(t, 1).Kind == 'v' && Parser.Get(t, 2).Is("=")) throw SqlException.Unsupported("SELECT @variable = …");
            var types = SelectTypes(t);
            var ps = new List<SqliteParameter>();
            using var cmd = Cmd(Sql(t, 0, t.Count, ps), ps.ToArray());
            using var reader = cmd.ExecuteReader();
            var set = new ResultSet { Names = new string[reader.FieldCount], Types = new string[reader.FieldCount] };
            for (int i = 0; i < reader.FieldCount; i++)
            {
                set.Names[i] = reader.GetName(i);
                var declared = reader.GetDataTypeName(i).ToUpperInvariant();
                set.Types[i] = types?.Length == reader.FieldCount && types[i] != null ? types[i]
                    : declared is "INTEGER" or "REAL" or "TEXT" or "BLOB" ? null : declared;
            }
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                for (int i = 0; i < row.Length; i++) row[i] = Clr(reader.GetValue(i), set.Types[i]);
                set.Rows.Add(row);
            }
            Sets.Add(set);
            _rowCount = set.Rows.Count;
        }

        private void Modify(List<Tok> statement)
        {
            var t = new List<Tok>(statement);
            if (t[0].Is("INSERT") && !Parser.Get(t, 1).Is("INTO")) t.Insert(1, new Tok('w', "INTO", -1));
            if (t[0].Is("DELETE") && !Parser.Get(t, 1).Is("FROM")) t.Insert(1, new Tok('w', "FROM", -1));
            var ps = new List<SqliteParameter>();
            var count = NonQuery(Sql(t, 0, t.Count, ps), ps.ToArray());
            _rowCount = count;
            if (!_noCount) Affected = Math.Max(Affected, 0) + count;
            int i = 2;
            if (t[0].Is("INSERT") && count > 0 && t[2].IsName
                && Scalar("SELECT last_insert_rowid() FROM sqlite_master WHERE type = 'table' AND name = $n COLLATE NOCASE AND sql LIKE '%AUTOINCREMENT%'",
                    new SqliteParameter("$n", MapParts(ReadName(t, ref i)))) is { } id)
                _identity = id;
        }

        private void DeclareStatement(List<Tok> t)
        {
            for (int i = 1; i < t.Count; i++)
            {
                var name = t[i++];
                if (name.Kind != 'v') throw Parser.Syntax(name);
                if (Parser.Get(t, i).Is("AS")) i++;
                // SQL Server allows DECLARE @t TABLE (…); table variables raise Unsupported here,
                // and only table-valued procedure parameters become tables.
                if (Parser.Get(t, i).Is("TABLE")) throw SqlException.Unsupported("table variables");
                var type = ReadType(t, ref i);
                object value = null;
                if (Parser.Get(t, i).Is("="))
                {
                    int start = ++i;
                    for (int depth = 0; i < t.Count && !(depth == 0 && t[i].Is(",")); i++) depth += t[i].Is("(") ? 1 : t[i].Is(")") ? -1 : 0;
                    value = Eval(t, start, i);
                }
                if (_vars.ContainsKey(name.Text)) throw new SqlException(134, $"The variable name '{name.Text}' has already been declared.");
                Declare(name.Text, type, value);
                if (i < t.Count && !t[i].Is(",")) throw Parser.Syntax(t[i]);
            }
        }

        private void Declare(string name, string type, object value) => _vars[name] = new Var { Name = name, Type = type, Value = Norm(type, value) };

        private Var Variable(Tok t) =>
            _vars.TryGetValue(t.Text, out var v) ? v : throw new SqlException(137, $"Must declare the scalar variable \"{t.Text}\".");

        private void Create(List<Tok> t)
        {
            int i = 1;
            var replace = t[0].Is("ALTER");
            if (t[1].Is("OR") && Parser.Get(t, 2).Is("ALTER"))
            {
                replace = true;
                i = 3;
            }
            var what = Parser.Get(t, i++).Up;
            // ALTER of anything but a procedure raises Unsupported; SQL Server also supports ALTER
            // TABLE, ALTER SCHEMA and ALTER ROLE.
            if (t[0].Is("ALTER") && what is not ("PROC" or "PROCEDURE")) throw SqlException.Unsupported("ALTER " + what);
            int start = i;
            var name = MapParts(ReadName(t, ref i));
            switch (what)
            {
                case "DATABASE":
                    var path = Session.PathOf(_s.Server, name);
                    if (File.Exists(path)) throw new SqlException(1801, $"Database '{name}' already exists. Choose a different database name.");
                    Session.Create(path);
                    break;
                case "SCHEMA":
                    AddObject("SCHEMA", name, null, false, 2714, $"There is already an object named '{name}' in the database.");
                    _schemas = null;
                    break;
                case "ROLE":
                    AddObject("ROLE", name, null, false, 15023, $"User, group, or role '{name}' already exists in the current database.");
                    break;
                case "TYPE":
                    // Only table types can be created; SQL Server also accepts alias types such as
                    // CREATE TYPE Name FROM NVARCHAR(50).
                    if (!Parser.Get(t, i).Is("AS") || !Parser.Get(t, i + 1).Is("TABLE") || !Parser.Get(t, i + 2).Is("(")) throw SqlException.Unsupported("CREATE TYPE other than AS TABLE");
                    TableBody(t, i + 2, null);
                    AddObject("TT", name, _text.Substring(t[i + 2].Pos, t[^1].Pos + 1 - t[i + 2].Pos), false, 219, $"The type '{name}' already exists, or you do not have permission to create it.");
                    break;
                case "TABLE":
                    // A #name table is created here as an ordinary table in the database, not in
                    // tempdb as SQL Server creates a local temporary table.
                    NonQuery($"CREATE TABLE {Q(name)} ({TableBody(t, i, null)})");
                    break;
                case "PROC" or "PROCEDURE":
                    var definition = _text.Substring(t[start].Pos);
                    ParseProc(definition);
                    AddObject("P", name, definition, replace, 2714, $"There is already an object named '{name}' in the database.");
                    break;
                default:
                    throw SqlException.Unsupported(t[0].Text + " " + what);
            }
        }

        private void AddObject(string kind, string name, string definition, bool replace, int number, string message)
        {
            if (!replace && Meta("rowid", kind, name) != null) throw new SqlException(number, message);
            NonQuery("INSERT OR REPLACE INTO __Objects (Kind, Name, Definition) VALUES ($k, $n, $d)",
                new SqliteParameter("$k", kind), new SqliteParameter("$n", name), new SqliteParameter("$d", (object)definition ?? DBNull.Value));
        }

        private object Meta(string column, string kind, string name) =>
            Scalar($"SELECT {column} FROM __Objects WHERE Kind = $k AND Name = $n", new SqliteParameter("$k", kind), new SqliteParameter("$n", name));

        // The column list of CREATE TABLE / CREATE TYPE … AS TABLE, t[open] being its '('.
        // An IDENTITY column becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT.
        private string TableBody(List<Tok> t, int open, List<(string Name, string Type)> columns)
        {
            var parts = new List<string>();
            string identity = null;
            var elements = Split(t, open, out var close);
            if (close != t.Count - 1) throw Parser.Syntax(t[close + 1]);
            foreach (var e in elements)
            {
                if (e.Count == 0) throw Parser.Syntax(t[close]);
                if (e[0].Kind == 'w' && e[0].Up is "CONSTRAINT" or "PRIMARY" or "FOREIGN" or "UNIQUE" or "CHECK")
                {
                    var keys = e.SkipWhile(x => !x.Is("PRIMARY")).SkipWhile(x => !x.Is("(")).TakeWhile(x => !x.Is(")"))
                        .Where(x => x.IsName && !x.Is("ASC") && !x.Is("DESC")).ToList();
                    if (identity == null || keys.Count != 1 || !Same(keys[0].Text, identity)) parts.Add(Sql(e, 0, e.Count, null));
                    continue;
                }
                int i = 1;
                var type = ReadType(e, ref i);
                columns?.Add((e[0].Text, type));
                var isIdentity = e.Any(x => x.Is("IDENTITY"));
                var rest = new List<Tok>();
                for (; i < e.Count; i++)
                {
                    if (e[i].Is("IDENTITY") && Parser.Get(e, i + 1).Is("("))
                        while (!e[i].Is(")")) i++;
                    else if (!(isIdentity && (e[i].Is("IDENTITY") || e[i].Is("PRIMARY") || e[i].Is("KEY")))) rest.Add(e[i]);
                }
                if (isIdentity) identity = e[0].Text;
                // IDENTITY(seed, increment) is skipped above, so numbering follows SQLite's
                // AUTOINCREMENT from 1 in steps of 1; SQL Server honours the given seed and
                // increment, e.g. IDENTITY(100, 5) gives 100, 105, 110.
                var declared = isIdentity ? "INTEGER PRIMARY KEY AUTOINCREMENT"
                    : Regex.Replace(type, @"\(MAX\)", "", RegexOptions.IgnoreCase)
                      + (Base(type) is "NVARCHAR" or "VARCHAR" or "NCHAR" or "CHAR" or "NTEXT" or "TEXT" or "SYSNAME" or "XML" or "UNIQUEIDENTIFIER" ? " COLLATE NOCASE" : "");
                parts.Add($"{Q(e[0].Text)} {declared} {Sql(rest, 0, rest.Count, null)}");
            }
            return string.Join(", ", parts);
        }

        // Translates T-SQL tokens to SQLite; variables become parameters added to ps (none allowed when ps is null).
        private string Sql(List<Tok> t, int from, int to, List<SqliteParameter> ps)
        {
            var sql = new StringBuilder();
            var casts = new Stack<int>();
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                var k = t[i];
                var next = i + 1 < to ? t[i + 1] : Tok.None;
                var s = k.Text;
                switch (k.Kind)
                {
                    case 's':
                        s = "'" + k.Text.Replace("'", "''") + "'";
                        break;
                    case 'v':
                        s = VariableSql(k, ps);
                        break;
                    case 'p':
                        if (k.Is("(")) depth++;
                        else if (k.Is(")"))
                        {
                            if (casts.Count > 0 && casts.Peek() == depth) casts.Pop();
                            depth--;
                        }
                        break;
                    case 'q':
                        s = NameSql(t, ref i, to);
                        break;
                    default:
                        // Among these cases, TOP raises Unsupported, though SQL Server accepts it,
                        // and CLUSTERED and NONCLUSTERED are dropped, so the kind of index asked
                        // for is not kept.
                        if (next.Is(".")) s = NameSql(t, ref i, to);
                        else if (k.Is("ISNULL") && next.Is("(")) s = "IFNULL";
                        else if (k.Is("CLUSTERED") || k.Is("NONCLUSTERED")) s = "";
                        else if (k.Is("TOP")) throw SqlException.Unsupported("TOP");
                        else if (k.Is("CAST") && next.Is("(")) casts.Push(depth + 1);
                        else if (k.Is("AS") && casts.Count > 0 && casts.Peek() == depth)
                        {
                            i++;
                            s = "AS " + Affinity(ReadType(t, ref i));
                            i--;
                        }
                        else if (next.Is("(") && Function(k.Up, t, ref i) is { } f) s = f;
                        break;
                }
                sql.Append(s).Append(' ');
            }
            return sql.ToString();
        }

        private string VariableSql(Tok k, List<SqliteParameter> ps)
        {
            // Only @@ROWCOUNT is known here; @@IDENTITY, @@ERROR, @@TRANCOUNT and the other system
            // functions SQL Server provides raise Unsupported.
            if (k.Text.StartsWith("@@")) return k.Up == "@@ROWCOUNT" ? _rowCount.ToString(Inv) : throw SqlException.Unsupported(k.Text);
            var v = Variable(k);
            if (v.Table != null) return v.Table;
            if (ps == null) throw Parser.Syntax(k);
            if (!ps.Any(p => p.ParameterName == v.Name)) ps.Add(new SqliteParameter(v.Name, v.Value ?? DBNull.Value));
            return v.Name;
        }

        // A name, possibly schema.table or alias.column or schema.table.column; i ends on its last part.
        private string NameSql(List<Tok> t, ref int i, int to)
        {
            int start = i;
            var parts = ReadName(t, ref i);
            i--;
            if (parts.Count == 2 && Same(parts[0], "sys") && Same(parts[1], "fn_my_permissions") && Parser.Get(t, i + 1).Is("("))
            {
                Split(t, i + 1, out i);
                return Permissions;
            }
            if (parts.Count == 3) return Q(Map(parts[0], parts[1])) + "." + Q(parts[2]);
            if (parts.Count != 2 || !IsSchema(parts[0])) return string.Join(".", parts.Select(Q));
            var name = Map(parts[0], parts[1]);
            var next = i + 1 < to ? t[i + 1] : Tok.None;
            // FROM [Logging].[LogEntry] keeps LogEntry as the name its columns are qualified with.
            return name.Contains('.') && start > 0 && (t[start - 1].Is("FROM") || t[start - 1].Is("JOIN"))
                && !(next.Is("AS") || next.Kind == 'q' || next.Kind == 'w' && !NotAliases.Contains(next.Up))
                ? Q(name) + " AS " + Q(parts[1]) : Q(name);
        }

        private string Function(string name, List<Tok> t, ref int i)
        {
            // Only these built-in functions are rewritten, and only with literal string arguments,
            // so OBJECT_ID(@name) raises Unsupported; SQL Server takes any expression.
            if (name is not ("GETDATE" or "SCOPE_IDENTITY" or "DB_NAME" or "SERVERPROPERTY" or "OBJECT_ID" or "SCHEMA_ID" or "TYPE_ID" or "DATABASE_PRINCIPAL_ID"))
                return null;
            var args = Split(t, i + 1, out i).Where(a => a.Count > 0)
                .Select(a => a.Count == 1 && a[0].Kind == 's' ? a[0].Text : throw SqlException.Unsupported(name + " with an argument other than a literal")).ToList();
            // SERVERPROPERTY answers only ProductMajorVersion; any other property gives NULL,
            // though SQL Server knows many more.
            return name switch
            {
                "GETDATE" => Now,
                "SCOPE_IDENTITY" => Literal(_identity),
                "DB_NAME" => Literal(_s.Catalog),
                "SERVERPROPERTY" => Literal(args.Count == 1 && Same(args[0], "ProductMajorVersion") ? Session.MajorVersion : null),
                _ => Literal(args.Count == 0 ? null : ObjectId(name, args[0], args.Count > 1 ? args[1] : null))
            };
        }

        private object ObjectId(string function, string text, string type)
        {
            int i = 0;
            var name = MapParts(ReadName(Parser.Lex(text), ref i));
            // Ids other than dbo's are SQLite rowids, so they differ from SQL Server's; TYPE_ID
            // gives 1 for every built-in type where SQL Server gives each its own (56 for int),
            // OBJECT_ID finds only tables (U) and procedures (P), and DATABASE_PRINCIPAL_ID only
            // roles, not users such as dbo.
            return function switch
            {
                "SCHEMA_ID" => Same(name, "dbo") ? 1 : Meta("rowid", "SCHEMA", name),
                "DATABASE_PRINCIPAL_ID" => Meta("rowid", "ROLE", name),
                "TYPE_ID" => Scalars.Contains(name.ToUpperInvariant()) ? 1 : Meta("rowid", "TT", name),
                _ => (type == null || Same(type, "U")
                        ? Scalar("SELECT rowid FROM sqlite_master WHERE type = 'table' AND name = $n COLLATE NOCASE", new SqliteParameter("$n", name))
                        : null)
                    ?? (type == null || Same(type, "P") ? Meta("rowid", "P", name) : null)
            };
        }

        // The T-SQL type of each select-list expression the column's declared type cannot tell (null: by value).
        private string[] SelectTypes(List<Tok> t)
        {
            int i = Parser.Get(t, 1).Is("DISTINCT") || Parser.Get(t, 1).Is("ALL") ? 2 : 1;
            var items = new List<List<Tok>> { new() };
            for (int depth = 0; i < t.Count; i++)
            {
                var x = t[i];
                if (x.Is("(")) depth++;
                else if (x.Is(")")) depth--;
                else if (depth == 0 && (x.Is("FROM") || x.Is("WHERE") || x.Is("UNION") || x.Is("ORDER") || x.Is("GROUP"))) break;
                if (depth == 0 && x.Is(",")) items.Add(new());
                else items[^1].Add(x);
            }
            if (items.Any(e => e.Count > 0 && e[^1].Is("*"))) return null;
            return items.Select(e =>
            {
                int n = e.Count;
                if (n >= 3 && e[n - 2].Is("AS")) n -= 2;
                else if (n >= 2 && e[n - 1].IsName && !e[n - 2].Is(".")) n--;
                return TypeOf(e.GetRange(0, n));
            }).ToArray();
        }

        private string TypeOf(List<Tok> e)
        {
            if (e.Count == 0) return null;
            var f = e[0];
            if (e.Count == 1)
                return f.Kind switch
                {
                    'n' => f.Text.Contains('.') ? "DECIMAL" : "INT",
                    's' => "NVARCHAR",
                    'v' => f.Up == "@@ROWCOUNT" ? "INT" : _vars.TryGetValue(f.Text, out var v) ? v.Type : null,
                    _ => null
                };
            if (f.Is("-") && e.Count == 2) return TypeOf(e.GetRange(1, 1));
            if (!f.Is("(") && !Parser.Get(e, 1).Is("(")) return null;
            var args = Split(e, f.Is("(") ? 0 : 1, out var close);
            if (close != e.Count - 1) return null;
            if (f.Is("(")) return args.Count == 1 ? TypeOf(args[0]) : null;
            switch (f.Up)
            {
                case "CAST":
                    int a = args[0].FindLastIndex(x => x.Is("AS")) + 1;
                    return a > 0 ? ReadType(args[0], ref a) : null;
                case "ISNULL" or "COALESCE":
                    return args.Select(TypeOf).FirstOrDefault(x => x != null);
                case "GETDATE":
                    return "DATETIME";
                case "DB_NAME" or "SERVERPROPERTY":
                    return "NVARCHAR";
                case "COUNT" or "OBJECT_ID" or "SCHEMA_ID" or "TYPE_ID" or "DATABASE_PRINCIPAL_ID":
                    return "INT";
                case "SCOPE_IDENTITY":
                    return "DECIMAL";
                default:
                    return null;
            }
        }

        private bool IsSchema(string name)
        {
            if (_schemas == null)
            {
                _schemas = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "dbo" };
                using var cmd = Cmd("SELECT Name FROM __Objects WHERE Kind = 'SCHEMA'");
                using var reader = cmd.ExecuteReader();
                while (reader.Read()) _schemas.Add(reader.GetString(0));
            }
            return _schemas.Contains(name);
        }

        private object Eval(List<Tok> t, int from, int to)
        {
            var ps = new List<SqliteParameter>();
            return Scalar("SELECT " + Sql(t, from, to, ps), ps.ToArray());
        }

        private SqliteCommand Cmd(string sql, params SqliteParameter[] ps)
        {
            var cmd = _s.Db.CreateCommand();
            cmd.Transaction = _s.Tx;
            cmd.CommandText = sql;
            cmd.Parameters.AddRange(ps);
            return cmd;
        }

        private object Scalar(string sql, params SqliteParameter[] ps)
        {
            using var cmd = Cmd(sql, ps);
            var value = cmd.ExecuteScalar();
            return value is DBNull ? null : value;
        }

        private int NonQuery(string sql, params SqliteParameter[] ps)
        {
            using var cmd = Cmd(sql, ps);
            return cmd.ExecuteNonQuery();
        }

        // The elements between t[open] = '(' and its ')', split on top-level commas.
        private static List<List<Tok>> Split(List<Tok> t, int open, out int close)
        {
            var items = new List<List<Tok>> { new() };
            for (int i = open, depth = 0; i < t.Count; i++)
            {
                var x = t[i];
                if (x.Is("(") && depth++ == 0) continue;
                if (x.Is(")") && --depth == 0)
                {
                    close = i;
                    return items;
                }
                if (x.Is(",") && depth == 1) items.Add(new());
                else items[^1].Add(x);
            }
            throw Parser.Syntax(null);
        }

        private static List<string> ReadName(List<Tok> t, ref int i)
        {
            if (!Parser.Get(t, i).IsName) throw Parser.Syntax(Parser.Get(t, i));
            var parts = new List<string> { t[i++].Text };
            while (Parser.Get(t, i).Is(".") && Parser.Get(t, i + 1).IsName)
            {
                parts.Add(t[i + 1].Text);
                i += 2;
            }
            return parts;
        }

        // A type: NVARCHAR(100), INT, DECIMAL(10,2), or a table type's name (mapped).
        private static string ReadType(List<Tok> t, ref int i)
        {
            var parts = ReadName(t, ref i);
            var type = parts.Count > 1 ? MapParts(parts) : parts[0].ToUpperInvariant();
            if (!Parser.Get(t, i).Is("(")) return type;
            var args = Split(t, i, out i);
            i++;
            return type + "(" + string.Join(",", args.Select(a => string.Concat(a.Select(x => x.Text)))) + ")";
        }

        private static string Map(string schema, string name) => Same(schema, "dbo") ? name : schema + "." + name;

        private static string MapParts(List<string> parts) => parts.Count == 1 ? parts[0] : Map(parts[^2], parts[^1]);

        private static string Base(string type) => type.Split('(')[0].ToUpperInvariant();

        private static string Affinity(string type) => Base(type) switch
        {
            "INT" or "SMALLINT" or "TINYINT" or "BIGINT" or "BIT" => "INTEGER",
            "DECIMAL" or "NUMERIC" or "MONEY" or "FLOAT" or "REAL" => "REAL",
            "VARBINARY" or "BINARY" => "BLOB",
            _ => "TEXT"
        };

        private static string Key(string parameterName) => parameterName.StartsWith('@') ? parameterName : "@" + parameterName;

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        private static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        private static string Literal(object value) => value switch
        {
            null => "NULL",
            string s => "'" + s.Replace("'", "''") + "'",
            _ => Convert.ToString(value, Inv)
        };

        // .NET value → SQLite value.
        private static object Db(object value) => value switch
        {
            null or DBNull => null,
            bool b => b ? 1L : 0L,
            DateTime d => d.ToString(DateFormat, Inv),
            Guid g => g.ToString(),
            string or byte[] or long or double => value,
            Enum or byte or sbyte or short or ushort or int or uint => Convert.ToInt64(value, Inv),
            float or decimal => Convert.ToDouble(value, Inv),
            _ => Convert.ToString(value, Inv)
        };

        // SQLite value → the .NET value of T-SQL type (by the value itself when the type is unknown); NULL → DBNull.
        private static object Clr(object value, string type)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            try
            {
                return (type == null ? "" : Base(type)) switch
                {
                    "INT" => Convert.ToInt32(value, Inv),
                    "SMALLINT" => Convert.ToInt16(value, Inv),
                    "TINYINT" => Convert.ToByte(value, Inv),
                    "BIGINT" => Convert.ToInt64(value, Inv),
                    "BIT" => Convert.ToInt64(value, Inv) != 0,
                    "DATETIME" or "DATETIME2" or "DATE" or "SMALLDATETIME" => value as DateTime? ?? Date(Convert.ToString(value, Inv)),
                    "UNIQUEIDENTIFIER" => Guid.Parse(Convert.ToString(value, Inv)),
                    "VARBINARY" or "BINARY" => (byte[])value,
                    "DECIMAL" or "NUMERIC" or "MONEY" => Convert.ToDecimal(value, Inv),
                    "FLOAT" => Convert.ToDouble(value, Inv),
                    "REAL" => Convert.ToSingle(value, Inv),
                    "NVARCHAR" or "VARCHAR" or "NCHAR" or "CHAR" or "NTEXT" or "TEXT" or "SYSNAME" or "XML" => Convert.ToString(value, Inv),
                    _ => value switch
                    {
                        long l when l is >= int.MinValue and <= int.MaxValue => (int)l,
                        string s when CanonicalDate.IsMatch(s) => Date(s),
                        _ => value
                    }
                };
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
            {
                throw new SqlException(245, $"Conversion failed when converting the value '{value}' to data type {type}.");
            }
        }

        private static DateTime Date(string s) =>
            DateTime.TryParseExact(s, DateFormat, Inv, DateTimeStyles.None, out var d) ? d : DateTime.Parse(s, Inv);

        private static object Norm(string type, object value) => type == null ? value : Db(Clr(value, type));
    }
}
