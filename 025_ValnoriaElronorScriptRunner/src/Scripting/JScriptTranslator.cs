/*
 * Rewrites a typed, class-based script into JavaScript by editing a token list in place rather
 * than building a tree. Tokenize splits the source into tokens. Translate walks only the code
 * tokens through the index list _code, blanking imports, modifiers, type annotations and method
 * keywords. It then emits the class declarations first and everything else after them. Word and
 * Sym read each token's Original text, so later steps still see tokens that earlier ones blanked
 * or renamed. FreeWords has content only after Translate.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Valnoria.Scripting
{
    /// <summary>
    /// Turns a JScript .NET script (imports, typed variables and parameters, classes whose
    /// methods are written with "function") into plain JavaScript that the engine runs.
    /// Imports are collected into Imports; class declarations move to the front of the script, as
    /// JScript .NET declares them before any statement runs.
    /// </summary>
    internal class JScriptTranslator
    {
        /// <summary>
        /// Space and Comment tokens stay in the output but are left out of _code, so every
        /// position-based check skips them.
        /// </summary>
        private enum Kind { Word, Number, Text, Space, Comment, Symbol }

        /// <summary>
        /// Text is what goes to the output and starts equal to Original; Blank empties Text and
        /// sets Dropped, and a constructor gets Text "constructor" while Original keeps the class
        /// name.
        /// </summary>
        private class Token
        {
            public Kind Kind;
            public string Text;
            public readonly string Original;
            public bool Dropped;
            public Token(Kind kind, string text) { Kind = kind; Text = text; Original = text; }
        }

        /// <summary>
        /// A modifier is blanked only when a word follows, so "public class A" loses "public" while
        /// "final = 1" stays as it is.
        /// </summary>
        private static readonly string[] Modifiers = { "public", "private", "protected", "internal", "final", "expando", "hide", "override" };

        private readonly List<Token> _tokens = new List<Token>();
        /// <summary>
        /// Indices into _tokens of the code tokens in order; every position passed to Word, Sym,
        /// Blank or Match indexes this list, not _tokens.
        /// </summary>
        private readonly List<int> _code = new List<int>();
        private readonly List<string> _imports = new List<string>();

        public List<string> Imports
        {
            get { return _imports; }
        }

        /// <summary>
        /// The words of the script that stand alone (not after a '.'), the names a global or an
        /// imported type may have to supply.
        /// </summary>
        public List<string> FreeWords
        {
            get
            {
                List<string> words = new List<string>();
                for (int i = 0; i < _code.Count; i++)
                {
                    Token t = _tokens[_code[i]];
                    // One entry per word in order of first use; keywords such as if or var count
                    // too unless blanked, and Length in s.Length is left out.
                    if (t.Kind == Kind.Word && !t.Dropped && (i == 0 || Sym(i - 1) != ".") && !words.Contains(t.Original))
                        words.Add(t.Original);
                }
                return words;
            }
        }

        public string Translate(string script)
        {
            // Each instance handles one script: _tokens, _code and _imports are filled here and
            // never cleared, so a second call adds to them.
            Tokenize(script);
            for (int i = 0; i < _tokens.Count; i++)
                if (_tokens[i].Kind != Kind.Space && _tokens[i].Kind != Kind.Comment) _code.Add(i);

            StringBuilder classes = new StringBuilder();
            List<KeyValuePair<int, int>> classRanges = new List<KeyValuePair<int, int>>();
            for (int c = 0; c < _code.Count; c++)
            {
                string word = Word(c);
                // An import counts only at the start or after ';' or '}'; the tokens up to ';'
                // join without spaces, so "import System . IO;" adds "System.IO", and the
                // statement with its ';' is blanked.
                if (word == "import" && (c == 0 || Sym(c - 1) == ";" || Sym(c - 1) == "}"))
                {
                    int end = c + 1;
                    StringBuilder ns = new StringBuilder();
                    while (end < _code.Count && Sym(end) != ";") ns.Append(_tokens[_code[end++]].Text);
                    _imports.Add(ns.ToString());
                    Blank(c, end);
                    c = end;
                }
                else if (Array.IndexOf(Modifiers, word) >= 0 && c + 1 < _code.Count && _tokens[_code[c + 1]].Kind == Kind.Word)
                {
                    Blank(c, c);
                }
                else if (word == "var" || word == "const")
                {
                    // The type sits two code tokens after the keyword, so var x : int = 5 becomes
                    // var x = 5, spacing aside.
                    if (c + 2 < _code.Count && Sym(c + 2) == ":") DropType(c + 2);
                }
                else if (word == "function")
                {
                    TranslateFunctionHeader(c);
                }
                else if (word == "class" && c + 1 < _code.Count)
                {
                    // The body is the first '{' after the keyword; the outer loop still walks into
                    // it afterwards, so its function headers and typed vars are treated as
                    // elsewhere.
                    int open = c;
                    while (open < _code.Count && Sym(open) != "{") open++;
                    int close = Match(open);
                    TranslateClassBody(Word(c + 1), open, close);
                    classRanges.Add(new KeyValuePair<int, int>(c, close));
                }
            }

            StringBuilder js = new StringBuilder();
            foreach (KeyValuePair<int, int> range in classRanges)
            {
                // Code positions become raw token indices here, so spaces and comments inside a
                // class move with it; the old spot keeps only its whitespace.
                for (int t = _code[range.Key]; t <= _code[range.Value]; t++)
                {
                    classes.Append(_tokens[t].Text);
                    _tokens[t].Text = _tokens[t].Kind == Kind.Space ? _tokens[t].Text : "";
                }
                classes.Append("\n");
            }
            js.Append(classes.ToString());
            foreach (Token t in _tokens) js.Append(t.Text);
            return js.ToString();
        }

        private void TranslateFunctionHeader(int c)
        {
            int open = c + 1;
            while (open < _code.Count && Sym(open) != "(") open++;
            int close = Match(open);
            int depth = 0;
            // Depth is 1 directly inside the parentheses, where a ':' after a word is a parameter
            // type; one inside '[...]' is at depth 2 and stays. E.g. function add(a : int, b :
            // int) : int loses both parameter types here and its return type below.
            for (int p = open; p < close; p++)
            {
                string s = Sym(p);
                if (s == "(" || s == "[") depth++;
                else if (s == ")" || s == "]") depth--;
                else if (s == ":" && depth == 1 && _tokens[_code[p - 1]].Kind == Kind.Word) DropType(p);
            }
            if (close + 1 < _code.Count && Sym(close + 1) == ":") DropType(close + 1);
        }

        private void TranslateClassBody(string className, int open, int close)
        {
            int depth = 0;
            for (int b = open; b < close; b++)
            {
                string s = Sym(b);
                if (s == "{") depth++;
                else if (s == "}") depth--;
                else if (depth == 1 && Word(b) == "function")
                {
                    int name = b + 1;
                    // "function get Name()" becomes "get Name()"; only the function keyword is
                    // blanked, and the accessor name is what gets compared with the class name.
                    if ((Word(name) == "get" || Word(name) == "set") && _tokens[_code[name + 1]].Kind == Kind.Word) name++;
                    // A method named like the class becomes the constructor: in class Point,
                    // function Point(x) is emitted as constructor(x).
                    if (Word(name) == className) _tokens[_code[name]].Text = "constructor";
                    Blank(b, b);
                }
                else if (depth == 1 && Word(b) == "var")
                {
                    // The keyword is blanked but its Original stays var, so the outer loop still
                    // drops the type: var n : int = 0 in a class body becomes n = 0, spacing
                    // aside.
                    Blank(b, b);
                }
            }
        }

        /// <summary>Blanks the ':' at the given code position and the type name after it.</summary>
        private void DropType(int colon)
        {
            int end = colon + 1;
            // A qualified type such as System.String takes its word-dot pairs and an array type
            // such as int[][] its '[]' pairs, so the whole type goes; otherwise only the one token
            // after the ':' is blanked with it.
            if (end < _code.Count && _tokens[_code[end]].Kind == Kind.Word)
            {
                while (end + 2 < _code.Count && Sym(end + 1) == "." && _tokens[_code[end + 2]].Kind == Kind.Word) end += 2;
                while (end + 2 < _code.Count && Sym(end + 1) == "[" && Sym(end + 2) == "]") end += 2;
            }
            Blank(colon, end);
        }

        private void Blank(int from, int to)
        {
            for (int c = from; c <= to && c < _code.Count; c++)
            {
                _tokens[_code[c]].Text = "";
                _tokens[_code[c]].Dropped = true;
            }
        }

        /// <summary>
        /// Counts only the given bracket kind; brackets in strings and comments are in their own
        /// tokens and never counted. Throws FormatException when the script ends first.
        /// </summary>
        private int Match(int open)
        {
            string o = Sym(open);
            string e = o == "(" ? ")" : o == "[" ? "]" : "}";
            int depth = 0;
            for (int c = open; c < _code.Count; c++)
            {
                if (Sym(c) == o) depth++;
                else if (Sym(c) == e && --depth == 0) return c;
            }
            throw new FormatException("No closing '" + e + "' for the '" + o + "' in the script.");
        }

        private string Word(int c)
        {
            if (c < 0 || c >= _code.Count) return null;
            Token t = _tokens[_code[c]];
            return t.Kind == Kind.Word ? t.Original : null;
        }

        private string Sym(int c)
        {
            if (c < 0 || c >= _code.Count) return null;
            Token t = _tokens[_code[c]];
            return t.Kind == Kind.Symbol ? t.Original : null;
        }

        private void Tokenize(string s)
        {
            int i = 0;
            while (i < s.Length)
            {
                char ch = s[i];
                int start = i;
                Kind kind;
                if (char.IsWhiteSpace(ch))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    kind = Kind.Space;
                }
                else if (ch == '/' && i + 1 < s.Length && s[i + 1] == '/')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    kind = Kind.Comment;
                }
                else if (ch == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int end = s.IndexOf("*/", i + 2);
                    i = end < 0 ? s.Length : end + 2;
                    kind = Kind.Comment;
                }
                else if (ch == '"' || ch == '\'')
                {
                    i++;
                    while (i < s.Length && s[i] != ch)
                        i += s[i] == '\\' ? 2 : 1;
                    i = Math.Min(i + 1, s.Length);
                    kind = Kind.Text;
                }
                else if (char.IsLetter(ch) || ch == '_' || ch == '$')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '$')) i++;
                    kind = Kind.Word;
                }
                else if (char.IsDigit(ch))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    kind = Kind.Number;
                }
                else
                {
                    i++;
                    kind = Kind.Symbol;
                }
                // Every character lands in exactly one token, so joining all Text values before
                // any blanking gives back the script.
                _tokens.Add(new Token(kind, s.Substring(start, i - start)));
            }
        }
    }
}
