/*
 * Reinterprets one 64-bit pattern as either a double or a ulong by placing both fields at offset
 * 0, so writing one field changes the other. Number keeps the running sum of its compensated
 * multiply in one of these. The operators compare and step the raw bits rather than the numeric
 * value.
 */
using System;
using System.Runtime.InteropServices;

namespace Vallara.SQLBase.Data.Structures
{
	[StructLayout(LayoutKind.Explicit)]
	internal struct Double_t
	{
		[FieldOffset(0)]
		public Double double_value;
		[FieldOffset(0)]
		public UInt64 long_value;

		public Double_t(double value)
		{
			// Both fields must be assigned before the constructor ends, and because they overlap,
			// the later write decides the bits.
			long_value = 0;
			double_value = value;
		}

		public Double_t(ulong value)
		{
			double_value = 0;
			long_value = value;
		}

		public override string ToString()
		{
			return double_value.ToString();
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Double_t))
			{
				return false;
			}

			Double_t dbl = (Double_t)obj;

			// Equality compares bits, so 0.0 and -0.0 differ, while two NaNs with identical bits
			// match.
			return long_value == dbl.long_value;
		}

		public override int GetHashCode()
		{
			return (long_value.GetHashCode());
		}

		public static implicit operator Double(Double_t d)
		{
			return d.double_value;
		}

		public static implicit operator Double_t(Double d)
		{
			return new Double_t(d);
		}

		public static Double_t operator ++(Double_t lhs)
		{
			return new Double_t(lhs.long_value + 1);
		}

		public static Double_t operator --(Double_t lhs)
		{
			return new Double_t(lhs.long_value - 1);
		}

		public static Double_t operator +(Double_t lhs, UInt64 rhs)
		{
			return new Double_t(lhs.long_value + rhs);
		}

		public static Double_t operator -(Double_t lhs, UInt64 rhs)
		{
			return new Double_t(lhs.long_value - rhs);
		}

		public static Double_t operator &(Double_t lhs, UInt64 rhs)
		{
			return new Double_t(lhs.long_value & rhs);
		}

		public static Double_t operator |(Double_t lhs, UInt64 rhs)
		{
			return new Double_t(lhs.long_value | rhs);
		}

		public static bool operator ==(Double_t lhs, Double_t rhs)
		{
			return lhs.long_value == rhs.long_value;
		}

		public static bool operator !=(Double_t lhs, Double_t rhs)
		{
			return lhs.long_value != rhs.long_value;
		}
	}
}
