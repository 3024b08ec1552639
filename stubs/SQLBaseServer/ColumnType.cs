// Part of the stand-in for the SQLBase database server (see Program.cs).
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.Enums;

namespace SQLBaseServer
{
    /// <summary>
    /// A column's SQLBase type, read from the type name a table declares (the names of SQLBase's
    /// CREATE TABLE: INTEGER, DECIMAL(p,s), VARCHAR(n), LONG VARCHAR, DATE, ...), with what the
    /// compile reply and the catalog report of it.
    /// </summary>
    internal sealed class ColumnType
    {
        public SQLBaseType External;
        public SQLBaseDbType Database;
        public int Length;
        public int Precision;
        public int Scale;
        /// <summary>The type code of the catalog's SYSCOLUMNS.COLTYPE.</summary>
        public string CatalogCode;

        public bool IsNumber => Database == SQLBaseDbType.Numeric;
        public bool IsDate => Database == SQLBaseDbType.Date || Database == SQLBaseDbType.Time || Database == SQLBaseDbType.DateTime;
        public bool IsLong => Database == SQLBaseDbType.LongVarchar || Database == SQLBaseDbType.LongBinary || Database == SQLBaseDbType.LongNationalCharacter;
        public bool IsUnicode => Database == SQLBaseDbType.NationalCharacter || Database == SQLBaseDbType.LongNationalCharacter;
        public bool IsBinary => Database == SQLBaseDbType.Binary || Database == SQLBaseDbType.LongBinary;

        private static readonly Regex Declared = new Regex(@"^\s*([A-Z ]+?)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\))?\s*$", RegexOptions.IgnoreCase);

        public static ColumnType Varchar(int length = 254) => Make(SQLBaseType.Varchar, SQLBaseDbType.Character, length, 0, 0, "VARCHAR");
        public static ColumnType Decimal(int precision = 15, int scale = 0) => Make(SQLBaseType.Decimal, SQLBaseDbType.Numeric, precision, precision, scale, "DECIMAL");
        public static ColumnType Integer() => Make(SQLBaseType.Integer, SQLBaseDbType.Numeric, 4, 10, 0, "INTEGER");
        public static ColumnType Double() => Make(SQLBaseType.Float, SQLBaseDbType.Numeric, 8, 15, 0, "FLOAT");
        public static ColumnType Date() => Make(SQLBaseType.Date, SQLBaseDbType.Date, 10, 0, 0, "DATE");
        public static ColumnType Time() => Make(SQLBaseType.Time, SQLBaseDbType.Time, 8, 0, 0, "TIME");
        public static ColumnType Timestamp() => Make(SQLBaseType.Timestamp, SQLBaseDbType.DateTime, 26, 0, 0, "TIMESTMP");
        public static ColumnType LongBinary() => Make(SQLBaseType.LongVarbinary, SQLBaseDbType.LongBinary, 0, 0, 0, "LONGBIN");

        /// <summary>The type of a declared type name, or null for a name that is none of SQLBase's.</summary>
        public static ColumnType FromDeclared(string declared)
        {
            if (string.IsNullOrWhiteSpace(declared))
                return null;
            Match m = Declared.Match(declared);
            if (!m.Success)
                return null;
            string name = Regex.Replace(m.Groups[1].Value.ToUpperInvariant(), @"\s+", " ");
            int a = m.Groups[2].Success ? int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : -1;
            int b = m.Groups[3].Success ? int.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) : 0;
            switch (name)
            {
                case "INTEGER":
                case "INT":
                    return Integer();
                case "SMALLINT":
                    return Make(SQLBaseType.Smallint, SQLBaseDbType.Numeric, 2, 5, 0, "SMALLINT");
                case "DECIMAL":
                case "DEC":
                case "NUMERIC":
                case "NUMBER":
                    return Decimal(a < 0 ? 15 : a, b);
                case "FLOAT":
                    return a >= 0 && a <= 21 ? Make(SQLBaseType.Float, SQLBaseDbType.Numeric, 4, 7, 0, "FLOAT") : Double();
                case "DOUBLE":
                case "DOUBLE PRECISION":
                case "REAL":
                    return Double();
                case "CHAR":
                case "CHARACTER":
                    return Make(SQLBaseType.Char, SQLBaseDbType.Character, a < 0 ? 1 : a, 0, 0, "CHAR");
                case "VARCHAR":
                case "CHARACTER VARYING":
                case "TEXT":
                    return Varchar(a < 0 ? 254 : a);
                case "LONG":
                case "LONG VARCHAR":
                    return Make(SQLBaseType.LongVarchar, SQLBaseDbType.LongVarchar, 0, 0, 0, "LONGVAR");
                case "NCHAR":
                    return Make(SQLBaseType.NChar, SQLBaseDbType.NationalCharacter, a < 0 ? 1 : a, 0, 0, "NCHAR");
                case "NVARCHAR":
                    return Make(SQLBaseType.NVarchar, SQLBaseDbType.NationalCharacter, a < 0 ? 254 : a, 0, 0, "NVARCHAR");
                case "LONG NVARCHAR":
                    return Make(SQLBaseType.LongNVarchar, SQLBaseDbType.LongNationalCharacter, 0, 0, 0, "LONGNCHR");
                case "DATE":
                    return Date();
                case "TIME":
                    return Time();
                case "TIMESTAMP":
                case "DATETIME":
                    return Timestamp();
                case "LONG VARBINARY":
                case "LONG BINARY":
                case "BLOB":
                    return LongBinary();
                case "BINARY":
                    return Make(SQLBaseType.Binary, SQLBaseDbType.Binary, a < 0 ? 1 : a, 0, 0, "LONGBIN");
                case "VARBINARY":
                    return Make(SQLBaseType.Varbinary, SQLBaseDbType.Binary, a < 0 ? 254 : a, 0, 0, "LONGBIN");
                case "BOOLEAN":
                    return Make(SQLBaseType.Boolean, SQLBaseDbType.Boolean, 1, 0, 0, "SMALLINT");
                default:
                    return null;
            }
        }

        private static ColumnType Make(SQLBaseType external, SQLBaseDbType database, int length, int precision, int scale, string code)
        {
            return new ColumnType { External = external, Database = database, Length = length, Precision = precision, Scale = scale, CatalogCode = code };
        }
    }
}
