// Part of the stand-in for the SQLBase database server (see Program.cs).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SQLBaseServer
{
    /// <summary>
    /// The items of a SELECT's list, and the type of an item that is an expression (SQLite knows
    /// declared types of plain columns only).
    /// </summary>
    internal static class SelectList
    {
        /// <summary>The top-level items between SELECT [DISTINCT|ALL] and FROM; <paramref name="from"/> is the rest from FROM on.</summary>
        public static List<string> Items(string sql, out string from)
        {
            var items = new List<string>();
            from = string.Empty;
            Match select = Regex.Match(sql, @"^\s*SELECT\s+(?:DISTINCT\s+|ALL\s+)?", RegexOptions.IgnoreCase);
            if (!select.Success)
                return items;
            int depth = 0, start = select.Length;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '"')
                {
                    int end = sql.IndexOf(c, i + 1);
                    i = end < 0 ? sql.Length : end;
                }
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && c == ',')
                {
                    items.Add(sql.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                else if (depth == 0 && IsWordAt(sql, i, "FROM"))
                {
                    items.Add(sql.Substring(start, i - start).Trim());
                    from = sql.Substring(i);
                    return items;
                }
            }
            items.Add(sql.Substring(start).Trim());
            return items;
        }

        private static bool IsWordAt(string sql, int i, string word)
        {
            return string.Compare(sql, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                && (i == 0 || !char.IsLetterOrDigit(sql[i - 1]) && sql[i - 1] != '_')
                && (i + word.Length >= sql.Length || !char.IsLetterOrDigit(sql[i + word.Length]) && sql[i + word.Length] != '_');
        }

        private static readonly Regex Call = new Regex(@"^@?(\w+)\s*\((.*)\)$", RegexOptions.Singleline);
        private static readonly Regex Alias = new Regex(@"^(.*?)\s+(?:AS\s+)?[A-Za-z_][\w#$]*$", RegexOptions.Singleline | RegexOptions.IgnoreCase);

        /// <summary>
        /// The type of an expression: text for literals, concatenations and text functions, the
        /// first typed argument for @NULLVALUE, @IF, MIN and MAX, dates for the system dates, a
        /// number for the rest; a plain column is asked of <paramref name="declaredType"/>.
        /// </summary>
        public static ColumnType Infer(string expression, Func<string, ColumnType> declaredType)
        {
            string e = StripAlias(expression.Trim());
            while (e.StartsWith("(") && e.EndsWith(")") && Balanced(e.Substring(1, e.Length - 2)))
                e = e.Substring(1, e.Length - 2).Trim();
            if (e.Length == 0)
                return null;
            if (e[0] == '\'' && !Splits(e, "||"))
                return ColumnType.Varchar();
            if (Splits(e, "||"))
                return ColumnType.Varchar();
            string upper = e.ToUpperInvariant();
            switch (upper)
            {
                case "SYSDATETIME": return ColumnType.Timestamp();
                case "SYSDATE": return ColumnType.Date();
                case "SYSTIME": return ColumnType.Time();
            }
            List<string> sum = SplitTop(e, '+', '-');
            if (sum.Count > 1)
            {
                ColumnType first = Infer(sum[0], declaredType);
                ColumnType second = Infer(sum[1], declaredType);
                if (first != null && first.IsDate)
                    return second != null && second.IsDate ? ColumnType.Double() : first;
                return ColumnType.Decimal(15, 4);
            }
            Match call = Call.Match(e);
            if (call.Success)
            {
                List<string> args = SplitTop(call.Groups[2].Value, ',');
                switch (call.Groups[1].Value.ToUpperInvariant())
                {
                    case "UPPER": case "LOWER": case "STRING": case "LEFT": case "RIGHT": case "MID":
                    case "SUBSTRING": case "TRIM": case "REPEAT": case "REPLACE": case "CHAR":
                        return ColumnType.Varchar();
                    case "NULLVALUE": case "COALESCE": case "IFNULL": case "MIN": case "MAX":
                        return FirstTyped(args, 0, declaredType);
                    case "IF":
                        return FirstTyped(args, 1, declaredType);
                    case "LENGTH": case "SCAN": case "YEAR": case "MONTH": case "DAY": case "COUNT":
                        return ColumnType.Integer();
                    case "DATEVALUE":
                        return ColumnType.Date();
                    default:
                        // Any other function is described here as DECIMAL(15,4), whatever it
                        // really returns; a real SQLBase server describes each function's own
                        // result type.
                        return ColumnType.Decimal(15, 4);
                }
            }
            if (Regex.IsMatch(e, @"^[A-Za-z_][\w#$]*(\.[A-Za-z_][\w#$]*)?$"))
                return declaredType(e);
            if (Regex.IsMatch(e, @"^-?\d+$"))
                return ColumnType.Integer();
            return ColumnType.Decimal(15, 4);
        }

        private static ColumnType FirstTyped(List<string> args, int from, Func<string, ColumnType> declaredType)
        {
            for (int i = from; i < args.Count; i++)
            {
                ColumnType type = Infer(args[i], declaredType);
                if (type != null && !(Regex.IsMatch(args[i].Trim(), @"^-?[\d.]+$") && i + 1 < args.Count))
                    return type;
            }
            return null;
        }

        public static string StripAlias(string e)
        {
            Match m = Alias.Match(e);
            if (m.Success && Balanced(m.Groups[1].Value) && !m.Groups[1].Value.TrimEnd().EndsWith("||") && Regex.IsMatch(m.Groups[1].Value.TrimEnd(), @"[\w)'""]$"))
                return m.Groups[1].Value.Trim();
            return e;
        }

        private static bool Balanced(string text)
        {
            int depth = 0;
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')' && --depth < 0) return false;
            }
            return depth == 0 && !quoted;
        }

        private static bool Splits(string e, string op) =>
            SplitTop(e, i => string.CompareOrdinal(e, i, op, 0, op.Length) == 0 ? op.Length : 0).Count > 1;

        private static List<string> SplitTop(string e, params char[] separators) =>
            SplitTop(e, i => Array.IndexOf(separators, e[i]) >= 0 && i > 0 && (separators[0] == ',' || !IsSign(e, i)) ? 1 : 0);

        /// <summary>Splits outside quotes and parentheses where separator(i) gives a separator's length (0: none).</summary>
        private static List<string> SplitTop(string e, Func<int, int> separator)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < e.Length; i++)
            {
                char c = e[i];
                int length;
                if (c == '\'') quoted = !quoted;
                else if (quoted) continue;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && (length = separator(i)) > 0)
                {
                    parts.Add(e.Substring(start, i - start));
                    start = i + length;
                    i += length - 1;
                }
            }
            parts.Add(e.Substring(start));
            return parts;
        }

        /// <summary>A '+' or '-' right after an operator or an exponent's E is a sign, not an operator.</summary>
        private static bool IsSign(string e, int i)
        {
            int j = i - 1;
            while (j >= 0 && char.IsWhiteSpace(e[j])) j--;
            return j < 0 || "(*/+-,".IndexOf(e[j]) >= 0 || (char.ToUpperInvariant(e[j]) == 'E' && j > 0 && char.IsDigit(e[j - 1]));
        }
    }
}
