// Part of the stand-in for the SQLBase database server (see Program.cs).
using System;
using System.Globalization;
using System.Text;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Structures;

namespace SQLBaseServer
{
    /// <summary>
    /// Values between the wire and SQLite: bind values by their program type, column values by
    /// their column type (numbers and dates in the server's number form, text in the client's
    /// encoding, unicode text as UTF-16LE).
    /// </summary>
    internal static class Values
    {
        public static object FromBind(byte programType, byte[] data)
        {
            switch ((SQLBasePDType)programType)
            {
                case SQLBasePDType.SQLPSTRW:
                case SQLBasePDType.SQLPLOW:
                    return Encoding.Unicode.GetString(data);
                case SQLBasePDType.SQLPBIN:
                case SQLBasePDType.SQLPLOB:
                case SQLBasePDType.SQLPLBI:
                    return data;
                case SQLBasePDType.SQLPUCH:
                    return data.Length > 0 ? (long)data[0] : 0L;
                case SQLBasePDType.SQLPNUM:
                    string number = Encoding.ASCII.GetString(data);
                    if (long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out long whole))
                        return whole;
                    return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
                case SQLBasePDType.SQLPDTE:
                case SQLBasePDType.SQLPDTM:
                case SQLBasePDType.SQLPTIM:
                    DateTime? date = Dialect.ParseDate(DataConverter.Encoding.Default.GetString(data));
                    if (!date.HasValue)
                        throw new ServerError(Codes.BadValue, DataConverter.Encoding.Default.GetString(data));
                    double days = Dialect.ToDays(date.Value);
                    if ((SQLBasePDType)programType == SQLBasePDType.SQLPDTE)
                        return Math.Floor(days);
                    if ((SQLBasePDType)programType == SQLBasePDType.SQLPTIM)
                        return days - Math.Floor(days);
                    return days;
                default:
                    return DataConverter.Encoding.Default.GetString(data);
            }
        }

        /// <summary>The bytes of a column value; null for NULL.</summary>
        public static byte[] ToWire(object value, ColumnType type)
        {
            if (value == null || value is DBNull)
                return null;
            if (type.IsDate)
            {
                double? days = Dialect.AsDays(value);
                if (!days.HasValue)
                    return null;
                double day = type.Database == SQLBaseDbType.Date ? Math.Floor(days.Value)
                           : type.Database == SQLBaseDbType.Time ? days.Value - Math.Floor(days.Value) : days.Value;
                return Significant(Number.FromDateTime(Dialect.FromDays(day)));
            }
            if (type.IsNumber)
            {
                decimal number;
                switch (value)
                {
                    case long l: number = l; break;
                    case double d: number = (decimal)d; break;
                    case string s when decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal parsed): number = parsed; break;
                    case byte[] _: return null;
                    default: return null;
                }
                return Significant(Number.FromDecimal(number));
            }
            if (type.IsBinary)
                return value as byte[] ?? DataConverter.Encoding.Default.GetBytes(Text(value));
            if (type.Database == SQLBaseDbType.Boolean)
                return Encoding.ASCII.GetBytes(Convert.ToBoolean(value is string t ? (object)(t == "1") : value) ? "1" : "0");
            string text = Text(value);
            if (text.Length == 0)
                return null;
            return type.IsUnicode ? Encoding.Unicode.GetBytes(text) : DataConverter.Encoding.Default.GetBytes(text);
        }

        private static string Text(object value)
        {
            switch (value)
            {
                case byte[] bytes: return DataConverter.Encoding.Default.GetString(bytes);
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>A number's bytes less the zero padding of its 12-byte buffer (a zero keeps one digit byte).</summary>
        public static byte[] Significant(byte[] buffer)
        {
            int length = buffer.Length;
            while (length > 2 && buffer[length - 1] == 0)
                length--;
            byte[] result = new byte[length];
            Array.Copy(buffer, result, length);
            return result;
        }
    }
}
