using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// The game's text helper: money shortened with unit letters, as the HUD shows it.
	/// </summary>
	public static class StringHelper
	{
		/// <summary>
		/// Three digits and a unit, cut not rounded: 999, 1.23K, 45.6M, 7.89B, 1.00T, then aa, ab,
		/// ... az, ba ... for each further thousand.
		/// </summary>
		public static string FormatBigMoney(BigInteger money)
		{
			string digits = money.ToString();
			if (digits.Length <= 3)
			{
				return digits;
			}
			int unit = (digits.Length - 1) / 3;
			int head = digits.Length - unit * 3;
			string text = digits.Substring(0, head);
			if (head < 3)
			{
				text += "." + digits.Substring(head, 3 - head);
			}
			return text + GetUnit(unit);
		}

		static string GetUnit(int unit)
		{
			if (unit <= 4)
			{
				return "KMBT".Substring(unit - 1, 1);
			}
			int index = unit - 5;
			return string.Concat((char)('a' + index / 26), (char)('a' + index % 26));
		}
	}
}
