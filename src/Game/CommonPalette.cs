/*
 * Turns hexadecimal color strings into Unity colors by parsing each one to an int and splitting
 * out its red, green and blue bytes.
 */
using UnityEngine;
using System;

namespace SydaTia.Game
{
	public class CommonPalette
	{
		public CommonPalette ()
		{
		}

		/// <summary>
		/// 转换字符串为颜色
		/// </summary>
		/// <returns>The to color.</returns>
		/// <param name="colorStr">颜色字符串</param>
		public static Color StringToColor (string colorStr)
		{
			// Null or empty input gives a default Color with every channel at 0.
			if (string.IsNullOrEmpty (colorStr)) {
				return new Color ();
			}

			int colorInt = Int32.Parse (colorStr, System.Globalization.NumberStyles.AllowHexSpecifier);
			return IntToColor (colorInt);
		}

		public static Color IntToColor (int colorInt)
		{
			float c = 255;

			// Only the low 24 bits are used, and alpha is always 1.
			int blue = colorInt & 0xFF;

			int green = colorInt & 0xFF00;
			green >>= 8;

			int red = colorInt & 0xFF0000;
			red >>= 16;

			return new Color (red / c, green / c, blue / c, 1f);
		}
	}
}
