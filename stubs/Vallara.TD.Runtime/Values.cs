// Stand-in for the 4GL runtime library: values between SAL variables and the database.
using System;
using System.Globalization;

namespace Vallara.TD.Runtime.SalSystem
{
    internal static class Values
    {
        /// <summary>
        /// A fetched or posted value in the form of a variable's type: numbers and dates with
        /// NULL as Null, text with NULL as "", a number as a bool (not 0) or as text.
        /// </summary>
        public static object ConvertTo(object value, Type type)
        {
            bool isNull = value == null || value is DBNull;
            if (type == typeof(SalDecimal))
                return isNull ? SalDecimal.Null : value is SalDecimal ? value : new SalDecimal(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
            if (type == typeof(SalDate))
                return isNull ? SalDate.Null : value is SalDate ? value : new SalDate(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
            if (type == typeof(string))
                return isNull ? string.Empty : value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type == typeof(bool))
                return !isNull && (value is bool flag ? flag : value is string text ? text == "1" : Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0);
            if (type == typeof(decimal))
                return isNull ? 0m : value is SalDecimal n ? n.Value : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            if (isNull)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>A variable's value as a bind value: Null and "" are NULL, a bool is 1 or 0.</summary>
        public static object ToBind(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case SalDecimal n: return n.IsNull ? (object)DBNull.Value : n.Value;
                case SalDate d: return d.IsNull ? (object)DBNull.Value : d.Value;
                case string s: return s.Length == 0 ? (object)DBNull.Value : s;
                case bool b: return b ? 1m : 0m;
                case int i: return (decimal)i;
                case long l: return (decimal)l;
                default: return value;
            }
        }
    }
}
