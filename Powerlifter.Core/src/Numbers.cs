using System;
using System.Globalization;

namespace Powerlifter
{
	/// <summary>
	///   Parsing and formatting of numbers. Both '.' and ',' are taken as the decimal separator;
	///   a text that is not a number gives the default value.
	/// </summary>
	public static class Numbers
	{
		#region Parsing

		private static string Normalize(string text)
		{
			if (text == null)
				return null;
			text = Strings.RemoveWhitespaces(text).Replace(',', '.');
			return text.Length == 0 ? null : text;
		}

		private static bool TryParse(string text, NumberStyles styles, out decimal value)
		{
			text = Normalize(text);
			return decimal.TryParse(text, styles, CultureInfo.InvariantCulture, out value);
		}

		public static decimal? ParseNullableDecimal(this string text, decimal? defaultValue = null)
		{
			return TryParse(text, NumberStyles.Float, out decimal value) ? value : defaultValue;
		}

		public static decimal ParseDecimal(this string text, decimal defaultValue = 0)
		{
			return ParseNullableDecimal(text) ?? defaultValue;
		}

		public static double? ParseNullableDouble(this string text, double? defaultValue = null)
		{
			return double.TryParse(Normalize(text), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : defaultValue;
		}

		public static double ParseDouble(this string text, double defaultValue = 0)
		{
			return ParseNullableDouble(text) ?? defaultValue;
		}

		public static float? ParseNullableFloat(this string text, float? defaultValue = null)
		{
			return float.TryParse(Normalize(text), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;
		}

		public static float ParseFloat(this string text, float defaultValue = 0)
		{
			return ParseNullableFloat(text) ?? defaultValue;
		}

		public static long? ParseNullableLong(this string text, long? defaultValue = null)
		{
			return long.TryParse(Normalize(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) ? value : defaultValue;
		}

		public static long ParseLong(this string text, long defaultValue = 0)
		{
			return ParseNullableLong(text) ?? defaultValue;
		}

		public static int? ParseNullableInt(this string text, int? defaultValue = null)
		{
			return int.TryParse(Normalize(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
		}

		public static int ParseInt(this string text, int defaultValue = 0)
		{
			return ParseNullableInt(text) ?? defaultValue;
		}

		public static short? ParseNullableShort(this string text, short? defaultValue = null)
		{
			return short.TryParse(Normalize(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out short value) ? value : defaultValue;
		}

		public static short ParseShort(this string text, short defaultValue = 0)
		{
			return ParseNullableShort(text) ?? defaultValue;
		}

		public static byte? ParseNullableByte(this string text, byte? defaultValue = null)
		{
			return byte.TryParse(Normalize(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out byte value) ? value : defaultValue;
		}

		public static byte ParseByte(this string text, byte defaultValue = 0)
		{
			return ParseNullableByte(text) ?? defaultValue;
		}

		/// <summary>
		///   Parses an amount of money: currency symbols and letters around the number are ignored.
		/// </summary>
		public static decimal? ParseNullableMoney(this string text, decimal? defaultValue = null)
		{
			return ParseNullableDecimal(Strings.ExtractNumber(text ?? "", true), defaultValue);
		}

		public static decimal ParseMoney(this string text, decimal defaultValue = 0)
		{
			return ParseNullableMoney(text) ?? defaultValue;
		}

		public static bool IsInt(this string text)
		{
			return ParseNullableInt(text) != null;
		}

		#endregion

		#region Boxed values

		public static bool IsIntegralNumber(object value)
		{
			return value is byte || value is sbyte || value is short || value is ushort
				|| value is int || value is uint || value is long || value is ulong;
		}

		public static bool IsFloatingPointNumber(object value)
		{
			return value is float || value is double;
		}

		public static bool IsFixedPointNumber(object value)
		{
			return value is decimal;
		}

		public static long ParseIntegralNumber(object value)
		{
			return Convert.ToInt64(value, CultureInfo.InvariantCulture);
		}

		public static decimal ParseFixedPointNumber(object value)
		{
			return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
		}

		public static double ParseFloatingPointNumber(object value)
		{
			return Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}

		#endregion

		#region Formatting

		/// <summary>
		///   Formats a number with at least <paramref name="minScale"/> and at most <paramref name="maxScale"/> decimals.
		/// </summary>
		public static string FormatNumber(this decimal value, int minScale, int maxScale, IFormatProvider provider = null)
		{
			return value.ToString(GetFormat(minScale, maxScale), provider ?? CultureInfo.CurrentCulture);
		}

		public static string FormatNumber(this decimal value, int maxScale)
		{
			return FormatNumber(value, 0, maxScale);
		}

		public static string FormatNumber(this decimal value)
		{
			return FormatNumber(value, 0, 28);
		}

		public static string FormatNumber(this double value, int minScale, int maxScale, IFormatProvider provider = null)
		{
			return value.ToString(GetFormat(minScale, maxScale), provider ?? CultureInfo.CurrentCulture);
		}

		public static string FormatNumber(this float value, int minScale, int maxScale, IFormatProvider provider = null)
		{
			return value.ToString(GetFormat(minScale, maxScale), provider ?? CultureInfo.CurrentCulture);
		}

		private static string GetFormat(int minScale, int maxScale)
		{
			if (maxScale <= 0)
				return "0";
			return "0." + new string('0', minScale) + new string('#', Math.Max(0, maxScale - minScale));
		}

		#endregion
	}
}
