// Stand-in for ScottGarland.BigInteger: an arbitrary-size integer (the game's money and hit points) over System.Numerics.BigInteger.
using System.Globalization;

namespace ScottGarland
{
	public struct BigInteger
	{
		readonly System.Numerics.BigInteger value;

		BigInteger(System.Numerics.BigInteger v)
		{
			value = v;
		}

		public BigInteger(long number)
		{
			value = number;
		}

		// Decimal digits with an optional sign (white space around them allowed); anything else throws a FormatException.
		public BigInteger(string digits)
		{
			value = System.Numerics.BigInteger.Parse(digits, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public static implicit operator BigInteger(long number) { return new BigInteger(number); }

		public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
		public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
		public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
		public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }
		public static BigInteger operator %(BigInteger a, BigInteger b) { return new BigInteger(a.value % b.value); }

		public static bool operator ==(BigInteger a, BigInteger b) { return a.value == b.value; }
		public static bool operator !=(BigInteger a, BigInteger b) { return a.value != b.value; }
		public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
		public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
		public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
		public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }

		public override bool Equals(object obj)
		{
			return obj is BigInteger && ((BigInteger)obj).value == value;
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
