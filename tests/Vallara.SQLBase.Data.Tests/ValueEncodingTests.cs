using System;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.Structures;
using Xunit;

namespace Vallara.SQLBase.Data.Tests
{
    /// <summary>The server's number form (base 100, exponent + 64) and its dates in days since 1899-12-30.</summary>
    public class ValueEncodingTests
    {
        /// <summary>The bytes before the zero padding of the 12-byte buffer.</summary>
        private static byte[] Significant(byte[] buffer)
        {
            int length = buffer.Length;
            while (length > 0 && buffer[length - 1] == 0)
                length--;
            return buffer.AsSpan(0, length).ToArray();
        }

        [Fact]
        public void NumbersEncodeAsTheServerWritesThemAndRoundTrip()
        {
            Assert.Equal(new byte[] { 0xC1, 0x0C, 0x32 }, Significant(Number.FromDecimal(12.5m)));
            Assert.Equal(12.5m, new Number(new byte[] { 0xC1, 0x0C, 0x32 }).ToDecimal());
            // A negative number is stored complemented: its own branch both ways.
            byte[] negative = Number.FromDecimal(-12.5m);
            Assert.False(new Number(negative).Positive);
            Assert.Equal(-12.5m, new Number(negative).ToDecimal());
        }

        [Fact]
        public void DatesAreDaysSince1899()
        {
            var noon = new DateTime(2024, 1, 2, 12, 0, 0);
            byte[] bytes = Number.FromDateTime(noon);
            Assert.Equal(new byte[] { 0xC3, 0x04, 0x34, 0x5D, 0x32 }, Significant(bytes));
            Assert.Equal(noon, new Number(bytes).ToDateTime());
        }
    }
}
