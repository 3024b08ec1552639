// Stand-in for the 4GL runtime library: SAL's NUMBER.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Vallara.TD.Runtime.SalSystem
{
    /// <summary>
    /// SAL's NUMBER: an exact decimal or Null. Null is the default; in arithmetic, casts and
    /// comparisons it counts as 0. In JSON it is written as its invariant text (null for Null).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(SalDecimalConverter))]
    public struct SalDecimal : IConvertible, IComparable
    {
        private readonly decimal _value;
        private readonly bool _hasValue;

        /// <summary>Null; written out so that the script services can make proxies of the type.</summary>
        public SalDecimal()
        {
            _value = 0m;
            _hasValue = false;
        }

        public SalDecimal(decimal value)
        {
            _value = value;
            _hasValue = true;
        }

        public static SalDecimal Null => default(SalDecimal);

        public bool IsNull => !_hasValue;

        /// <summary>The value, 0 for Null.</summary>
        public decimal Value => _hasValue ? _value : 0m;

        public static SalLong ToSalLong(SalDecimal n) => new SalLong((long)n.Value);

        public static implicit operator SalDecimal(int value) => new SalDecimal(value);
        public static implicit operator SalDecimal(long value) => new SalDecimal(value);
        public static implicit operator SalDecimal(decimal value) => new SalDecimal(value);
        public static explicit operator int(SalDecimal n) => (int)n.Value;
        public static explicit operator long(SalDecimal n) => (long)n.Value;
        public static explicit operator decimal(SalDecimal n) => n.Value;

        public static bool operator ==(SalDecimal a, SalDecimal b) => a.Value == b.Value;
        public static bool operator !=(SalDecimal a, SalDecimal b) => a.Value != b.Value;
        public static bool operator <(SalDecimal a, SalDecimal b) => a.Value < b.Value;
        public static bool operator <=(SalDecimal a, SalDecimal b) => a.Value <= b.Value;
        public static bool operator >(SalDecimal a, SalDecimal b) => a.Value > b.Value;
        public static bool operator >=(SalDecimal a, SalDecimal b) => a.Value >= b.Value;
        public static SalDecimal operator +(SalDecimal a, SalDecimal b) => new SalDecimal(a.Value + b.Value);
        public static SalDecimal operator -(SalDecimal a, SalDecimal b) => new SalDecimal(a.Value - b.Value);
        public static SalDecimal operator *(SalDecimal a, SalDecimal b) => new SalDecimal(a.Value * b.Value);
        public static SalDecimal operator /(SalDecimal a, SalDecimal b) => new SalDecimal(a.Value / b.Value);

        public override bool Equals(object obj) => obj is SalDecimal other && this == other;
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => _hasValue ? _value.ToString(CultureInfo.InvariantCulture) : string.Empty;
        public int CompareTo(object obj) => Value.CompareTo(obj is SalDecimal other ? other.Value : Convert.ToDecimal(obj, CultureInfo.InvariantCulture));

        TypeCode IConvertible.GetTypeCode() => TypeCode.Decimal;
        bool IConvertible.ToBoolean(IFormatProvider provider) => Value != 0;
        byte IConvertible.ToByte(IFormatProvider provider) => (byte)Value;
        char IConvertible.ToChar(IFormatProvider provider) => (char)Value;
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => throw new InvalidCastException();
        decimal IConvertible.ToDecimal(IFormatProvider provider) => Value;
        double IConvertible.ToDouble(IFormatProvider provider) => (double)Value;
        short IConvertible.ToInt16(IFormatProvider provider) => (short)Value;
        int IConvertible.ToInt32(IFormatProvider provider) => (int)Value;
        long IConvertible.ToInt64(IFormatProvider provider) => (long)Value;
        sbyte IConvertible.ToSByte(IFormatProvider provider) => (sbyte)Value;
        float IConvertible.ToSingle(IFormatProvider provider) => (float)Value;
        /// <summary>The JSON form: the number, or null.</summary>
        string IConvertible.ToString(IFormatProvider provider) => _hasValue ? _value.ToString(CultureInfo.InvariantCulture) : "null";
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => Convert.ChangeType(Value, conversionType, provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => (ushort)Value;
        uint IConvertible.ToUInt32(IFormatProvider provider) => (uint)Value;
        ulong IConvertible.ToUInt64(IFormatProvider provider) => (ulong)Value;
    }

    /// <summary>Makes a SalDecimal of a JSON number or text (an argument of a web method).</summary>
    public sealed class SalDecimalConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || (sourceType.IsPrimitive && sourceType != typeof(char)) || sourceType == typeof(decimal) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
                return text.Trim().Length == 0 || text == "null" ? SalDecimal.Null : new SalDecimal(decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
            if (value == null)
                return SalDecimal.Null;
            return new SalDecimal(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
        }
    }
}
