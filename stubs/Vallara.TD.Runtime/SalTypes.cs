// Stand-in for the 4GL runtime library: SAL's small value types and text functions.
using System;
using System.Globalization;

namespace Vallara.TD.Runtime.SalSystem
{
    /// <summary>SAL's LONG, with the conversions to and from NUMBER.</summary>
    [Serializable]
    public struct SalLong
    {
        private readonly long _value;

        public SalLong(long value)
        {
            _value = value;
        }

        public long Value => _value;

        public static long ToLong(SalDecimal n) => (long)n.Value;

        public static explicit operator SalDecimal(SalLong n) => new SalDecimal(n._value);
    }

    /// <summary>SAL's number functions.</summary>
    [Serializable]
    public struct SalNumber
    {
        private readonly decimal _value;

        public SalNumber(int value)
        {
            _value = value;
        }

        public static explicit operator SalNumber(int value) => new SalNumber(value);

        public static implicit operator SalDecimal(SalNumber n) => new SalDecimal(n._value);

        /// <summary>The number with exactly that many decimals, invariant, no grouping; "" for Null.</summary>
        public static string ToStrX(SalDecimal n, long decimals)
        {
            if (n.IsNull)
                return string.Empty;
            return System.Math.Round(n.Value, (int)System.Math.Max(0, decimals), MidpointRounding.AwayFromZero).ToString("F" + System.Math.Max(0, decimals), CultureInfo.InvariantCulture);
        }

        public static SalDecimal Modulo(SalDecimal a, SalDecimal b) => new SalDecimal(a.Value % b.Value);

        public static SalDecimal AbsValue(SalDecimal n) => new SalDecimal(System.Math.Abs(n.Value));
    }

    /// <summary>SAL's BOOLEAN.</summary>
    [Serializable]
    public struct SalLogic
    {
        private readonly bool _value;

        public SalLogic(bool value)
        {
            _value = value;
        }

        public static explicit operator SalLogic(bool value) => new SalLogic(value);

        public static implicit operator bool(SalLogic value) => value._value;
    }

    /// <summary>SAL's STRING and its functions: 0-based positions, never an exception past the end.</summary>
    [Serializable]
    public sealed class SalString
    {
        private readonly string _value;

        public SalString(string value)
        {
            _value = value ?? string.Empty;
        }

        public static implicit operator string(SalString s) => s?._value;

        public static explicit operator SalString(string s) => new SalString(s);

        public override string ToString() => _value;

        public static string LeftX(string s, long n)
        {
            s = s ?? string.Empty;
            return n <= 0 ? string.Empty : n >= s.Length ? s : s.Substring(0, (int)n);
        }

        public static string RightX(string s, long n)
        {
            s = s ?? string.Empty;
            return n <= 0 ? string.Empty : n >= s.Length ? s : s.Substring(s.Length - (int)n);
        }

        public static string MidX(string s, long pos, long len)
        {
            s = s ?? string.Empty;
            if (pos < 0)
                pos = 0;
            if (pos >= s.Length || len <= 0)
                return string.Empty;
            return s.Substring((int)pos, (int)System.Math.Min(len, s.Length - pos));
        }

        /// <summary>The position of the pattern, ignoring case, or -1.</summary>
        public static SalDecimal Scan(string s, string pattern)
        {
            return (s ?? string.Empty).IndexOf(pattern ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Splits the text at any of the end delimiters into target[0..]; returns the count.</summary>
        public static SalDecimal Tokenize(string source, string startDelimiters, string endDelimiters, SalArray<string> target)
        {
            char[] separators = ((startDelimiters ?? string.Empty) + (endDelimiters ?? string.Empty)).ToCharArray();
            string[] parts = (source ?? string.Empty).Split(separators, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
                target[i] = parts[i];
            return parts.Length;
        }

        /// <summary>The number a text starts with; Null when it holds none.</summary>
        public static SalDecimal ToNumber(string s)
        {
            return decimal.TryParse((s ?? string.Empty).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal value) ? new SalDecimal(value) : SalDecimal.Null;
        }
    }

    /// <summary>The bounds of an array; an upper bound of 2147483648 makes it dynamic.</summary>
    [Serializable]
    public struct Bounds
    {
        public readonly long Lower;
        public readonly long Upper;

        public Bounds(long lower, long upper)
        {
            Lower = lower;
            Upper = upper;
        }
    }

    /// <summary>Marks the class that holds the application's global functions.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class GlobalModuleAttribute : Attribute
    {
    }

    /// <summary>Which methods a reflection lookup may find.</summary>
    public enum MethodVisibility
    {
        Public,
        Protected,
        Private,
        All
    }

    /// <summary>SAL's picture formats.</summary>
    public static class Format
    {
        /// <summary>An integer with the picture's zeros as the least number of digits ("00": 5 → "05").</summary>
        public static string FormatNumber(SalDecimal n, string picture)
        {
            return System.Math.Round(n.Value).ToString(picture, CultureInfo.InvariantCulture);
        }

        /// <summary>dd day, MM month, yyyy year, hhhh hour 0-23, hh hour 1-12, mm minutes; "" for Null.</summary>
        public static string FormatDateTime(SalDate d, string picture)
        {
            if (d.IsNull)
                return string.Empty;
            string net = picture.Replace("hhhh", "HH").Replace("AMPM", "tt");
            return d.Value.ToString(net, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Comparisons of the converted code.</summary>
    public static class CompilerUtil
    {
        public static bool StrGreaterThanOrEqual(string a, string b) => string.CompareOrdinal(a, b) >= 0;

        public static bool StrLessThanOrEqual(string a, string b) => string.CompareOrdinal(a, b) <= 0;
    }
}
