/*
 * Converts Division values to and from string, byte, short and int, including their nullable
 * forms. Nullable types are unwrapped to their underlying type, and the actual work is done by
 * Division's From* parsers and its ToByte/ToInt16/ToInt32 packers. A null value yields null in
 * both directions.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Powerlifter.Types
{
	public class DivisionTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType.IsGenericType && sourceType.GetGenericTypeDefinition() == typeof(Nullable<>))
				sourceType = sourceType.GetGenericArguments()[0];

			if (sourceType == typeof(string) || sourceType == typeof(byte) || sourceType == typeof(short) || sourceType == typeof(int))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}
		/// <summary>
		/// A string goes to Division.FromString. An integer goes to the matching From method, where
		/// the raw value zero becomes null and a short or int keeps only its low byte.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				return null;

			if (value is string)
				return Division.FromString((string)value);

			var t = value.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
				t = t.GetGenericArguments()[0];
			if (t == typeof(byte))
				return Division.FromByte((byte)value);
			if (t == typeof(short))
				return Division.FromInt16((short)value);
			if (t == typeof(int))
				return Division.FromInt32((int)value);
			return base.ConvertFrom(context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			var t = destinationType;
			if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
				t = destinationType.GetGenericArguments()[0];
			if (t == typeof(string) || t == typeof(byte) || t == typeof(short) || t == typeof(int))
				return true;
			return base.CanConvertTo(context, destinationType);
		}
		/// <summary>
		/// Numeric targets get the packed byte: the category in bits 5–7, bit 4 set when a
		/// subdivision exists, and the subdivision in bits 0–3. For example, category value 2 with
		/// subdivision 3 gives 64+16+3 = 83.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value == null)
				return null;

			// The string form is the category name followed by the subdivision number, if there is
			// one.
			if (destinationType == typeof(string))
				return ((Division)value).ToString();

			var t = destinationType;
			if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
				t = destinationType.GetGenericArguments()[0];
			if (t == typeof(byte))
				return ((Division)value).ToByte(culture);
			if (t == typeof(short))
				return ((Division)value).ToInt16(culture);
			if (t == typeof(int))
				return ((Division)value).ToInt32(culture);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
