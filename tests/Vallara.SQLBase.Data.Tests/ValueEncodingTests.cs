using System;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.MessageLayer;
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

        [Theory]
        [InlineData("1", new byte[] { 0xC1, 0x01 })]
        [InlineData("12.5", new byte[] { 0xC1, 0x0C, 0x32 })]
        [InlineData("123", new byte[] { 0xC2, 0x01, 0x17 })]
        [InlineData("0.05", new byte[] { 0xC0, 0x05 })]
        public void NumbersEncodeAsTheServerWritesThem(string value, byte[] expected)
        {
            decimal number = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(expected, Significant(Number.FromDecimal(number)));
            Assert.Equal(number, new Number(expected).ToDecimal());
        }

        [Fact]
        public void NegativeNumbersRoundTrip()
        {
            byte[] bytes = Number.FromDecimal(-12.5m);
            Assert.False(new Number(bytes).Positive);
            Assert.Equal(-12.5m, new Number(bytes).ToDecimal());
        }

        [Fact]
        public void DatesAreDaysSince1899()
        {
            var noon = new DateTime(2024, 1, 2, 12, 0, 0);
            byte[] bytes = Number.FromDateTime(noon);
            Assert.Equal(new byte[] { 0xC3, 0x04, 0x34, 0x5D, 0x32 }, Significant(bytes));
            Assert.Equal(noon, new Number(bytes).ToDateTime());
        }

        [Fact]
        public void ConverterReadsColumnsByTheirType()
        {
            var converter = new DataConverter();
            Assert.Equal(12.5m, converter.GetObjectForBytes(SQLBaseType.Decimal, new byte[] { 0xC1, 0x0C, 0x32 }, FloatOption.Decimal, LongVarcharOption.Default));
            Assert.Equal(123, Convert.ToInt32(converter.GetObjectForBytes(SQLBaseType.Integer, new byte[] { 0xC2, 0x01, 0x17 }, FloatOption.Decimal, LongVarcharOption.Default)));
            Assert.Equal(new DateTime(2024, 1, 2, 12, 0, 0),
                converter.GetObjectForBytes(SQLBaseType.Timestamp, new byte[] { 0xC3, 0x04, 0x34, 0x5D, 0x32 }, FloatOption.Decimal, LongVarcharOption.Default));
        }
    }
}
