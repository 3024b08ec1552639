// Part of the stand-in for the SQLBase database server (see Program.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SQLBaseServer
{
    /// <summary>
    /// SQLBase's SQL as SQLite runs it. Dates, times and timestamps are kept as day numbers since
    /// 1899-12-30 (the time is the fraction), as SQLBase counts them, so date arithmetic in days
    /// works as written. The rewrite: binds (:name, :1, ?) become numbered parameters, @FUNCTION(
    /// becomes the function of the same meaning, SYSDATETIME, SYSDATE and SYSTIME become calls,
    /// and the SYSADM. and SYSSQL. prefixes go (one database is one schema).
    /// </summary>
    internal static class Dialect
    {
        public static readonly DateTime DayZero = new DateTime(1899, 12, 30);

        /// <summary>A statement in SQLite's form with its bind variables in order of first use.</summary>
        internal sealed class Statement
        {
            public string Text;
            /// <summary>Distinct variable names, upper case; a '?' adds an unnamed one each time.</summary>
            public List<string> Variables = new List<string>();
            public string Verb = string.Empty;
        }

        private static readonly Dictionary<string, string> NativeFunctions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["NULLVALUE"] = "IFNULL",
            ["UPPER"] = "UPPER",
            ["LOWER"] = "LOWER",
            ["LENGTH"] = "LENGTH",
            ["ABS"] = "ABS",
            ["ROUND"] = "ROUND",
        };

        private static readonly Dictionary<string, string> SystemValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["SYSDATETIME"] = "sb_sysdatetime()",
            ["SYSDATE"] = "sb_sysdate()",
            ["SYSTIME"] = "sb_systime()",
        };

        public static Statement Translate(string sql)
        {
            var result = new Statement();
            var text = new StringBuilder(sql.Length + 16);
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"')
                {
                    int end = i + 1;
                    while (end < sql.Length && !(sql[end] == c && (end + 1 >= sql.Length || sql[end + 1] != c)))
                        end += sql[end] == c ? 2 : 1;
                    end = Math.Min(end + 1, sql.Length);
                    text.Append(sql, i, end - i);
                    i = end;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    int end = sql.IndexOf('\n', i);
                    end = end < 0 ? sql.Length : end;
                    text.Append(sql, i, end - i);
                    i = end;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    end = end < 0 ? sql.Length : end + 2;
                    text.Append(sql, i, end - i);
                    i = end;
                }
                else if (c == ':' && i + 1 < sql.Length && IsWordChar(sql[i + 1]))
                {
                    int end = BindEnd(sql, WordEnd(sql, i + 1));
                    // The client sends a bind's name upper-cased in ASCII.
                    string name = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(sql.Substring(i + 1, end - i - 1).ToUpperInvariant()));
                    int index = result.Variables.IndexOf(name);
                    if (index < 0)
                    {
                        result.Variables.Add(name);
                        index = result.Variables.Count - 1;
                    }
                    text.Append('?').Append(index + 1);
                    i = end;
                }
                else if (c == '?')
                {
                    result.Variables.Add(string.Empty);
                    text.Append('?').Append(result.Variables.Count);
                    i++;
                }
                else if (c == '@' && i + 1 < sql.Length && char.IsLetter(sql[i + 1]))
                {
                    int end = WordEnd(sql, i + 1);
                    string name = sql.Substring(i + 1, end - i - 1);
                    // Any @function that is neither in NativeFunctions nor registered as an sb_
                    // function in RegisterFunctions fails when SQLite prepares the statement, with
                    // an unknown-function error. SQLBase itself provides many more @functions,
                    // such as @LEFT and @MID.
                    text.Append(NativeFunctions.TryGetValue(name, out string native) ? native : "sb_" + name.ToLowerInvariant());
                    i = end;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int end = WordEnd(sql, i);
                    string word = sql.Substring(i, end - i);
                    if (result.Verb.Length == 0)
                        result.Verb = word.ToUpperInvariant();
                    if (end < sql.Length && sql[end] == '.' && (word.Equals("SYSADM", StringComparison.OrdinalIgnoreCase) || word.Equals("SYSSQL", StringComparison.OrdinalIgnoreCase)))
                    {
                        i = end + 1;
                        continue;
                    }
                    bool qualified = i > 0 && sql[i - 1] == '.';
                    if ((word.Equals("CONSTRAINT", StringComparison.OrdinalIgnoreCase) || word.Equals("DEFAULT", StringComparison.OrdinalIgnoreCase)) && (qualified || PreviousWord(text) == "AS"))
                        text.Append('"').Append(word.ToUpperInvariant()).Append('"');    // column names in SQLBase, keywords in SQLite
                    else
                        text.Append(!qualified && SystemValues.TryGetValue(word, out string call) ? call : word);
                    i = end;
                }
                else
                {
                    text.Append(c);
                    i++;
                }
            }
            result.Text = text.ToString().Trim().TrimEnd(';');
            return result;
        }

        private static string PreviousWord(StringBuilder text)
        {
            int end = text.Length;
            while (end > 0 && char.IsWhiteSpace(text[end - 1]))
                end--;
            int start = end;
            while (start > 0 && char.IsLetter(text[start - 1]))
                start--;
            return text.ToString(start, end - start).ToUpperInvariant();
        }

        /// <summary>A bind's name goes on through .member and [index] parts.</summary>
        private static int BindEnd(string sql, int end)
        {
            while (end + 1 < sql.Length)
            {
                if (sql[end] == '.' && (char.IsLetter(sql[end + 1]) || sql[end + 1] == '_'))
                    end = WordEnd(sql, end + 1);
                else if (sql[end] == '[' && sql.IndexOf(']', end) > 0)
                    end = sql.IndexOf(']', end) + 1;
                else
                    break;
            }
            return end;
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

        private static int WordEnd(string sql, int start)
        {
            int end = start;
            while (end < sql.Length && IsWordChar(sql[end]))
                end++;
            return end;
        }

        public static double ToDays(DateTime value) => (value - DayZero).TotalDays;

        public static DateTime FromDays(double days) => DayZero.AddTicks((long)Math.Round(days * TimeSpan.TicksPerDay / 10.0) * 10);

        /// <summary>A date value as days: a number as it is, a text in ISO or SQLBase form parsed.</summary>
        public static double? AsDays(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return null;
                case long l:
                    return l;
                case double d:
                    return d;
                case string s:
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double n))
                        return n;
                    DateTime? parsed = ParseDate(s);
                    return parsed.HasValue ? ToDays(parsed.Value) : (double?)null;
                default:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH.mm.ss.ffffff", "yyyy-MM-dd-HH.mm.ss.ffffff", "yyyy-MM-dd HH.mm.ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF",
            "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "HH.mm.ss.ffffff", "HH.mm.ss", "HH:mm:ss", "HH:mm"
        };

        /// <summary>The client's date text (yyyy-MM-dd HH.mm.ss.ffffff) and the ISO forms; a time alone is on day zero.</summary>
        public static DateTime? ParseDate(string text)
        {
            if (DateTime.TryParseExact(text.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime value))
            {
                return value.Date == DateTime.MinValue.Date || value.Year == 1 ? DayZero + value.TimeOfDay : value;
            }
            return null;
        }

        /// <summary>The functions that the rewritten SQL calls.</summary>
        public static void RegisterFunctions(SqliteConnection connection)
        {
            connection.CreateFunction("sb_sysdatetime", () => ToDays(DateTime.Now), false);
            connection.CreateFunction("sb_sysdate", () => Math.Floor(ToDays(DateTime.Now)), false);
            connection.CreateFunction("sb_systime", () => ToDays(DateTime.Now) - Math.Floor(ToDays(DateTime.Now)), false);
            // @IF(test, a, b): a when the test is a number other than 0, else b.
            connection.CreateFunction("sb_if", (object test, object a, object b) => IsTrue(test) ? a : b, true);
            // @SCAN(text, pattern): the 0-based position of the pattern, -1 when absent.
            connection.CreateFunction("sb_scan", (string text, string pattern) => text == null || pattern == null ? (long?)null : text.IndexOf(pattern, StringComparison.Ordinal), true);
            // @STRING(number, scale): the number as text with that many decimals.
            connection.CreateFunction("sb_string", (object number, long scale) => number == null ? null :
                Convert.ToDecimal(number, CultureInfo.InvariantCulture).ToString("F" + scale, CultureInfo.InvariantCulture), true);
            // @YEAR(date): the year counted from 1900.
            connection.CreateFunction("sb_year", (object date) => AsDays(date) is double d ? FromDays(d).Year - 1900 : (long?)null, true);
            // @DATEVALUE(text): the date of a text.
            connection.CreateFunction("sb_datevalue", (object date) => AsDays(date), true);
            connection.CreateFunction("sb_coltype", (string declared) => ColumnType.FromDeclared(declared)?.CatalogCode ?? "VARCHAR", true);
            connection.CreateFunction("sb_collength", (string declared) => (long)(ColumnType.FromDeclared(declared)?.Length ?? 254), true);
            connection.CreateFunction("sb_colscale", (string declared) => (long)(ColumnType.FromDeclared(declared)?.Scale ?? 0), true);
        }

        private static bool IsTrue(object value)
        {
            switch (value)
            {
                case null: return false;
                case long l: return l != 0;
                case double d: return d != 0;
                case string s: return s.Length > 0 && !(double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double n) && n == 0);
                default: return true;
            }
        }

        /// <summary>A select item as SQLite prepares it: its name, declared type, table and column (empty for an expression).</summary>
        internal sealed class Item
        {
            public string Name, Declared, Table, Column;
            public bool NotNull;
        }

        /// <summary>Prepares a statement without running it and returns its result columns; a wrong one throws SQLite's error.</summary>
        public static List<Item> Prepare(SqliteConnection connection, string sql)
        {
            int rc = SQLitePCL.raw.sqlite3_prepare_v2(connection.Handle, sql, out SQLitePCL.sqlite3_stmt statement);
            try
            {
                if (rc != 0)
                    throw new SqliteException("SQLite Error " + rc + ": '" + SQLitePCL.raw.sqlite3_errmsg(connection.Handle).utf8_to_string() + "'.", rc);
                var items = new List<Item>();
                for (int i = 0; i < SQLitePCL.raw.sqlite3_column_count(statement); i++)
                {
                    var item = new Item
                    {
                        Name = SQLitePCL.raw.sqlite3_column_name(statement, i).utf8_to_string(),
                        Declared = SQLitePCL.raw.sqlite3_column_decltype(statement, i).utf8_to_string(),
                        Table = SQLitePCL.raw.sqlite3_column_table_name(statement, i).utf8_to_string() ?? string.Empty,
                        Column = SQLitePCL.raw.sqlite3_column_origin_name(statement, i).utf8_to_string() ?? string.Empty
                    };
                    // A column of a table is nullable as the table declares it.
                    item.NotNull = item.Table.Length > 0 && SQLitePCL.raw.sqlite3_table_column_metadata(connection.Handle,
                        SQLitePCL.raw.sqlite3_column_database_name(statement, i).utf8_to_string(), item.Table, item.Column,
                        out string _, out string _, out int notNull, out int _, out int _) == 0 && notNull != 0;
                    items.Add(item);
                }
                return items;
            }
            finally
            {
                statement?.Dispose();
            }
        }

        /// <summary>Stored commands are a table of each database.</summary>
        public const string CommandTable =
            "CREATE TABLE IF NOT EXISTS main.SYSCOMMANDS (CREATOR VARCHAR(18) NOT NULL, NAME VARCHAR(18) NOT NULL, TYPE CHAR(1) NOT NULL, TEXT LONG VARCHAR, PRIMARY KEY (CREATOR, NAME));";

        /// <summary>
        /// The catalog tables that the provider's schema queries read: temporary tables of the
        /// connection, typed as SQLBase's, filled from SQLite's own catalog each time a statement
        /// names them, so they always show the database as it is.
        /// </summary>
        public static readonly (string Name, string Columns, string Select)[] CatalogTables =
        {
            ("SYSTABLES", "CREATOR VARCHAR(18), NAME VARCHAR(18), TYPE CHAR(1), SYSTEM CHAR(1), REMARKS VARCHAR(254), COLCOUNT SMALLINT", TableList),
            ("SYSCOLUMNS", "TBCREATOR VARCHAR(18), TBNAME VARCHAR(18), NAME VARCHAR(18), COLNO SMALLINT, COLTYPE VARCHAR(8), LENGTH INTEGER, SCALE SMALLINT, NULLS CHAR(1), REMARKS VARCHAR(254)",
             @"SELECT 'SYSADM', m.name, p.name, p.cid + 1, sb_coltype(p.type), sb_collength(p.type), sb_colscale(p.type),
                      CASE WHEN p.""notnull"" OR p.pk > 0 THEN 'N' ELSE 'Y' END, NULL
               FROM main.sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table', 'view') AND m.name NOT LIKE 'sqlite%'"),
            ("SYSPKCONSTRAINTS", "CREATOR VARCHAR(18), NAME VARCHAR(18), COLNAME VARCHAR(18), PKCOLSEQNUM SMALLINT",
             @"SELECT 'SYSADM', m.name, p.name, p.pk FROM main.sqlite_master m, pragma_table_info(m.name) p
               WHERE m.type = 'table' AND p.pk > 0 AND m.name NOT LIKE 'sqlite%'"),
            ("SYSFKCONSTRAINTS", "CREATOR VARCHAR(18), NAME VARCHAR(18), \"CONSTRAINT\" VARCHAR(18), REFSCOLUMN VARCHAR(18), FKCOLSEQNUM SMALLINT, REFDTBCREATOR VARCHAR(18), REFDTBNAME VARCHAR(18), REFDCOLUMN VARCHAR(18)",
             @"SELECT 'SYSADM', m.name, 'FK' || m.name || f.id, f.""from"", f.seq + 1, 'SYSADM', f.""table"", IFNULL(f.""to"", (SELECT p.name FROM pragma_table_info(f.""table"") p WHERE p.pk = f.seq + 1))
               FROM main.sqlite_master m, pragma_foreign_key_list(m.name) f WHERE m.type = 'table'"),
            ("SYSTABCONSTRAINTS", "CREATOR VARCHAR(18), NAME VARCHAR(18), \"CONSTRAINT\" VARCHAR(18), DELETERULE CHAR(1)",
             @"SELECT DISTINCT 'SYSADM', m.name, 'FK' || m.name || f.id, CASE f.on_delete WHEN 'CASCADE' THEN 'C' WHEN 'SET NULL' THEN 'N' ELSE 'R' END
               FROM main.sqlite_master m, pragma_foreign_key_list(m.name) f WHERE m.type = 'table'"),
            ("SYSINDEXES", "CREATOR VARCHAR(18), NAME VARCHAR(18), TBCREATOR VARCHAR(18), TBNAME VARCHAR(18), IXTYPE CHAR(1), UNIQUERULE CHAR(1), COLCOUNT SMALLINT, CLUSTERRULE CHAR(1), SYSTEM CHAR(1)",
             @"SELECT 'SYSADM', i.name, 'SYSADM', m.name, 'B', CASE WHEN i.""unique"" THEN 'U' ELSE 'D' END,
                      (SELECT COUNT(*) FROM pragma_index_info(i.name)), 'N', CASE WHEN i.origin = 'c' THEN 'N' ELSE 'Y' END
               FROM main.sqlite_master m, pragma_index_list(m.name) i WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%'"),
            ("SYSKEYS", "IXCREATOR VARCHAR(18), IXNAME VARCHAR(18), COLNAME VARCHAR(18), COLSEQ SMALLINT, ORDERING CHAR(1)",
             @"SELECT 'SYSADM', i.name, k.name, k.seqno + 1, 'A' FROM main.sqlite_master m, pragma_index_list(m.name) i, pragma_index_info(i.name) k
               WHERE m.type = 'table'"),
            ("SYSSYNONYMS", "CREATOR VARCHAR(18), NAME VARCHAR(18), TBCREATOR VARCHAR(18), TBNAME VARCHAR(18)", null),
            ("SYSUSERAUTH", "NAME VARCHAR(18)", null),
            // The answers of the catalog commands (see Catalog): S is a system table; every known
            // user may use every table, and nothing is granted by column.
            ("CATALOG_TABLE", "CREATOR VARCHAR(18), TBNAME VARCHAR(18), TYPE CHAR(1), COLCOUNT SMALLINT, REMARKS VARCHAR(254)",
             "SELECT CREATOR, NAME, CASE WHEN TYPE = 'T' AND SYSTEM = 'Y' THEN 'S' ELSE TYPE END, COLCOUNT, REMARKS FROM (" + TableList + ")"),
            ("CATALOG_TABAUTH", "TBNAME VARCHAR(18), CREATOR VARCHAR(18), GRANTEE VARCHAR(18)",
             "SELECT t.NAME, t.CREATOR, u.NAME FROM (" + TableList + ") t, temp.SYSUSERAUTH u"),
            ("CATALOG_COLAUTH", "TBNAME VARCHAR(18), CREATOR VARCHAR(18), AUTH CHAR(1), GRANTEE VARCHAR(18), COLNAME VARCHAR(18)", null),
        };

        /// <summary>
        /// Every table and view is reported with the creator SYSADM and with REMARKS set to NULL.
        /// SQLBase's catalog instead holds each table's own creator and the remarks text set by
        /// COMMENT ON.
        /// </summary>
        private const string TableList =
            @"SELECT 'SYSADM' AS CREATOR, m.name AS NAME, CASE m.type WHEN 'view' THEN 'V' ELSE 'T' END AS TYPE,
                     CASE WHEN m.name LIKE 'SYS%' THEN 'Y' ELSE 'N' END AS SYSTEM, NULL AS REMARKS, (SELECT COUNT(*) FROM pragma_table_info(m.name)) AS COLCOUNT
              FROM main.sqlite_master m WHERE m.type IN ('table', 'view') AND m.name NOT LIKE 'sqlite%'";

        private static readonly Regex CatalogCommand = new Regex(
            @"^\s*CATALOG\s+(TABLE|TABAUTH|COLAUTH)((?:\s*,?\s*\w+\s*=\s*'(?:[^']|'')*')*)\s*(?:SELECT\s+(.+?))?\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// CATALOG TABLE|TABAUTH|COLAUTH [NAME='value', ...] [SELECT columns] as a SELECT of its
        /// catalog table; TYPE='...' keeps the kinds whose letters it holds. Other SQL stays.
        /// </summary>
        public static string Catalog(string sql)
        {
            var match = CatalogCommand.Match(sql);
            if (!match.Success)
                return sql;
            var select = new StringBuilder("SELECT ").Append(match.Groups[3].Success ? match.Groups[3].Value : "*")
                .Append(" FROM CATALOG_").Append(match.Groups[1].Value.ToUpperInvariant()).Append(" WHERE 1 = 1");
            foreach (Match filter in Regex.Matches(match.Groups[2].Value, @"(\w+)\s*=\s*('(?:[^']|'')*')"))
            {
                string name = filter.Groups[1].Value, value = filter.Groups[2].Value;
                select.Append(name.Equals("TYPE", StringComparison.OrdinalIgnoreCase) ? $" AND INSTR({value}, TYPE) > 0" : $" AND {name} = {value}");
            }
            return select.ToString();
        }

        /// <summary>Creates the catalog tables of a new connection.</summary>
        public static void CreateCatalog(SqliteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                var sql = new StringBuilder(CommandTable);
                foreach (var table in CatalogTables)
                    sql.Append("CREATE TEMP TABLE IF NOT EXISTS ").Append(table.Name).Append(" (").Append(table.Columns).Append(");");
                command.CommandText = sql.ToString();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Fills the catalog tables that a statement names anew.</summary>
        public static void RefreshCatalog(SqliteConnection connection, string sql)
        {
            foreach (var table in CatalogTables)
            {
                if (table.Select == null || sql.IndexOf(table.Name, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = $"DELETE FROM temp.{table.Name}; INSERT INTO temp.{table.Name} {table.Select};";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
