// Stand-in for Microsoft SQL Server (stubs/SqlServer): turns the T-SQL that the project's own
// SQL uses into PostgreSQL statements. It splits a batch into statements (T-SQL needs no
// semicolons), and rewrites only what PostgreSQL reads otherwise: [brackets], N'..', db..table
// and dbo. prefixes, INSERT without INTO, DELETE without FROM, isnull, len, getdate(),
// convert(type, x[, style]), TOP n, the T-SQL type names in DDL and casts, IDENTITY, table.column
// targets in UPDATE .. SET, and INSERT T VALUES without a column list over an identity column.
// String + string, string-number comparison and the legacy sysdatabases/sysprocesses views are defined in PostgreSQL
// (see Setup.sql), KILL is run as pg_terminate_backend.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum Tok { Word, Quoted, String, Number, Param, Punct, Space }

    class Token
    {
        public Tok Kind;
        public string Text;
        public Token(Tok k, string t) { Kind = k; Text = t; }
        public bool Is(string word) => (Kind == Tok.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase)) || (Kind == Tok.Punct && Text == word);
        public string Lower => Text.ToLowerInvariant();
        public override string ToString() => Text;
    }

    /// <summary>One T-SQL statement of a batch, in tokens (spaces and comments dropped).</summary>
    class Statement
    {
        public List<Token> Tokens = new List<Token>();
        public string FirstWord => Tokens.Count > 0 && Tokens[0].Kind == Tok.Word ? Tokens[0].Lower : "";
        public override string ToString() => TSql.Join(Tokens);
    }

    static class TSql
    {
        public static List<Token> Lex(string sql)
        {
            var list = new List<Token>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                int s = i;
                if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(sql[i])) i++; list.Add(new Token(Tok.Space, " ")); continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; list.Add(new Token(Tok.Space, " ")); continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*') { int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; list.Add(new Token(Tok.Space, " ")); continue; }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Token(Tok.String, sb.ToString()));
                    continue;
                }
                // A ]] inside brackets, T-SQL's escaped ], ends the name at the first ] here.
                if (c == '[') { int e = sql.IndexOf(']', i); if (e < 0) e = n - 1; list.Add(new Token(Tok.Quoted, sql.Substring(i + 1, e - i - 1))); i = e + 1; continue; }
                if (c == '"') { int e = sql.IndexOf('"', i + 1); if (e < 0) e = n - 1; list.Add(new Token(Tok.Quoted, sql.Substring(i + 1, e - i - 1))); i = e + 1; continue; }
                if (c == '@') { i++; while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++; list.Add(new Token(Tok.Param, sql.Substring(s, i - s))); continue; }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+')) { i += 2; while (i < n && char.IsDigit(sql[i])) i++; }
                    list.Add(new Token(Tok.Number, sql.Substring(s, i - s)));
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Token(Tok.Word, sql.Substring(s, i - s)));
                    continue;
                }
                string two = i + 1 < n ? sql.Substring(i, 2) : null;
                if (two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "!<" || two == "!>" || two == "::" || two == "||")
                { list.Add(new Token(Tok.Punct, two)); i += 2; continue; }
                list.Add(new Token(Tok.Punct, c.ToString()));
                i++;
            }
            return list;
        }

        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "insert", "update", "delete", "exec", "execute", "kill", "create", "drop", "truncate", "alter", "declare", "print", "use", "commit", "rollback", "grant" };

        /// <summary>Splits a batch into statements at ';' and at the words that begin a statement.</summary>
        public static List<Statement> Split(string sql)
        {
            var result = new List<Statement>();
            var cur = new Statement();
            int depth = 0;
            bool setSeen = false, valuesSeen = false;
            foreach (var t in Lex(sql))
            {
                if (t.Kind == Tok.Space) continue;
                if (t.Is(";") && depth == 0) { Flush(); continue; }
                if (t.Is("(")) depth++;
                if (t.Is(")")) depth--;
                if (depth == 0 && t.Kind == Tok.Word && cur.Tokens.Count > 0 && StartsHere(t)) Flush();
                if (t.Is("set")) setSeen = true;
                if (t.Is("values")) valuesSeen = true;
                cur.Tokens.Add(t);
                if (cur.FirstWord == "create" && (t.Is("procedure") || t.Is("proc")) && cur.Tokens.Count == 2) { depth = -100000; } // the rest of the batch is the body
            }
            Flush();
            return result;

            bool StartsHere(Token t)
            {
                string first = cur.FirstWord;
                var prev = cur.Tokens[cur.Tokens.Count - 1];
                if (t.Is("begin")) return !(prev.Is("begin") || first == "begin");
                if (t.Is("tran") || t.Is("transaction")) return false;
                if (Starters.Contains(t.Text)) return true;
                if (t.Is("set"))
                    return !(first == "update" && !setSeen);
                if (t.Is("select"))
                {
                    if (prev.Is("union") || prev.Is("all") || prev.Is("except") || prev.Is("intersect")) return false;
                    if (first == "insert" && !valuesSeen && !cur.Tokens.Any(x => x.Is("select"))) return false;
                    return true;
                }
                return false;
            }

            void Flush()
            {
                if (cur.Tokens.Count > 0) result.Add(cur);
                cur = new Statement();
                depth = 0; setSeen = false; valuesSeen = false;
            }
        }

        /// <summary>PostgreSQL reserved words: a bracketed name that is one stays quoted (lower case, as the schema made it).</summary>
        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "all","analyse","analyze","and","any","array","as","asc","asymmetric","both","case","cast","check","collate","column","constraint",
            "create","current_catalog","current_date","current_role","current_time","current_timestamp","current_user","default","deferrable",
            "desc","distinct","do","else","end","except","false","fetch","for","foreign","from","grant","group","having","in","initially",
            "intersect","into","lateral","leading","limit","localtime","localtimestamp","not","null","offset","on","only","or","order","placing",
            "primary","references","returning","select","session_user","some","symmetric","table","then","to","trailing","true","union","unique",
            "user","using","variadic","when","where","window","with","authorization","binary","collation","concurrently","cross","current_schema",
            "freeze","full","ilike","inner","is","isnull","join","left","like","natural","notnull","outer","overlaps","right","similar","tablesample","verbose"
        };

        /// <summary>
        /// Some mappings widen the range. bit and tinyint become smallint, so values outside 0..1
        /// or 0..255 are stored where SQL Server rejects them. datetime keeps hundredths of a
        /// second rather than SQL Server's .000/.003/.007 steps.
        /// </summary>
        static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["datetime"] = "timestamp(2)", ["smalldatetime"] = "timestamp(0)", ["datetime2"] = "timestamp", ["nvarchar"] = "varchar", ["nchar"] = "char",
            ["ntext"] = "text", ["image"] = "bytea", ["varbinary"] = "bytea", ["tinyint"] = "smallint", ["bit"] = "smallint",
            ["money"] = "numeric(19,4)", ["smallmoney"] = "numeric(10,4)", ["uniqueidentifier"] = "uuid", ["float"] = "float8", ["sysname"] = "varchar(128)",
        };

        /// <summary>Rewrites one statement for PostgreSQL. insertColumns gives the non-identity columns of a table that has an identity column (else null).</summary>
        public static string ToPostgres(Statement st, Func<string, string[]> insertColumns)
        {
            var t = new List<Token>(st.Tokens);
            string first = st.FirstWord;
            bool ddl = first == "create" || first == "alter";

            // db..table, db.dbo.table, dbo.table: the name alone.
            for (int i = 0; i < t.Count; i++)
            {
                if (IsName(t[i]) && i + 2 < t.Count && t[i + 1].Is(".") && t[i + 2].Is(".")) { t.RemoveRange(i, 3); i--; continue; }
                if (IsName(t[i]) && t[i].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < t.Count && t[i + 1].Is(".")) { t.RemoveRange(i, 2); i--; continue; }
                if (IsName(t[i]) && i + 4 < t.Count && t[i + 1].Is(".") && IsName(t[i + 2]) && t[i + 2].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && t[i + 3].Is("."))
                { t.RemoveRange(i, 4); i--; }
            }

            // These rewrites differ from T-SQL in type and timing. coalesce takes its type from
            // all its arguments, where ISNULL keeps the first one's. length counts the trailing
            // blanks of varchar that LEN drops. localtimestamp is the transaction's start time,
            // fixed for the whole transaction, where GETDATE reads the clock at each statement.
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Kind == Tok.Quoted)
                    t[i] = Reserved.Contains(k.Text) || k.Text.Any(ch => !(char.IsLetterOrDigit(ch) || ch == '_'))
                        ? new Token(Tok.Word, "\"" + k.Text.ToLowerInvariant().Replace("\"", "\"\"") + "\"")
                        : new Token(Tok.Word, k.Text);
                else if (k.Is("isnull") && Next(t, i).Is("(")) t[i] = new Token(Tok.Word, "coalesce");
                else if (k.Is("len") && Next(t, i).Is("(")) t[i] = new Token(Tok.Word, "length");
                else if (k.Is("getdate") && Next(t, i).Is("(") && i + 2 < t.Count && t[i + 2].Is(")")) { t.RemoveRange(i, 3); t.Insert(i, new Token(Tok.Word, "localtimestamp")); }
                else if (k.Is("convert") && Next(t, i).Is("(")) ConvertToCast(t, i);
                else if (k.Kind == Tok.Word && Types.TryGetValue(k.Text, out var pg) && (InCast(t, i) || (ddl && IsName(Prev(t, i)) && (Prev(t, i - 1).Is("(") || Prev(t, i - 1).Is(","))))) t[i] = new Token(Tok.Word, pg);
                else if (k.Is("identity") && ddl)
                {
                    int e = i + 1;
                    if (e < t.Count && t[e].Is("(")) { while (e < t.Count && !t[e].Is(")")) e++; e++; }
                    t.RemoveRange(i, e - i);
                    t.Insert(i, new Token(Tok.Word, "generated by default as identity"));
                }
            }
            // COUNT(..) is int in SQL Server (bigint in PostgreSQL).
            for (int i = 0; i < t.Count; i++)
                if (t[i].Is("count") && Next(t, i).Is("("))
                {
                    int e = i + 1, depth = 0;
                    do { if (t[e].Is("(")) depth++; else if (t[e].Is(")")) depth--; e++; } while (depth > 0 && e < t.Count);
                    t.Insert(e, new Token(Tok.Punct, "::int"));
                }
            // varchar(max) -> text
            for (int i = 0; i + 3 < t.Count; i++)
                if (t[i].Is("varchar") && t[i + 1].Is("(") && t[i + 2].Is("max") && t[i + 3].Is(")")) { t.RemoveRange(i, 4); t.Insert(i, new Token(Tok.Word, "text")); }

            if (first == "insert" && t.Count > 1 && !t[1].Is("into")) t.Insert(1, new Token(Tok.Word, "into"));
            if (first == "delete" && t.Count > 1 && !t[1].Is("from")) t.Insert(1, new Token(Tok.Word, "from"));

            // INSERT INTO T VALUES (...) over a table with an identity column: name the other columns.
            if (first == "insert" && t.Count > 3 && t[3].Is("values") && insertColumns != null)
            {
                var cols = insertColumns(t[2].Text);
                if (cols != null) t.Insert(3, new Token(Tok.Word, "(" + string.Join(",", cols) + ")"));
            }

            // UPDATE T SET T.col = ...: PostgreSQL takes the column name alone.
            if (first == "update")
            {
                int depth = 0; bool inSet = false;
                for (int i = 0; i < t.Count; i++)
                {
                    if (t[i].Is("(")) depth++; else if (t[i].Is(")")) depth--;
                    if (depth != 0) continue;
                    if (t[i].Is("set")) inSet = true;
                    else if (t[i].Is("where") || t[i].Is("from")) inSet = false;
                    else if (inSet && (Prev(t, i).Is("set") || Prev(t, i).Is(",")) && IsName(t[i]) && Next(t, i).Is(".") && i + 3 < t.Count && t[i + 3].Is("="))
                        t.RemoveRange(i, 2);
                }
            }

            // SELECT [DISTINCT] TOP n ...: LIMIT n at the end.
            if (first == "select")
            {
                int at = t.Count > 1 && t[1].Is("distinct") ? 2 : 1;
                // Only TOP followed by a literal number in a SELECT is rewritten. TOP (n), TOP n
                // PERCENT and TOP in UPDATE or DELETE go to PostgreSQL unchanged.
                if (t.Count > at + 1 && t[at].Is("top") && t[at + 1].Kind == Tok.Number)
                {
                    string n = t[at + 1].Text;
                    t.RemoveRange(at, 2);
                    t.Add(new Token(Tok.Word, "limit " + n));
                }
            }
            if ((first == "begin" || first == "commit" || first == "rollback") && t.Count > 1 && (t[1].Is("tran") || t[1].Is("transaction"))) t.RemoveRange(1, t.Count - 1);
            return Join(t);
        }

        static bool IsName(Token k) => k.Kind == Tok.Word || k.Kind == Tok.Quoted;
        static Token Next(List<Token> t, int i) => i + 1 < t.Count ? t[i + 1] : new Token(Tok.Space, " ");
        static Token Prev(List<Token> t, int i) => i > 0 ? t[i - 1] : new Token(Tok.Space, " ");
        static bool InCast(List<Token> t, int i) => Prev(t, i).Is("as") || Prev(t, i).Is("::");

        /// <summary>convert(type, expr [, style]) -> cast(expr as type).</summary>
        static void ConvertToCast(List<Token> t, int i)
        {
            int depth = 0, firstComma = -1, secondComma = -1, close = -1;
            for (int j = i + 1; j < t.Count; j++)
            {
                if (t[j].Is("(")) depth++;
                else if (t[j].Is(")")) { depth--; if (depth == 0) { close = j; break; } }
                else if (t[j].Is(",") && depth == 1) { if (firstComma < 0) firstComma = j; else if (secondComma < 0) secondComma = j; }
            }
            if (firstComma < 0 || close < 0) return;
            var type = t.GetRange(i + 2, firstComma - i - 2);
            // The style argument is dropped. convert(varchar, d, 120) and other styled date or
            // number conversions give PostgreSQL's default text, not the SQL Server style.
            int exprEnd = secondComma > 0 ? secondComma : close;
            var expr = t.GetRange(firstComma + 1, exprEnd - firstComma - 1);
            var repl = new List<Token> { new Token(Tok.Word, "cast"), new Token(Tok.Punct, "(") };
            repl.AddRange(expr);
            repl.Add(new Token(Tok.Word, "as"));
            repl.AddRange(type);
            repl.Add(new Token(Tok.Punct, ")"));
            t.RemoveRange(i, close - i + 1);
            t.InsertRange(i, repl);
        }

        public static string Join(IEnumerable<Token> tokens)
        {
            var sb = new StringBuilder();
            Token prev = null;
            foreach (var k in tokens)
            {
                if (prev != null && !(k.Is(".") || prev.Is(".") || k.Is(",") || k.Is(")") || prev.Is("("))) sb.Append(' ');
                sb.Append(k.Kind == Tok.String ? "'" + k.Text.Replace("'", "''") + "'" : k.Kind == Tok.Quoted ? "\"" + k.Text + "\"" : k.Text);
                prev = k;
            }
            return sb.ToString();
        }
    }
}
