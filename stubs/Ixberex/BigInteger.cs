// Replacement for the Ixberex framework: a signed big integer for money, handed on to System.Numerics.BigInteger.
using System.Globalization;

namespace Ixberex
{
    // Division truncates toward zero. ToString gives plain decimal digits, "-" first when negative,
    // and the string constructor reads that form back.
    public struct BigInteger
    {
        private readonly System.Numerics.BigInteger m_Value;

        private BigInteger(System.Numerics.BigInteger value) { m_Value = value; }

        public BigInteger(int value) { m_Value = value; }

        public BigInteger(long value) { m_Value = value; }

        public BigInteger(string value) { m_Value = System.Numerics.BigInteger.Parse(value, CultureInfo.InvariantCulture); }

        public static implicit operator BigInteger(int value) { return new BigInteger(value); }

        public static implicit operator BigInteger(long value) { return new BigInteger(value); }

        public static BigInteger operator -(BigInteger a) { return new BigInteger(-a.m_Value); }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value + b.m_Value); }

        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value - b.m_Value); }

        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value * b.m_Value); }

        public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value / b.m_Value); }

        public static BigInteger operator %(BigInteger a, BigInteger b) { return new BigInteger(a.m_Value % b.m_Value); }

        public static bool operator <(BigInteger a, BigInteger b) { return a.m_Value < b.m_Value; }

        public static bool operator >(BigInteger a, BigInteger b) { return a.m_Value > b.m_Value; }

        public static bool operator <=(BigInteger a, BigInteger b) { return a.m_Value <= b.m_Value; }

        public static bool operator >=(BigInteger a, BigInteger b) { return a.m_Value >= b.m_Value; }

        public override string ToString() { return m_Value.ToString(CultureInfo.InvariantCulture); }
    }
}
