// Replacement for the Ixberex framework: EInt and EFloat, plain value holders that convert to and from int and float.
using System.Globalization;

namespace Ixberex
{
    public struct EInt
    {
        private int m_Value;

        public static implicit operator EInt(int value) { return new EInt { m_Value = value }; }

        public static implicit operator int(EInt value) { return value.m_Value; }

        public override string ToString() { return m_Value.ToString(CultureInfo.InvariantCulture); }
    }

    public struct EFloat
    {
        private float m_Value;

        public static implicit operator EFloat(float value) { return new EFloat { m_Value = value }; }

        public static implicit operator float(EFloat value) { return value.m_Value; }

        public override string ToString() { return m_Value.ToString(CultureInfo.InvariantCulture); }
    }
}
