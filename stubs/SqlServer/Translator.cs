// Stand-in for Microsoft SQL Server: turns the T-SQL that the project's SQL uses into SQLite's form
// (N'' literals, GETDATE/GETUTCDATE, TOP n, ISNULL, LEN, string +, CAST/CONVERT to datetime, dbo.,
// (MAX) lengths, case-insensitive text columns as in SQL Server's default collation, 'True'/'False'
// compared with a bit column as 1/0, CREATE TRIGGER ... AFTER INSERT AS over the inserted rows).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Valnoria.Stubs.SqlServer
{
    public enum TokenKind { Word, Number, String, Ident, Punct, Space, Comment }

    public sealed class Token
    {
        public TokenKind Kind;
        public string Text;
        public Token(TokenKind kind, string text) { Kind = kind; Text = text; }
        public bool Is(string word) => Kind == TokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsPunct(string p) => Kind == TokenKind.Punct && Text == p;
        public override string ToString() => Text;
    }

    public sealed class Statement
    {
        public List<Token> Tokens;
        /// <summary>Upper-case first words, for recognising SET, BEGIN TRAN, EXEC and the like.</summary>
        public string[] Head;
        public string Sql;
    }

    public static class Translator
    {
        public static List<Token> Tokenize(string sql)
        {
            var list = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                    list.Add(new Token(TokenKind.Space, sql.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    list.Add(new Token(TokenKind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    list.Add(new Token(TokenKind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < sql.Length && sql[i + 1] == '\'') { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                    string text = sql.Substring(start, i - start);
                    if (text[0] != '\'') text = text.Substring(1); // N'...' is a plain literal in SQLite
                    list.Add(new Token(TokenKind.String, text));
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == close)
                        {
                            if (i + 1 < sql.Length && sql[i + 1] == close) { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                    list.Add(new Token(TokenKind.Ident, sql.Substring(start, i - start)));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '.')) i++;
                    list.Add(new Token(TokenKind.Number, sql.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Token(TokenKind.Word, sql.Substring(start, i - start)));
                }
                else
                {
                    string two = i + 1 < sql.Length ? sql.Substring(i, 2) : null;
                    if (two == "<>" || two == ">=" || two == "<=" || two == "!=" || two == "||") { list.Add(new Token(TokenKind.Punct, two)); i += 2; }
                    else { list.Add(new Token(TokenKind.Punct, c.ToString())); i++; }
                }
            }
            return list;
        }

        /// <summary>Splits a batch at its semicolons and translates each statement.</summary>
        public static List<Statement> Translate(string batch)
        {
            var result = new List<Statement>();
            var current = new List<Token>();
            foreach (var t in Tokenize(batch))
            {
                // Statements are split only at semicolons, so a trigger body of several statements
                // is cut after its first one and "; END" is added to that piece alone; in SQL
                // Server the body runs to the end of the batch.
                if (t.IsPunct(";")) { Add(result, current); current = new List<Token>(); }
                else current.Add(t);
            }
            Add(result, current);
            return result;
        }

        private static void Add(List<Statement> result, List<Token> tokens)
        {
            var words = tokens.Where(t => t.Kind != TokenKind.Space && t.Kind != TokenKind.Comment).ToList();
            if (words.Count == 0) return;
            var st = new Statement
            {
                Tokens = words,
                Head = words.Take(3).Select(t => t.Text.ToUpperInvariant()).ToArray(),
            };
            st.Sql = Rewrite(tokens);
            result.Add(st);
        }

        private static int NextSolid(List<Token> t, int i)
        {
            i++;
            while (i < t.Count && (t[i].Kind == TokenKind.Space || t[i].Kind == TokenKind.Comment)) i++;
            return i;
        }

        private static int PrevSolid(List<Token> t, int i)
        {
            i--;
            while (i >= 0 && (t[i].Kind == TokenKind.Space || t[i].Kind == TokenKind.Comment)) i--;
            return i;
        }

        private static int MatchParen(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsPunct("(")) depth++;
                else if (t[i].IsPunct(")") && --depth == 0) return i;
            }
            return -1;
        }

        private static readonly HashSet<string> TextTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "NVARCHAR", "VARCHAR", "NCHAR", "CHAR", "NTEXT", "TEXT" };
        private static readonly HashSet<string> DateTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "DATETIME", "SMALLDATETIME", "DATETIME2", "DATE" };

        private static string Rewrite(List<Token> input)
        {
            var t = new List<Token>(input);
            bool createTable = false;
            {
                int a = NextSolid(t, -1), b = a < t.Count ? NextSolid(t, a) : t.Count;
                createTable = a < t.Count && b < t.Count && t[a].Is("CREATE") && t[b].Is("TABLE");
            }
            bool trigger = false;
            {
                // CREATE TRIGGER name ON table AFTER INSERT AS statement: SQLite's form is
                // CREATE TRIGGER name AFTER INSERT ON table FOR EACH ROW BEGIN statement; END.
                int a = NextSolid(t, -1), b = a < t.Count ? NextSolid(t, a) : t.Count;
                if (b < t.Count && t[a].Is("CREATE") && t[b].Is("TRIGGER"))
                {
                    int name = NextSolid(t, b), on = NextSolid(t, name), table = NextSolid(t, on), asAt = table;
                    while (asAt < t.Count && !t[asAt].Is("AS")) asAt++;
                    string events = string.Concat(t.Skip(table + 1).Take(asAt - table - 1)).Trim();
                    string head = "CREATE TRIGGER " + t[name].Text + " " + events + " ON " + t[table].Text + " FOR EACH ROW BEGIN ";
                    t.RemoveRange(a, asAt - a + 1);
                    t.Insert(a, new Token(TokenKind.Word, head));
                    t.Add(new Token(TokenKind.Word, "; END"));
                    trigger = true;
                }
            }
            string limit = null;
            bool assigning = false; // inside an UPDATE's SET list, where = assigns

            for (int i = 0; i < t.Count; i++)
            {
                var tok = t[i];
                if (tok.Is("SET")) assigning = PrevSolid(t, i) >= 0;
                else if (tok.Is("WHERE") || tok.Is("FROM")) assigning = false;
                if (tok.Kind == TokenKind.String && !assigning && (string.Equals(tok.Text, "'True'", StringComparison.OrdinalIgnoreCase) || string.Equals(tok.Text, "'False'", StringComparison.OrdinalIgnoreCase)))
                {
                    // SQL Server compares a bit column with 'True'/'False' as with 1/0; a text column
                    // still compares with the text.
                    int p = PrevSolid(t, i);
                    if (p >= 0 && (t[p].IsPunct("=") || t[p].IsPunct("<>") || t[p].IsPunct("!=")))
                    {
                        string bit = string.Equals(tok.Text, "'True'", StringComparison.OrdinalIgnoreCase) ? "1" : "0";
                        // With a text column, SQLite applies the column's text affinity to the 1
                        // or 0, so a text value of '1' or '0' also matches here, which SQL
                        // Server's comparison with 'True' or 'False' would not match.
                        t[p] = new Token(TokenKind.Word, t[p].IsPunct("=") ? " IN " : " NOT IN ");
                        t[i] = new Token(TokenKind.Word, "(" + tok.Text + ", " + bit + ")");
                    }
                }
                else if (tok.Kind == TokenKind.Word)
                {
                    int n = NextSolid(t, i);
                    bool call = n < t.Count && t[n].IsPunct("(");
                    if ((tok.Is("GETDATE") || tok.Is("GETUTCDATE") || tok.Is("SYSDATETIME") || tok.Is("SYSUTCDATETIME")) && call)
                    {
                        int close = MatchParen(t, n);
                        bool utc = tok.Text.ToUpperInvariant().Contains("UTC");
                        // The result is text with three decimals of seconds, not a datetime value,
                        // and it compares as text; SYSDATETIME also keeps fewer decimals here than
                        // SQL Server's seven.
                        t[i] = new Token(TokenKind.Word, utc ? "strftime('%Y-%m-%d %H:%M:%f','now')" : "strftime('%Y-%m-%d %H:%M:%f','now','localtime')");
                        t.RemoveRange(i + 1, close - i);
                    }
                    else if (tok.Is("ISNULL") && call) t[i] = new Token(TokenKind.Word, "IFNULL");
                    else if (tok.Is("LEN") && call) t[i] = new Token(TokenKind.Word, "LENGTH");
                    else if (tok.Is("NEWID") && call) t[i] = new Token(TokenKind.Word, "tsql_newid");
                    else if (tok.Is("SCOPE_IDENTITY") && call) t[i] = new Token(TokenKind.Word, "last_insert_rowid");
                    else if (tok.Is("@@IDENTITY")) t[i] = new Token(TokenKind.Word, "last_insert_rowid()");
                    else if ((tok.Is("CAST") || tok.Is("CONVERT")) && call)
                    {
                        int close = MatchParen(t, n);
                        if (close > 0) RewriteDateCast(t, i, n, close);
                    }
                    else if (trigger && tok.Is("inserted"))
                    {
                        // The inserted rows: the row the trigger fires for, its columns NEW.column.
                        t[i] = new Token(TokenKind.Word, n < t.Count && t[n].IsPunct(".") ? "NEW" : "(SELECT 1)");
                    }
                    else if (tok.Is("dbo") && n < t.Count && t[n].IsPunct("."))
                    {
                        t.RemoveRange(i, n - i + 1);
                        i--;
                    }
                    else if (tok.Is("TOP"))
                    {
                        int p = PrevSolid(t, i);
                        if (p >= 0 && (t[p].Is("SELECT") || t[p].Is("DISTINCT")))
                        {
                            int end = n;
                            string count;
                            if (n < t.Count && t[n].IsPunct("(")) { end = MatchParen(t, n); count = string.Concat(t.Skip(n + 1).Take(end - n - 1)); }
                            else count = t[n].Text;
                            limit = count.Trim();
                            t.RemoveRange(i, end - i + 1);
                            i--;
                        }
                    }
                    else if (createTable && DateTypes.Contains(tok.Text))
                    {
                        // A date column takes only values that read as a date in SQL Server's range,
                        // as a SQL Server datetime column does.
                        int col = PrevSolid(t, i);
                        if (col >= 0 && (t[col].Kind == TokenKind.Ident || t[col].Kind == TokenKind.Word))
                            t.Insert(i + 1, new Token(TokenKind.Word, " CHECK (" + t[col].Text + " IS NULL OR tsql_datetime(" + t[col].Text + ") IS NOT NULL)"));
                    }
                    else if (createTable && TextTypes.Contains(tok.Text))
                    {
                        int after = i;
                        if (n < t.Count && t[n].IsPunct("(")) after = MatchParen(t, n);
                        // NOCASE folds only ASCII letters, so non-ASCII letters still compare by
                        // case here, unlike in SQL Server's default collation.
                        t.Insert(after + 1, new Token(TokenKind.Word, " COLLATE NOCASE"));
                    }
                    else if (tok.Is("MAX") && !call)
                    {
                        int p = PrevSolid(t, i);
                        if (p >= 0 && t[p].IsPunct("(") && n < t.Count && t[n].IsPunct(")"))
                            t[i] = new Token(TokenKind.Number, "2147483647");
                    }
                }
                else if (tok.Kind == TokenKind.Ident && string.Equals(tok.Text, "[dbo]", StringComparison.OrdinalIgnoreCase))
                {
                    int n = NextSolid(t, i);
                    if (n < t.Count && t[n].IsPunct(".")) { t.RemoveRange(i, n - i + 1); i--; }
                }
                else if (tok.IsPunct("+"))
                {
                    int p = PrevSolid(t, i), n = NextSolid(t, i);
                    // Only a + next to a string literal becomes ||, so two text columns joined
                    // with + stay an addition in SQLite, where SQL Server would concatenate them.
                    if ((p >= 0 && t[p].Kind == TokenKind.String) || (n < t.Count && t[n].Kind == TokenKind.String))
                        t[i] = new Token(TokenKind.Punct, "||");
                }
            }

            var sb = new StringBuilder();
            foreach (var tok in t) sb.Append(tok.Text);
            if (limit != null) sb.Append(" LIMIT ").Append(limit);
            return sb.ToString();
        }

        /// <summary>
        /// CAST(x AS datetime) and CONVERT(datetime, x[, style]) become tsql_datetime(x), which reads
        /// the value as SQL Server would and gives the sortable text form in which dates are kept.
        /// </summary>
        private static void RewriteDateCast(List<Token> t, int fn, int open, int close)
        {
            if (t[fn].Is("CAST"))
            {
                int depth = 0, asAt = -1;
                for (int k = open + 1; k < close; k++)
                {
                    if (t[k].IsPunct("(")) depth++;
                    else if (t[k].IsPunct(")")) depth--;
                    else if (depth == 0 && t[k].Is("AS")) asAt = k;
                }
                if (asAt < 0) return;
                int typeAt = NextSolid(t, asAt);
                if (typeAt >= close || !DateTypes.Contains(t[typeAt].Text)) return;
                t.RemoveRange(asAt, close - asAt);
                t[fn] = new Token(TokenKind.Word, "tsql_datetime");
            }
            else
            {
                int typeAt = NextSolid(t, open);
                if (typeAt >= close || !DateTypes.Contains(t[typeAt].Text)) return;
                int comma = NextSolid(t, typeAt);
                if (comma >= close || !t[comma].IsPunct(",")) return;
                int depth = 0, styleComma = -1;
                for (int k = comma + 1; k < close; k++)
                {
                    if (t[k].IsPunct("(")) depth++;
                    else if (t[k].IsPunct(")")) depth--;
                    else if (depth == 0 && t[k].IsPunct(",")) { styleComma = k; break; }
                }
                if (styleComma > 0) t.RemoveRange(styleComma, close - styleComma);
                t.RemoveRange(open + 1, comma - open);
                t[fn] = new Token(TokenKind.Word, "tsql_datetime");
            }
        }
    }
}
