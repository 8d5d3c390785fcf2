// Stand-in for Xamarin.Android's Android.Graphics namespace (Mono.Android): only the members the project calls.
using System;
using System.Globalization;

namespace Android.Graphics
{
	public struct Color : IEquatable<Color>
	{
		readonly int m_Argb;

		public Color(int argb) { m_Argb = argb; }

		public static implicit operator int(Color color) => color.m_Argb;

		public static bool operator ==(Color a, Color b) => a.m_Argb == b.m_Argb;
		public static bool operator !=(Color a, Color b) => a.m_Argb != b.m_Argb;
		public bool Equals(Color other) => m_Argb == other.m_Argb;
		public override bool Equals(object obj) => obj is Color c && c.m_Argb == m_Argb;
		public override int GetHashCode() => m_Argb;
		public override string ToString() => "#" + m_Argb.ToString("X8");

		/// <summary>Parses #RGB, #ARGB, #RRGGBB or #AARRGGBB (the forms Android's resources take).</summary>
		public static Color ParseColor(string text)
		{
			string hex = text.Trim().TrimStart('#');
			if (hex.Length <= 4)
			{
				string wide = "";
				foreach (char c in hex)
					wide += new string(c, 2);
				hex = wide;
			}
			if (hex.Length == 6)
				hex = "FF" + hex;
			if (hex.Length != 8)
				throw new ArgumentException("Unknown color: " + text);
			return new Color(unchecked((int)uint.Parse(hex, NumberStyles.HexNumber)));
		}

		public static Color Aqua => ParseColor("#00FFFF");
		public static Color Black => ParseColor("#000000");
		public static Color Blue => ParseColor("#0000FF");
		public static Color DarkBlue => ParseColor("#00008B");
		public static Color DarkGreen => ParseColor("#006400");
		public static Color DarkRed => ParseColor("#8B0000");
		public static Color Gray => ParseColor("#808080");
		public static Color LightGray => ParseColor("#D3D3D3");
		public static Color Red => ParseColor("#FF0000");
		public static Color WhiteSmoke => ParseColor("#F5F5F5");
	}

	public class Rect : Java.Lang.Object
	{
		public int Left, Top, Right, Bottom;

		public void Set(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Width() => Right - Left;
		public int Height() => Bottom - Top;
	}
}
