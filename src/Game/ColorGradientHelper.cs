/*
 * Maps a progress value onto an array of colors split into equal segments. The Color overload
 * blends the two colors bounding the value. The string overload turns the start color of the
 * value's segment into a Color through CommonPalette.
 */
using UnityEngine;

namespace SydaTia.Game
{
	public class ColorGradientHelper
	{
		public ColorGradientHelper ()
		{
		}

		/// <summary>
		/// 根据颜色进度，计算平滑过渡的颜色
		/// </summary>
		/// <returns>The color.</returns>
		/// <param name="colors">Colors.</param>
		/// <param name="precent">Precent.</param>
		public static Color CalcualteColor (Color[] colors, float precent)
		{
			if (precent >= 1) {
				return colors [colors.Length - 1];
			}

			// There are Length-1 segments, each of width aver. With 3 colors aver is 0.5, and
			// precent 0.75 gives index 1, startPrecent 0.5 and subPrecent 0.5, so the result lies
			// halfway between colors[1] and colors[2].
			float aver = 1f / (colors.Length - 1);

			int index = (int)(precent / aver);
			// Catches values that land on or past the last color without reaching 1.
			if (index >= colors.Length - 1) {
				return colors [colors.Length - 1];
			}

			float startPrecent = aver * index;
			float subPrecent = (precent - startPrecent) / aver;

			Color c1 = colors [index];
			Color c2 = colors [index + 1];

			float rp2 = 1 - subPrecent;
			float r = c1.r * rp2 + c2.r * subPrecent;
			float g = c1.g * rp2 + c2.g * subPrecent;
			float b = c1.b * rp2 + c2.b * subPrecent;
			float a = c1.a * rp2 + c2.a * subPrecent;

			return new Color (r, g, b, a);
		}

		/// <summary>
		/// 根据颜色进度，计算颜色
		/// </summary>
		/// <returns>The color.</returns>
		/// <param name="colors">Colors.</param>
		/// <param name="precent">Precent.</param>
		public static Color CalcualteColor (string[] colors, float precent)
		{
			// Unlike the Color overload, nothing is blended here: the result jumps from one listed
			// color to the next at each segment boundary.
			if (precent >= 1) {
				return CommonPalette.StringToColor (colors [colors.Length - 1]);
			}

			float aver = 1f / (colors.Length - 1);

			int index = (int)(precent / aver);
			if (index >= colors.Length - 1) {
				return CommonPalette.StringToColor (colors [colors.Length - 1]);
			}

			return CommonPalette.StringToColor(colors[index]);
		}
	}
}
