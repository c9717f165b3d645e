// Replacement for the Ixberex framework: small helpers for random numbers, time, text parsing and UI positions.
using System;
using System.Globalization;
using UnityEngine;

namespace Ixberex
{
    public static class RandomHelper
    {
        private static System.Random s_Random = new System.Random();

        public static int seed { set { s_Random = new System.Random(value); } }

        // The top is exclusive.
        public static int Range(int min, int max) { return s_Random.Next(min, max); }
    }

    public static class Helper
    {
        public static long GetCurrentTimeSecond() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

        public static bool String2Bool(string s) { return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase); }

        public static Color String2ColorHex(string rrggbbaa) { return rrggbbaa.HexToColor(); }

        // Missing parts read as 0, e.g. "0|120" gives (0, 120, 0).
        public static Vector3 String2Vector3(string s, char separator)
        {
            string[] parts = s.Split(separator);
            float[] v = new float[3];
            for (int i = 0; i < 3 && i < parts.Length; i++)
            {
                v[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
            }
            return new Vector3(v[0], v[1], v[2]);
        }
    }

    public static class TimeHelper
    {
        public static TimeSpan GetPastTime(DateTime since) { return DateTime.Now - since; }
    }

    public static class DateFormatHelper
    {
        public static string FormatTime(int seconds)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }
    }

    public static class GameExtensions
    {
        // Puts the UI node over the screen point where the scene camera sees worldPos.
        public static void ScenePosition2UIPosition(Camera sceneCam, Camera uiCam, Vector3 worldPos, Transform uiTarget)
        {
            Vector3 ui = uiCam.ScreenToWorldPoint(sceneCam.WorldToScreenPoint(worldPos));
            uiTarget.position = new Vector3(ui.x, ui.y, uiTarget.position.z);
        }

        public static RectTransform rectTransform(this Transform t) { return t as RectTransform; }

        // "RRGGBBAA".
        public static Color HexToColor(this string hex)
        {
            uint v = uint.Parse(hex, NumberStyles.HexNumber);
            return new Color((v >> 24) / 255f, (v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
        }
    }
}
