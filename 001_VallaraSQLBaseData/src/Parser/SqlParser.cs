using System;
using System.Collections.Generic;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.Parser
{
    /// <summary>
    /// Reads a command text with <see cref="SalToken"/>: its statement type, its bind variables
    /// (a name may go on with .member and [index] parts), and the INTO list of a SELECT, which is
    /// taken out of the statement sent to the server.
    /// </summary>
    internal class SqlParser
    {
        /// <summary>
        /// Fills <paramref name="binds"/> with the bind names in order, without their ':' ("" for
        /// a '?'), <paramref name="intos"/> with the INTO variables, <paramref name="parameterNames"/>
        /// with the distinct bind names of the procedure body when one is given, else of the text,
        /// and <paramref name="statement"/> with the text less its INTO clause.
        /// </summary>
        public void Parse(ref string sql, ref List<string> intos, ref List<string> binds, ref List<string> parameterNames,
                          ref string statement, ref SQLType type, string procedureBody)
        {
            intos = new List<string>();
            binds = new List<string>();
            string text = sql ?? string.Empty;
            List<SalToken> tokens = Tokens(text);

            type = tokens.Count == 0 ? SQLType.Comment : TypeOf(tokens[0].Text.ToUpperInvariant());
            int intoStart = -1, intoEnd = -1;
            int depth = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                SalToken token = tokens[i];
                if (token.TokenType == TokenType.TokenOperator)
                {
                    depth += token.Text == "(" ? 1 : token.Text == ")" ? -1 : 0;
                }
                else if (type == SQLType.Query && depth == 0 && intoStart < 0 && IsWord(token, "INTO"))
                {
                    intoStart = token.Offset;
                    // The INTO list: binds separated by commas.
                    for (i++; i < tokens.Count && IsBind(tokens[i]); i++)
                    {
                        intos.Add(tokens[i].Text.Substring(1));
                        intoEnd = tokens[i].Offset + tokens[i].Text.Length;
                        if (i + 1 < tokens.Count && tokens[i + 1].Text == ",")
                            i++;
                        else
                            break;
                    }
                }
                else if (IsBind(token))
                {
                    binds.Add(token.Text.Substring(1));
                }
                else if (token.Text == "?")
                {
                    binds.Add(string.Empty);
                }
            }

            statement = (intoEnd > intoStart && intoStart >= 0)
                ? text.Substring(0, intoStart).TrimEnd() + " " + text.Substring(intoEnd).TrimStart()
                : text;
            statement = statement.Trim();

            var names = procedureBody == null ? binds : BindsOf(procedureBody);
            parameterNames = new List<string>();
            foreach (string name in names)
            {
                if (name.Length > 0 && !parameterNames.Exists(n => String.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                    parameterNames.Add(name);
            }
        }

        private static List<string> BindsOf(string text)
        {
            var result = new List<string>();
            foreach (SalToken token in Tokens(text))
            {
                if (IsBind(token))
                    result.Add(token.Text.Substring(1));
            }
            return result;
        }

        private static bool IsBind(SalToken token)
        {
            return token.TokenType == TokenType.TokenIdentifier && token.Text.Length > 1 && token.Text[0] == ':';
        }

        private static bool IsWord(SalToken token, string word)
        {
            return token.TokenType == TokenType.TokenIdentifier && String.Equals(token.Text, word, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The tokens of the text; blanks and comments (-- to the line end, /* */) are skipped, and
        /// a character the tokenizer does not know stands as an operator of its own.
        /// </summary>
        private static List<SalToken> Tokens(string text)
        {
            var tokens = new List<SalToken>();
            int pos = 0;
            while (pos < text.Length)
            {
                char c = text[pos];
                if (Char.IsWhiteSpace(c))
                {
                    pos++;
                    continue;
                }
                if (c == '-' && pos + 1 < text.Length && text[pos + 1] == '-')
                {
                    int end = text.IndexOf('\n', pos);
                    pos = end < 0 ? text.Length : end + 1;
                    continue;
                }
                if (c == '/' && pos + 1 < text.Length && text[pos + 1] == '*')
                {
                    int end = text.IndexOf("*/", pos + 2, StringComparison.Ordinal);
                    pos = end < 0 ? text.Length : end + 2;
                    continue;
                }
                var token = new SalToken();
                int next = pos;
                if (!token.Tokenize(ref text, pos, ref next, true) || next <= pos)
                {
                    token.TokenType = TokenType.TokenOperator;
                    token.Text = text.Substring(pos, 1);
                    token.Offset = pos;
                    next = pos + 1;
                }
                if (IsBind(token))
                {
                    // A bind names a variable of the program: it goes on through .member and
                    // [index] parts, as in :cDok_p[nCount_f].nDokID_i.
                    next = NameEnd(text, next);
                    token.Text = text.Substring(pos, next - pos);
                }
                if (token.TokenType != TokenType.TokenComment)
                {
                    // Literal texts lose their quotes; the offset and the next position keep the span.
                    if (token.TokenType == TokenType.TokenLiteral)
                        token.Text = text.Substring(pos, next - pos);
                    tokens.Add(token);
                }
                pos = next;
            }
            return tokens;
        }

        private static int NameEnd(string text, int pos)
        {
            while (pos + 1 < text.Length)
            {
                if (text[pos] == '.' && (Char.IsLetter(text[pos + 1]) || text[pos + 1] == '_'))
                {
                    pos++;
                    while (pos < text.Length && (Char.IsLetterOrDigit(text[pos]) || "_#$@".IndexOf(text[pos]) >= 0))
                        pos++;
                }
                else if (text[pos] == '[')
                {
                    int end = text.IndexOf(']', pos);
                    if (end < 0)
                        break;
                    pos = end + 1;
                }
                else
                {
                    break;
                }
            }
            return pos;
        }

        private static SQLType TypeOf(string verb)
        {
            switch (verb)
            {
                case "SELECT":
                case "WITH":
                    return SQLType.Query;
                case "INSERT":
                case "UPDATE":
                case "DELETE":
                    return SQLType.DML;
                case "CREATE":
                case "DROP":
                case "ALTER":
                case "GRANT":
                case "REVOKE":
                case "COMMENT":
                case "LABEL":
                    return SQLType.DDL;
                case "EXECUTE":
                case "EXEC":
                case "RETRIEVE":
                case "PROCEDURE":
                    return SQLType.Procedure;
                case "STORE":
                    return SQLType.Store;
                case "ERASE":
                    return SQLType.Erase;
                case "COMMIT":
                case "ROLLBACK":
                case "SAVEPOINT":
                    return SQLType.Transact;
                case "LOAD":
                case "UNLOAD":
                    return SQLType.LoadUnload;
                default:
                    return SQLType.DML;
            }
        }
    }
}
