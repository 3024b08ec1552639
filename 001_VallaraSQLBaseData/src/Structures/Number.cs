/*
 * Holds a numeric value in SQLBase's byte encoding and converts it to and from .NET numeric types
 * and DateTime. Byte 0 is a biased base-100 exponent whose top bit marks the sign; the bytes after
 * it are base-100 digit pairs, complemented against 100 for negative values. The From* methods and
 * conversion operators build pairs in ConvertFrom, and ConvertFromEnd then writes the sign and the
 * exponent. The To* methods go through ConvertTo, which undoes the sign, strips trailing zero
 * pairs and hands the pairs to a type-specific ConvertToEndGenerated. Decoded results are cached
 * in the instance.
 */
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.Exceptions;
using Vallara.SQLBase.Data.MessageLayer;
using System;
using System.Linq.Expressions;

namespace Vallara.SQLBase.Data.Structures
{
	internal struct Number : IConvertible
	{
		/// <summary>
		/// The encoded bytes, stored by reference as passed in; the implicit byte[] conversion
		/// hands back this same array.
		/// </summary>
		byte[] buffer;

		/// <summary>
		/// Decoded results, so that a repeated conversion to the same type skips decoding. Because
		/// Number is a struct, a value cached during a call stays in the instance the method ran
		/// on, not in copies taken earlier or in a conversion operator's argument.
		/// </summary>
		long? cachedInteger;
		decimal? cachedDecimal;
		double? cachedDouble;
		float? cachedSingle;
		string cachedString;

		/// <summary>
		/// 24 × 60 × 60 × 10,000,000 ticks of 100 ns each; turns fractional days into ticks and
		/// back.
		/// </summary>
		private const long TicksPerDay = 864000000000L;

		public Number(byte[] number)
		{
			// Twelve bytes is the exponent byte plus the 11 digit pairs that ConvertFrom can
			// produce; a null array fails on the Length read.
			if (number.Length > 12)
			{
				throw new ArgumentException("Byte array is too large for Number.");
			}

			this.buffer = number;
			this.cachedDecimal = null;
			this.cachedDouble = null;
			this.cachedSingle = null;
			this.cachedInteger = null;
			this.cachedString = null;
		}

		public short Exponent
		{
			get { return GetExponent(buffer[0]); }
		}

		public bool Positive
		{
			// ConvertFrom also sets this bit for zero, so zero reads as positive.
			get { return (buffer[0] & 0x80) == 0x80; }
		}

		private T? GetCachedValue<T>()
			where T: struct
		{
			// For Int16 and Int32, Convert.ChangeType narrows the cached Int64 and throws
			// OverflowException when the value does not fit.
			switch (Type.GetTypeCode(typeof(T)))
			{
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.Int32:
				case TypeCode.Int64:
					if (cachedInteger == null)
					{
						return null;
					}

					return (T)Convert.ChangeType(cachedInteger.Value, typeof(T));
				case TypeCode.Single:
					return (T?)(object)cachedSingle;
				case TypeCode.Double:
					return (T?)(object)cachedDouble;
				case TypeCode.Decimal:
					return (T?)(object)cachedDecimal;
				default:
					return null;
			}
		}

		private void SetCachedValue<T>(T value)
			where T: struct
		{
			switch (Type.GetTypeCode(typeof(T)))
			{
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.Int32:
					// Narrower results may have wrapped, so only Int64 results fill the shared cache.
					break;
				case TypeCode.Int64:
					cachedInteger = (long)(object)value;
					break;
				case TypeCode.Single:
					cachedSingle = (float)(object)value;
					break;
				case TypeCode.Double:
					cachedDouble = (double)(object)value;
					break;
				case TypeCode.UInt16:
				case TypeCode.UInt32:
				case TypeCode.UInt64:
					break;
				case TypeCode.Decimal:
					cachedDecimal = (decimal)(object)value;
					break;
			}
		}

		private sbyte GetExponent()
		{
			return GetExponent(buffer[0]);
		}

		/// <summary>
		/// A negative value stores its exponent byte with the bits inverted, so it is inverted back
		/// first; masking then drops the sign bit, and subtracting the bias of 64 gives the signed
		/// base-100 exponent. Example: 0xC2 keeps its bits, masks to 66 and yields 2; its negative
		/// counterpart 0x3D inverts to 0xC2 and also yields 2.
		/// </summary>
		private sbyte GetExponent(byte value)
		{
			sbyte exponent = (sbyte)value;

			if ((exponent & 0x80) != 0x80)
			{
				exponent = (sbyte)~exponent;
			}

			exponent &= 0x7f;
			exponent -= 64;

			return exponent;
		}

		/// <summary>
		/// The value is the digit pairs read as a base-100 integer, times 100 to the power
		/// (exponent − pair count). Example: [0xC2, 12, 34, 0, …] has exponent 2 and two pairs
		/// after trailing zeros are stripped, so it decodes to 1234 × 100^0 = 1234.
		/// </summary>
		private T ConvertTo<T>()
			where T : struct, IConvertible, IComparable
		{
			T? cached = this.GetCachedValue<T>();
			if (cached != null)
			{
				return (T)cached;
			}

			sbyte exponent;
			bool negative = true;
			T result;
			int length;
			byte[] intermediate = new byte[this.buffer.Length];

			exponent = this.GetExponent();

			length = this.buffer.Length - 1;
			Array.Copy(this.buffer, 1, intermediate, 0, length);

			if (Positive)
			{
				negative = false;
			}
			else
			{
				negative = true;
				// For negative values the last byte is the end marker that ConvertFromEnd writes,
				// so it is excluded before each pair is complemented back. Padding pairs stored as
				// 100 become 0 here and are stripped by the next loop.
				length--;

				for (int i = 0; i < length; ++i)
				{
					intermediate[i] = (byte)(100 - intermediate[i]);
				}
			}

			// Each trailing zero pair that is dropped is absorbed by the exponent adjustment
			// below. An all-zero mantissa leaves length 0, which every converter turns into zero.
			for (int i = length - 1; length > 0 && intermediate[i] == 0; --i, --length)
				;

			// Moves the exponent from before the first pair to after the last one, so the
			// converters can build an integer from the pairs and then scale it.
			exponent = (sbyte)(exponent - length);

			ConvertToEnd(length, exponent, negative, intermediate, out result);

			SetCachedValue(result);

			return result;
		}

		private void ConvertToEnd<T>(int length, sbyte exponent, bool negative, byte[] intermediate, out T result)
			where T : struct, IConvertible, IComparable
		{
			result = default(T);

			// An integer result drops the fractional digits first, so only the integral part is
			// combined and a long fraction cannot overflow it.
			TypeCode typeCode = Type.GetTypeCode(typeof(T));
			// Example: 12.34 arrives as pairs 12 and 34 with exponent −1 and leaves as one pair
			// with exponent 0, giving 12. If every pair is fractional, length reaches 0 and the
			// result is 0.
			if (typeCode == TypeCode.Int16 || typeCode == TypeCode.Int32 || typeCode == TypeCode.Int64)
			{
				for (; exponent < 0 && length > 0; exponent++, length--)
					;
			}

			// You'd think C# had native delegate support for explicit conversion operators... you thought wrong!
			switch (typeCode)
			{
				case TypeCode.Int16:
					short r16;
					ConvertToEndGenerated(length, exponent, negative, intermediate, out r16);
					result = (T)((object)r16);
					break;
				case TypeCode.Int32:
					int r32;
					ConvertToEndGenerated(length, exponent, negative, intermediate, out r32);
					result = (T)((object)r32);
					break;
				case TypeCode.Int64:
					long r64;
					ConvertToEndGenerated(length, exponent, negative, intermediate, out r64);
					result = (T)((object)r64);
					break;
				case TypeCode.Single:
					double rf;
					ConvertToEndGenerated(length, exponent, negative, intermediate, out rf);
					// Single is computed in double precision and narrowed once at the end.
					result = (T)((object)((float)rf));
					break;
				case TypeCode.Double:
					double rd;
					ConvertToEndGenerated(length, exponent, negative, intermediate, out rd);
					result = (T)((object)rd);
					break;
				case TypeCode.Decimal:
					decimal rm;
					ConvertToEndGenerated(length, exponent, negative, intermediate, out rm);
					result = (T)((object)rm);
					break;
				default:
					throw new InvalidCastException("Type passed in for numeric conversion is not a numeric type.");
			}
		}

		/// <summary>
		/// Multiplies by adding input to a running sum multiplier times, with Kahan compensation
		/// carrying each addition's rounding error into the next. The cost grows linearly with
		/// multiplier, and a multiplier of 0 or less returns 0.
		/// </summary>
		private static double KahanSumMultiply(double input, int multiplier)
		{
			double extraBits = 0.0;
			Double_t sum = new Double_t(0.0);

			for (int i = 0; i < multiplier; i++)
			{
				double y = input - extraBits;
				double t = sum.double_value + y;
				extraBits = (t - sum.double_value) - y;
				sum.double_value = t;
			}

			return sum.double_value;
		}

		/// <summary>
		/// Takes the exponent as the count of decimal digits before the point and writes byte 0. An
		/// odd count rounds up, since a single leading digit still fills a whole pair. The halved
		/// value is biased by 64 and gets the top bit when positive, or is inverted with the top
		/// bit clear when negative. Example: 1234 has 4 digits, giving 66 | 0x80 = 0xC2; for 123
		/// the 3 rounds up to 4 and gives the same byte.
		/// </summary>
		private static byte[] ConvertFromEnd(byte[] result, bool negative, sbyte tensExponent)
		{
			int iter;
			sbyte exponent;

			if (negative)
			{
				// Complements pairs 1 through 10 against 100, so unused zero pairs become 100; the
				// final byte is then set to 101, and ConvertTo drops that byte for negative
				// values.
				for (iter = 1; iter < result.Length - 1; ++iter)
				{
					result[iter] = (byte)(100 - result[iter]);
				}

				result[result.Length - 1] = 101;
			}

			iter = 0;

			// Example: −1 is odd in two's complement and becomes 0, so 0.05, with digit exponent
			// −1, stores exponent 0.
			if ((tensExponent & 0x1) != 0)
			{
				tensExponent++;
			}

			exponent = (sbyte)(tensExponent / 2);
			result[iter] = (byte)(exponent + 64);

			if (negative)
			{
				result[iter] = (byte)(~result[iter] & ~0x80);
			}
			else
			{
				result[iter] = (byte)(result[iter] | 0x80);
			}

			return result;
		}

		TypeCode IConvertible.GetTypeCode()
		{
			return TypeCode.Object;
		}

		public bool ToBoolean(IFormatProvider provider = null)
		{
			// Only 0 and 1 are accepted after truncation toward zero, so 0.5 decodes to 0 and
			// reads as false.
			short value = this.ConvertTo<short>();

			if (value < 0 || value > 1)
			{
				throw new InvalidCastException("Cannot convert Number to boolean.");
			}

			return value == 1;
		}

		public byte ToByte(IFormatProvider provider = null)
		{
			short temp = this.ConvertTo<short>();
			if (temp > byte.MaxValue)
			{
				throw new OverflowException();
			}

			return (byte)temp;
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public DateTime ToDateTime(IFormatProvider provider = null)
		{
			// The value counts days from SQLBaseConstant.DATETIME_START. The whole part is added
			// as days and the fraction as rounded ticks; for example, 1.5 adds one day and
			// 432,000,000,000 ticks, which is 12 hours.
			decimal days = this.ConvertTo<decimal>();
			long wholeDays = (long)Math.Truncate(days);

			long sharedTicks = (long)Math.Round((days - wholeDays) * TicksPerDay);

			DateTime result = SQLBaseConstant.DATETIME_START.AddDays(wholeDays);
			result = result.AddTicks(sharedTicks);

			return result;
		}

		public decimal ToDecimal(IFormatProvider provider = null)
		{
			return this.ConvertTo<decimal>();
		}

		public double ToDouble(IFormatProvider provider = null)
		{
			return this.ConvertTo<double>();
		}

		public short ToInt16(IFormatProvider provider = null)
		{
			return this.ConvertTo<short>();
		}

		public int ToInt32(IFormatProvider provider = null)
		{
			return this.ConvertTo<int>();
		}

		public long ToInt64(IFormatProvider provider = null)
		{
			return this.ConvertTo<long>();
		}

		public sbyte ToSByte(IFormatProvider provider = null)
		{
			short value = this.ConvertTo<short>();
			if (value > sbyte.MaxValue)
			{
				throw new OverflowException();
			}

			return (sbyte)value;
		}

		public float ToSingle(IFormatProvider provider = null)
		{
			return this.ConvertTo<float>();
		}

		public string ToString(IFormatProvider provider)
		{
			return this.ToString();
		}

		public object ToType(Type conversionType, IFormatProvider provider = null)
		{
			throw new InvalidCastException();
		}

		public ushort ToUInt16(IFormatProvider provider = null)
		{
			// Each unsigned conversion decodes into a wider signed type, or into decimal for
			// UInt64, so values above the target's signed range still reach the MaxValue check.
			int value = this.ConvertTo<int>();
			if (value > ushort.MaxValue)
			{
				throw new OverflowException();
			}

			return (ushort)value;
		}

		public uint ToUInt32(IFormatProvider provider = null)
		{
			long value = this.ConvertTo<long>();
			if (value > uint.MaxValue)
			{
				throw new OverflowException();
			}

			return (uint)value;
		}

		public ulong ToUInt64(IFormatProvider provider = null)
		{
			decimal value = this.ConvertTo<decimal>();
			if (value > ulong.MaxValue)
			{
				throw new OverflowException();
			}

			return (ulong)value;
		}

		public static Number FromBoolean(bool value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom((decimal)(value ? 1 : 0)));
		}

		public static Number FromByte(byte value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom((decimal)value));
		}

		public static Number FromDateTime(DateTime value, IFormatProvider provider = null)
		{
			// Inverse of ToDateTime: the tick distance from DATETIME_START is divided by
			// TicksPerDay in decimal, so 36 hours after the start becomes 1.5.
			return new Number(ConvertFrom((decimal)(value.Ticks - SQLBaseConstant.DATETIME_START.Ticks) / TicksPerDay));
		}

		public static Number FromDecimal(decimal value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom(value));
		}

		public static Number FromDouble(double value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom(value));
		}

		public static Number FromInt16(short value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom((decimal)value));
		}

		public static Number FromInt32(int value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom((decimal)value));
		}

		public static Number FromInt64(long value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom((decimal)value));
		}

		public static Number FromSByte(sbyte value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom((decimal)value));
		}

		public static Number FromSingle(float value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom(value));
		}

		public static Number FromUInt16(ushort value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom((decimal)value));
		}

		public static Number FromUInt32(uint value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom((decimal)value));
		}

		public static Number FromUInt64(ulong value, IFormatProvider provider = null)
		{
			return new Number(ConvertFrom((decimal)value));
		}

		public override string ToString()
		{
			if (this.cachedString != null)
			{
				return cachedString;
			}

			DataConverter converter = new DataConverter();
			// Formatting is delegated to DataConverter on the raw bytes, and the text is cached
			// like the numeric results.
			cachedString = converter.getString(this.buffer.Length, SQLBaseDbType.Numeric, this.buffer);

			return cachedString;
		}

		///<summary>
		///	Implicit conversions from basic types to Number
		///</summary>

		public static implicit operator byte[](Number n)
		{
			return n.buffer;
		}

		public static implicit operator DateTime(Number n)
		{
			return n.ToDateTime();
		}

		public static implicit operator Number(DateTime n)
		{
			return FromDateTime(n);
		}

		public static implicit operator Number(sbyte n)
		{
			return FromSByte(n);
		}

		public static implicit operator Number(byte n)
		{
			return FromByte(n);
		}

		public static implicit operator Number(short n)
		{
			return FromInt16(n);
		}

		public static implicit operator Number(ushort n)
		{
			return FromUInt16(n);
		}

		public static implicit operator Number(int n)
		{
			return FromInt32(n);
		}

		public static implicit operator Number(uint n)
		{
			return FromUInt32(n);
		}

		public static implicit operator Number(long n)
		{
			return FromInt64(n);
		}

		public static implicit operator Number(ulong n)
		{
			return FromUInt64(n);
		}

		///<summary>
		///	Explicit conversions from Number to basic types
		///</summary>

		public static explicit operator TimeSpan(Number n)
		{
			// Only TimeOfDay of the decoded DateTime is kept, so the whole-day count is discarded.
			return n.ToDateTime().TimeOfDay;
		}

		public static explicit operator decimal(Number n)
		{
			return n.ToDecimal();
		}

		public static explicit operator double(Number n)
		{
			return n.ToDouble();
		}

		public static explicit operator float(Number n)
		{
			return n.ToSingle();
		}

		public static explicit operator bool(Number n)
		{
			return n.ToBoolean();
		}

		public static explicit operator sbyte(Number n)
		{
			return n.ToSByte();
		}

		public static explicit operator byte(Number n)
		{
			return n.ToByte();
		}

		public static explicit operator short(Number n)
		{
			return n.ToInt16();
		}

		public static explicit operator ushort(Number n)
		{
			return n.ToUInt16();
		}

		public static explicit operator int(Number n)
		{
			return n.ToInt32();
		}

		public static explicit operator uint(Number n)
		{
			return n.ToUInt32();
		}

		public static explicit operator long(Number n)
		{
			return n.ToInt64();
		}

		public static explicit operator ulong(Number n)
		{
			return n.ToUInt64();
		}

		///<summary>
		/// Explicit conversion from a byte array
		///</summary>

		public static explicit operator Number(byte[] b)
		{
			return new Number(b);
		}

		///<summary>
		///	Explicit conversions from basic types to Number
		///</summary>

		public static explicit operator Number(decimal n)
		{
			return FromDecimal(n);
		}

		public static explicit operator Number(double n)
		{
			return FromDouble(n);
		}

		public static explicit operator Number(float n)
		{
			return FromSingle(n);
		}

		public static explicit operator Number(bool n)
		{
			return Number.FromBoolean(n);
		}

		///<summary>
		///	Internal abstracted conversions between native-species ints/decs and SQLBase-Number
		///</summary>

		private static Number ConvertFrom(double number)
		{
			// Works in three stages: it scales the magnitude to one digit before the point while
			// counting decimal digits in exponent, then peels off two-digit pairs by multiplying
			// the remainder by 100, then lets ConvertFromEnd apply the sign and the exponent.
			// Multiplications go through KahanSumMultiply to limit double rounding drift. Example:
			// 1234 scales to 1.234 with exponent 4, is widened to 12.34, and yields pairs 12 and
			// 34.
			bool negative = true;
			sbyte exponent = 1;
			byte[] result = new byte[12];
			sbyte tensExponent = 0;
			int decimalExponent = 0;

			negative = number < 0;
			if (negative)
			{
				number = -number;
			}

			double numberCopy = number;
			double integralPart = Math.Truncate(number);
			double decimalPart = number - integralPart;

			while (number >= 10)
			{
				exponent++;
				number /= 10;
			}

			bool decimalPlace = false;

			if (number != 0)
			{
				// For whole numbers, decimalExponent becomes the count of trailing zeros (1200
				// gives 2, 1234 gives 0) and tensExponent the digit count. The pair loop then ends
				// once tensExponent reaches 0 or falls below decimalExponent, even if float error
				// leaves a nonzero remainder.
				if (decimalPart == 0)
				{
					decimalPlace = true;
					tensExponent = exponent;
					decimalExponent = 0;

					while (true)
					{
						numberCopy = numberCopy / 10;
						integralPart = Math.Truncate(numberCopy);
						decimalPart = numberCopy - integralPart;

						if (decimalPart != 0)
						{
							break;
						}

						decimalExponent++;
					}
				}

				// Values below 1 are scaled up, one exponent step lower each time; 0.05 ends as 5
				// with exponent −1.
				while (number < 1)
				{
					exponent--;
					number = KahanSumMultiply(number, 10);
				}
			}

			int iter = 0;
			// Pairs are grouped from the decimal point. With an even digit count the first pair
			// holds two digits (12 of 1234), so the second digit is moved in front of the point;
			// with an odd count it holds one (1 of 123).
			if (exponent % 2 == 0 && number < 10)
			{
				number = KahanSumMultiply(number, 10);
			}

			while (number != 0)
			{
				iter++;

				// result[0] holds the exponent, so at most 11 pairs fit; further digits are
				// dropped after a log warning.
				if (iter >= result.Length)
				{
					Log.Warning(Log.Facility.DRIVER, String.Format("Numeric overflow: {0} has too many digits of precision for SQLBase, value truncated.", number));
					break;
				}

				ushort result_part = (ushort)Math.Truncate(number);

				// if our remainder was greater then .9, we round up - SQLBase doesn't produce numbers will all 9's in them
				// after the decimal, instead pulling it up - even if the algorithm is exactly converting, .9999999 would
				// just as much as .9 as far as client privilege goes
				if (decimalPlace && (tensExponent == decimalExponent && (number - result_part) > 0.9))
				{
					result_part++;
					if (result_part == 10)
					{
						result_part = 1;
						exponent++;
					}
				}

				result[iter] = (byte)result_part;

				if (decimalPlace)
				{
					if (tensExponent == 0 || tensExponent < decimalExponent)
					{
						number = 0;
						continue;
					}

					if (tensExponent > 0)
					{
						tensExponent--;
					}
				}

				// Shifts the next pair in front of the point and subtracts the pair just stored:
				// 12.34 becomes 1234 − 1200 = 34.
				number = KahanSumMultiply(number, 100);
				result_part = (ushort)(result_part * 100);
				number = number - result_part;
			}

			result = ConvertFromEnd(result, negative, exponent);

			return new Number(result);
		}

		private static Number ConvertFrom(decimal number)
		{
			// Same algorithm as the double overload, but in exact decimal arithmetic, so no
			// compensated multiply is needed. Every integer From* method and FromDateTime widen
			// their input to decimal and come here.
			bool negative = true;
			sbyte exponent = 1;
			byte[] result = new byte[12];
			sbyte tensExponent = 0;
			int decimalExponent = 0;

			negative = number < decimal.Zero;
			if (negative)
			{
				number = -number;
			}

			decimal numberCopy = number;
			decimal integralPart = Math.Truncate(number);
			decimal decimalPart = number - integralPart;

			while (number >= 10)
			{
				exponent++;
				number /= 10;
			}

			bool decimalPlace = false;

			// Zero skips every scaling and pair loop and leaves all pairs 0; exponent 1 then
			// rounds up to 2 and encodes as 0xC1.
			if (number != decimal.Zero)
			{
				if (decimalPart == 0)
				{
					decimalPlace = true;
					tensExponent = exponent;
					decimalExponent = 0;

					while (true)
					{
						numberCopy = numberCopy / 10;
						integralPart = Math.Truncate(numberCopy);
						decimalPart = numberCopy - integralPart;

						if (decimalPart != decimal.Zero)
						{
							break;
						}

						decimalExponent++;
					}
				}

				while (number < 1)
				{
					exponent--;
					number *= 10;
				}
			}

			int iter = 0;
			if (exponent % 2 == 0 && number < 10)
			{
				number *= 10;
			}

			while (number != decimal.Zero)
			{
				iter++;

				if (iter >= result.Length)
				{
					Log.Warning(Log.Facility.DRIVER, String.Format("Numeric overflow: {0} has too many digits of precision for SQLBase, value truncated.", number));
					break;
				}

				ushort result_part = (ushort)Math.Truncate(number);

				// if our remainder was greater then .9, we round up - SQLBase doesn't produce numbers will all 9's in them
				// after the decimal, instead pulling it up - even if the algorithm is exactly converting, .9999999 would
				// just as much as .9 as far as client privilege goes
				if (decimalPlace && (tensExponent == decimalExponent && ((number - result_part) > .9M)))
				{
					result_part++;
					if (result_part == 10)
					{
						result_part = 1;
						exponent++;
					}
				}

				result[iter] = (byte)result_part;

				if (decimalPlace)
				{
					if (tensExponent == 0 || tensExponent < decimalExponent)
					{
						number = 0;
						continue;
					}

					if (tensExponent > 0)
					{
						tensExponent--;
					}
				}

				number *= 100;
				result_part = (ushort)(result_part * 100);
				number = number - result_part;
			}

			result = ConvertFromEnd(result, negative, exponent);

			return new Number(result);
		}

		///<summary>
		///	Internal abstracted conversions from SQLBase-Number to native integral formats
		///</summary>

		private void ConvertToEndGenerated(int length, sbyte exponent, bool negative, byte[] intermediate, out short result)
		{
			// Reads the pairs as a base-100 integer, applies the exponent by dividing or
			// multiplying by 100 per step, and negates last. Arithmetic is unchecked, so a value
			// outside the type's range wraps instead of throwing: pairs 12 and 34 with exponent 1
			// give 1234 × 100 = 123400, which wraps in Int16.
			result = 0;

			for (int iter = 0; iter < length; iter++)
			{
				result = unchecked((short)(result * 100 + intermediate[iter]));
			}

			for (; exponent < 0; exponent++)
			{
				result = unchecked((short)(result / 100));
			}

			for (; exponent > 0; exponent--)
			{
				result = unchecked((short)(result * 100));
			}

			if (negative)
			{
				result = unchecked((short)(-result));
			}
		}

		private void ConvertToEndGenerated(int length, sbyte exponent, bool negative, byte[] intermediate, out int result)
		{
			// Same steps as the Int16 overload, wrapping at 32 bits.
			result = 0;

			for (int iter = 0; iter < length; iter++)
			{
				result = unchecked(result * 100 + intermediate[iter]);
			}

			for (; exponent < 0; exponent++)
			{
				result = unchecked(result / 100);
			}

			for (; exponent > 0; exponent--)
			{
				result = unchecked(result * 100);
			}

			if (negative)
			{
				result = unchecked(-result);
			}
		}

		private void ConvertToEndGenerated(int length, sbyte exponent, bool negative, byte[] intermediate, out long result)
		{
			// Same steps as the Int16 overload, wrapping at 64 bits.
			result = 0;

			for (int iter = 0; iter < length; iter++)
			{
				result = unchecked(result * 100 + intermediate[iter]);
			}

			for (; exponent < 0; exponent++)
			{
				result = unchecked(result / 100);
			}

			for (; exponent > 0; exponent--)
			{
				result = unchecked(result * 100);
			}

			if (negative)
			{
				result = unchecked(-result);
			}
		}

		private void ConvertToEndGenerated(int length, sbyte exponent, bool negative, byte[] intermediate, out double result)
		{
			// Pairs are accumulated with compensated multiplies. A negative exponent is applied as
			// one division by 100^|exponent| (the loop body runs once), while a positive one
			// multiplies by 100 per step. Example: pairs 12 and 34 with exponent −1 give 1234 /
			// 100 = 12.34.
			result = 0.0;

			for (int iter = 0; iter < length; iter++)
			{
				result = KahanSumMultiply(result, 100) + intermediate[iter];
			}

			while (exponent < 0)
			{
				result = result / Math.Pow(100.0, Math.Abs(exponent));
				exponent = 0;
			}

			while (exponent > 0)
			{
				result = KahanSumMultiply(result, 100);
				exponent--;
			}

			if (negative)
			{
				result = unchecked(-result);
			}
		}

		private void ConvertToEndGenerated(int length, sbyte exponent, bool negative, byte[] intermediate, out decimal result)
		{
			// Decimal arithmetic is checked in any context, so a result beyond decimal's range
			// throws OverflowException; dividing by 100 per step stays exact, so pairs 12 and 34
			// with exponent −1 give exactly 12.34.
			result = 0;

			for (int iter = 0; iter < length; iter++)
			{
				result = result * 100 + intermediate[iter];
			}

			for (; exponent < 0; exponent++)
			{
				result = result / 100;
			}

			for (; exponent > 0; exponent--)
			{
				result = result * 100;
			}

			if (negative)
			{
				result = unchecked(-result);
			}
		}
	}
}
