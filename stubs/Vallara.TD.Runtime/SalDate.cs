// Stand-in for the 4GL runtime library: SAL's DATE/TIME.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Vallara.TD.Runtime.SalSystem
{
    /// <summary>
    /// SAL's DATE/TIME: a date and time or Null (the default). Adding a number adds days. In JSON
    /// it is written as the script client writes a date ("\/Date(ms)\/"), null for Null.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(SalDateConverter))]
    public struct SalDate : IConvertible
    {
        private readonly DateTime _value;
        private readonly bool _hasValue;

        /// <summary>Null; written out so that the script services can make proxies of the type.</summary>
        public SalDate()
        {
            _value = default(DateTime);
            _hasValue = false;
        }

        public SalDate(DateTime value)
        {
            _value = value;
            _hasValue = true;
        }

        public static SalDate Null => default(SalDate);

        public bool IsNull => !_hasValue;

        public DateTime Value => _value;

        public static implicit operator SalDate(DateTime value) => new SalDate(value);

        public static bool operator ==(SalDate a, SalDate b) => a._hasValue == b._hasValue && a._value == b._value;
        public static bool operator !=(SalDate a, SalDate b) => !(a == b);
        public static bool operator <(SalDate a, SalDate b) => a._hasValue && b._hasValue && a._value < b._value;
        public static bool operator >(SalDate a, SalDate b) => a._hasValue && b._hasValue && a._value > b._value;
        public static SalDate operator +(SalDate d, SalDecimal days) => d._hasValue ? new SalDate(d._value.AddTicks((long)global::System.Math.Round(days.Value * TimeSpan.TicksPerDay))) : d;
        public static SalDate operator -(SalDate d, SalDecimal days) => d + new SalDecimal(-days.Value);

        public static int Year(SalDate d) => d._hasValue ? d._value.Year : 0;
        public static int Month(SalDate d) => d._hasValue ? d._value.Month : 0;
        public static int Day(SalDate d) => d._hasValue ? d._value.Day : 0;
        public static int Hour(SalDate d) => d._hasValue ? d._value.Hour : 0;
        public static int Minute(SalDate d) => d._hasValue ? d._value.Minute : 0;

        /// <summary>SAL's day numbers: 0 Saturday, 1 Sunday, 2 Monday ... 6 Friday.</summary>
        public static int WeekdayNum(SalDate d) => d._hasValue ? ((int)d._value.DayOfWeek + 1) % 7 : 0;

        public static SalDate Construct(SalDecimal year, SalDecimal month, SalDecimal day, SalDecimal hour, SalDecimal minute, SalDecimal second)
        {
            return new SalDate(new DateTime((int)year, (int)month, (int)day).AddHours((double)hour.Value).AddMinutes((double)minute.Value).AddSeconds((double)second.Value));
        }

        public override bool Equals(object obj) => obj is SalDate other && this == other;
        public override int GetHashCode() => _hasValue ? _value.GetHashCode() : 0;
        public override string ToString() => _hasValue ? _value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : string.Empty;

        TypeCode IConvertible.GetTypeCode() => TypeCode.Object;
        /// <summary>The JSON form: a quoted "\/Date(ms)\/" as for a DateTime, or null.</summary>
        string IConvertible.ToString(IFormatProvider provider)
        {
            if (!_hasValue)
                return "null";
            long ms = (long)(DateTime.SpecifyKind(_value, DateTimeKind.Local).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            return "\"\\/Date(" + ms.ToString(CultureInfo.InvariantCulture) + ")\\/\"";
        }
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => _value;
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => conversionType == typeof(DateTime) ? (object)_value : throw new InvalidCastException();
        bool IConvertible.ToBoolean(IFormatProvider provider) => throw new InvalidCastException();
        byte IConvertible.ToByte(IFormatProvider provider) => throw new InvalidCastException();
        char IConvertible.ToChar(IFormatProvider provider) => throw new InvalidCastException();
        decimal IConvertible.ToDecimal(IFormatProvider provider) => throw new InvalidCastException();
        double IConvertible.ToDouble(IFormatProvider provider) => throw new InvalidCastException();
        short IConvertible.ToInt16(IFormatProvider provider) => throw new InvalidCastException();
        int IConvertible.ToInt32(IFormatProvider provider) => throw new InvalidCastException();
        long IConvertible.ToInt64(IFormatProvider provider) => throw new InvalidCastException();
        sbyte IConvertible.ToSByte(IFormatProvider provider) => throw new InvalidCastException();
        float IConvertible.ToSingle(IFormatProvider provider) => throw new InvalidCastException();
        ushort IConvertible.ToUInt16(IFormatProvider provider) => throw new InvalidCastException();
        uint IConvertible.ToUInt32(IFormatProvider provider) => throw new InvalidCastException();
        ulong IConvertible.ToUInt64(IFormatProvider provider) => throw new InvalidCastException();
    }

    /// <summary>Makes a SalDate of a JSON date, a "\/Date(ms)\/" text or an ISO text.</summary>
    public sealed class SalDateConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(DateTime) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            switch (value)
            {
                case null:
                    return SalDate.Null;
                case DateTime date:
                    return new SalDate(date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date);
                case string text when text.Trim().Length == 0 || text == "null":
                    return SalDate.Null;
                case string text when text.StartsWith("/Date(") || text.StartsWith("\\/Date("):
                    string digits = text.Substring(text.IndexOf('(') + 1, text.IndexOf(')') - text.IndexOf('(') - 1);
                    return new SalDate(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(long.Parse(digits, CultureInfo.InvariantCulture)).ToLocalTime());
                case string text:
                    return new SalDate(DateTime.Parse(text, CultureInfo.InvariantCulture));
                default:
                    return base.ConvertFrom(context, culture, value);
            }
        }
    }
}
