using System;
using System.Runtime.InteropServices;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Constants shared by the messages.
    /// </summary>
    internal class SQLBaseConstant
    {
        /// <summary>Longest client (module) name; the connect request keeps one more byte.</summary>
        public const int SQLB_MAX_MODULE_SIZE = 12;

        public const byte SQLB_TRUE = 1;

        /// <summary>Day 0 of the server's date numbers.</summary>
        public static readonly DateTime DATETIME_START = new DateTime(1899, 12, 30);
    }

    /// <summary>
    /// Bit helpers of the message code.
    /// </summary>
    internal static class SupportClass
    {
        /// <summary>Shifts right, filling with zero bits.</summary>
        public static int URShift(int number, int bits)
        {
            return (int)((uint)number >> bits);
        }

        public static byte[] ToByteArray(byte[] bytes)
        {
            return bytes;
        }
    }

    /// <summary>
    /// Reads little-endian values at an offset of a byte array.
    /// </summary>
    internal class SQLBaseByteStreamWithOffsets
    {
        public short readShort(byte[] bytes, int offset)
        {
            return BitConverter.ToInt16(bytes, offset);
        }
    }

    /// <summary>
    /// Calls into the platform that tell the default text encoding.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>The categories of setlocale; the values are those of glibc.</summary>
        internal enum LocaleCategory
        {
            CType = 0,
            All = 6
        }

        [DllImport("kernel32.dll")]
        internal static extern int GetACP();

        [DllImport("libc", CharSet = CharSet.Ansi, BestFitMapping = false)]
        internal static extern IntPtr setlocale(LocaleCategory category, string locale);
    }
}
