// Stand-in for Mono.Android: Android.Graphics.Color (ARGB), parsed from "#RRGGBB" / "#AARRGGBB".
using System;
using System.Globalization;

namespace Android.Graphics
{
    public readonly struct Color
    {
        public Color(int argb)
        {
            ToArgb = argb;
        }

        public int ToArgb { get; }

        public static Color ParseColor(string colorString)
        {
            if (colorString == null || colorString.Length < 7 || colorString[0] != '#')
            {
                throw new ArgumentException("Unknown color", nameof(colorString));
            }
            uint value = uint.Parse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (colorString.Length == 7)
            {
                value |= 0xFF000000;
            }
            return new Color(unchecked((int)value));
        }

        public override string ToString() => "#" + ToArgb.ToString("X8", CultureInfo.InvariantCulture);
    }
}
