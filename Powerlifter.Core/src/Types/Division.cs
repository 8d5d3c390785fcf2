using System;
using Powerlifter.Binding;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Powerlifter.Types
{
	/// <summary>Represents the division that a lifter competes in.</summary>
	[Serializable]
	[TypeConverter(typeof(DivisionTypeConverter))]
	public class Division : ISerializable, IConvertible, IComparable<Division>, IComparable
	{
		#region Fields

		/// <summary>
		/// ToByte packs the division into one byte: bits 7-5 hold the category, bit 4 flags a
		/// subdivision, and bits 3-0 hold the subdivision. A category of value 2 with subdivision 3
		/// gives (2&lt;&lt;5)|0x10|3 = 83, and with no subdivision it gives 64.
		/// </summary>
		private DivisionCategory m_Category;
		/// <summary>
		/// Null means no subdivision and is distinct from 0. The bit-4 flag keeps them apart in the
		/// raw byte, and CompareTo ranks null below 0.
		/// </summary>
		private int? m_SubDivision;

		#endregion

		#region Preset divisions

		/// <summary>Gets the Sub-Juniors division.</summary>
		public static Division SubJuniors { get { return new Division(DivisionCategory.SubJuniors); } }
		/// <summary>Gets the Juniors division.</summary>
		public static Division Juniors { get { return new Division(DivisionCategory.Juniors); } }
		/// <summary>Gets the Open division.</summary>
		public static Division Open { get { return new Division(DivisionCategory.Open); } }
		/// <summary>Gets the Masters division.</summary>
		public static Division Masters { get { return new Division(DivisionCategory.Masters); } }

		#endregion

		#region Properties

		/// <summary>Gets the category of the division.</summary>
		public DivisionCategory Category { get { return m_Category; } }
		/// <summary>Gets the subdivision of the category.</summary>
		public int? SubDivision { get { return m_SubDivision; } }

		/// <summary>Gets the raw byte value of the division.</summary>
		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public byte RawValue { get { return ToByte(null); } }

		#endregion

		#region Init

		/// <summary>Initializes a new instance of the <see cref="Division"/> class.</summary>
		public Division()
		{
			m_Category = DivisionCategory.Open;
		}

		/// <summary>Initializes a new instance of the <see cref="Division"/> class.</summary>
		/// <param name="category">The category of division.</param>
		public Division(DivisionCategory category)
		{
			// The category is not range checked. Only values 0-7 fit the three bits ToByte keeps.
			m_Category = category;
		}

		/// <summary>Initializes a new instance of the <see cref="Division"/> class.</summary>
		/// <param name="category">The category of division.</param>
		/// <param name="subDivision">The subdivision of the category.</param>
		public Division(DivisionCategory category, int? subDivision)
		{
			// Only four bits hold the subdivision, so 0-15 is the whole range. Null skips the
			// check.
			if (subDivision.HasValue && (subDivision < 0 || subDivision > 15))
				throw new ArgumentOutOfRangeException("subDivision", "SubDivision must be between 0 and 15!");
			m_Category = category;
			m_SubDivision = subDivision;
		}

		#region Serialization

		/// <summary>Initializes a new instance of the <see cref="Division"/> class.</summary>
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The serialization context.</param>
		protected Division(SerializationInfo info, StreamingContext context)
		{
			// Same layout as ToByte, reading back the single byte GetObjectData wrote.
			int value = info.GetByte("Division");

			m_Category = (DivisionCategory)((value & 0xE0) >> 5);
			// When bit 4 is clear there is no subdivision, whatever bits 3-0 hold.
			m_SubDivision = (value & 0x10) != 0 ? (int?)(value & 0x0F) : null;
		}
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Stored as the raw byte, so the serialized form matches RawValue.
			info.AddValue("Division", ToByte(null));
		}

		#endregion

		#region Conversion

		/// <summary>
		/// Reports Byte because every numeric conversion below goes through ToByte.
		/// </summary>
		TypeCode IConvertible.GetTypeCode() { return TypeCode.Byte; }
		bool IConvertible.ToBoolean(IFormatProvider provider) { throw new NotSupportedException(); }
		/// <summary>Gets the raw byte value of the division.</summary>
		/// <param name="provider">The format provider.</param>
		/// <returns>The raw value of the division.</returns>
		public byte ToByte(IFormatProvider provider) { return (byte)(((int)m_Category << 5) | (m_SubDivision.HasValue ? 0x10 : 0x00) | (m_SubDivision ?? 0x00)); }
		char IConvertible.ToChar(IFormatProvider provider) { return (char)ToByte(provider); }
		DateTime IConvertible.ToDateTime(IFormatProvider provider) { throw new NotSupportedException(); }
		decimal IConvertible.ToDecimal(IFormatProvider provider) { return (decimal)ToByte(provider); }
		double IConvertible.ToDouble(IFormatProvider provider) { return ToByte(provider); }
		/// <summary>Gets the raw byte value of the division.</summary>
		/// <param name="provider">The format provider.</param>
		/// <returns>The raw value of the division.</returns>
		public Int16 ToInt16(IFormatProvider provider) { return ToByte(provider); }
		/// <summary>Gets the raw byte value of the division.</summary>
		/// <param name="provider">The format provider.</param>
		/// <returns>The raw value of the division.</returns>
		public Int32 ToInt32(IFormatProvider provider) { return ToByte(provider); }
		/// <summary>Gets the raw byte value of the division.</summary>
		/// <param name="provider">The format provider.</param>
		/// <returns>The raw value of the division.</returns>
		public Int64 ToInt64(IFormatProvider provider) { return ToByte(provider); }
		SByte IConvertible.ToSByte(IFormatProvider provider) { throw new NotSupportedException(); }
		float IConvertible.ToSingle(IFormatProvider provider) { return ToByte(provider); }
		string IConvertible.ToString(IFormatProvider provider) { return ToString(); }
		/// <summary>Converts the value of this instance to an <see cref="System.Object"/> of the specified <see cref="System.Type"/>.</summary>
		/// <param name="conversionType">The <see cref="System.Type"/> to return.</param>
		/// <param name="provider">The format provider.</param>
		/// <returns>An <see cref="System.Object"/> whose <see cref="System.Type"/> is <paramref name="conversionType"/>.</returns>
		public object ToType(Type conversionType, IFormatProvider provider) { return Utils.ChangeType(this, conversionType); }
		UInt16 IConvertible.ToUInt16(IFormatProvider provider) { return ToByte(provider); }
		UInt32 IConvertible.ToUInt32(IFormatProvider provider) { return ToByte(provider); }
		UInt64 IConvertible.ToUInt64(IFormatProvider provider) { return ToByte(provider); }

		#endregion

		#region From

		/// <summary>Parses the raw value into a <see cref="Division"/> instance.</summary>
		/// <param name="division">The raw value of a division.</param>
		/// <returns>A <see cref="Division"/> instance that corresponds to the specified raw value.</returns>
		public static Division FromByte(byte? division)
		{
			// A raw 0 is treated as no division and yields null.
			if (!division.HasValue || division.Value == 0)
				return null;
			// The initializer writes the fields directly and bypasses the constructor's range
			// check. The masks already bound the subdivision to 0-15.
			return new Division()
			{
				m_Category = (DivisionCategory)((division.Value & 0xE0) >> 5),
				m_SubDivision = (division.Value & 0x10) != 0 ? (int?)(division.Value & 0x0F) : null
			};
		}
		/// <summary>Parses the raw value into a <see cref="Division"/> instance.</summary>
		/// <param name="division">The raw value of a division.</param>
		/// <returns>A <see cref="Division"/> instance that corresponds to the specified raw value.</returns>
		public static Division FromInt16(short? division)
		{
			// The cast keeps only the low eight bits in an unchecked context, so 0x153 is read as
			// 0x53.
			return FromByte(division != null ? (byte)division.Value : (byte?)null);
		}
		/// <summary>Parses the raw value into a <see cref="Division"/> instance.</summary>
		/// <param name="division">The raw value of a division.</param>
		/// <returns>A <see cref="Division"/> instance that corresponds to the specified raw value.</returns>
		public static Division FromInt32(int? division)
		{
			// As in FromInt16, bits above the low byte are dropped by the cast.
			return FromByte(division != null ? (byte)division.Value : (byte?)null);
		}
		/// <summary>Parses a division string into a <see cref="Division"/> instance.</summary>
		/// <param name="division">The raw value of a division.</param>
		/// <returns>A <see cref="Division"/> instance that corresponds to the specified raw value.</returns>
		public static Division FromString(string division)
		{
			// Empty input yields null, as a raw 0 does.
			if (Strings.IsEmpty(division))
				return null;

			// A purely numeric string is read as a raw byte, so "83" means raw value 83, not a
			// name.
			byte? b = Numbers.ParseNullableByte(division);
			if (b.HasValue)
				return FromByte(b);

			// Otherwise the text before the first digit names the category and the rest is the
			// subdivision. "Masters2" gives Masters with subdivision 2, the form ToString writes.
			// With no digit, the whole trimmed string is the name.
			int i = Strings.IndexOfDigit(division);
			return new Division()
			{
				m_Category = Utils.ParseEnum<DivisionCategory>(i < 0 ? (division.Trim()) : (division.Substring(0, i).Trim())),
				m_SubDivision = i >= 0 ? Numbers.ParseNullableInt(division.Substring(i).Trim()) : null
			};
		}

		#endregion

		#region Casting

		/// <summary>Converts the division to its raw byte representation.</summary>
		/// <param name="value">The <see cref="Division"/> representation.</param>
		/// <returns>The raw value of the division.</returns>
		public static explicit operator byte?(Division value)
		{
			if (value == null)
				return null;
			return value.ToByte(null);
		}
		/// <summary>Converts the division to its raw byte representation.</summary>
		/// <param name="value">The <see cref="Division"/> representation.</param>
		/// <returns>The raw value of the division.</returns>
		public static explicit operator short?(Division value)
		{
			if (value == null)
				return null;
			return value.ToInt16(null);
		}
		/// <summary>Converts the division to its raw byte representation.</summary>
		/// <param name="value">The <see cref="Division"/> representation.</param>
		/// <returns>The raw value of the division.</returns>
		public static explicit operator int?(Division value)
		{
			if (value == null)
				return null;
			return value.ToInt32(null);
		}
		/// <summary>Converts the division to its string representation.</summary>
		/// <param name="value">The <see cref="Division"/> representation.</param>
		/// <returns>The name of the division.</returns>
		public static explicit operator string(Division value)
		{
			if (value == null)
				return null;
			return value.ToString();
		}

		/// <summary>Parses the raw value into a <see cref="Division"/> instance.</summary>
		/// <param name="value">The raw value of a division.</param>
		/// <returns>A <see cref="Division"/> instance that corresponds to the specified raw value.</returns>
		public static explicit operator Division(byte? value)
		{
			return FromByte(value);
		}
		/// <summary>Parses the raw value into a <see cref="Division"/> instance.</summary>
		/// <param name="value">The raw value of a division.</param>
		/// <returns>A <see cref="Division"/> instance that corresponds to the specified raw value.</returns>
		public static explicit operator Division(short? value)
		{
			return FromInt16(value);
		}
		/// <summary>Parses the raw value into a <see cref="Division"/> instance.</summary>
		/// <param name="value">The raw value of a division.</param>
		/// <returns>A <see cref="Division"/> instance that corresponds to the specified raw value.</returns>
		public static explicit operator Division(int? value)
		{
			return FromInt32(value);
		}
		/// <summary>Parses a division string into a <see cref="Division"/> instance.</summary>
		/// <param name="value">The raw value of a division.</param>
		/// <returns>A <see cref="Division"/> instance that corresponds to the specified raw value.</returns>
		public static explicit operator Division(string value)
		{
			return FromString(value);
		}

		#endregion

		#region Comparison

		/// <summary>
		/// Anything that is not a Division compares as null, so this instance sorts after it.
		/// </summary>
		int IComparable.CompareTo(object obj) { return CompareTo(obj as Division); }
		/// <summary>Compares this division instance to a specified division object and indicates whether this instance precedes, follows or appears in the same position in the sort order as the specified division.</summary>
		/// <param name="other">A division object to compare.</param>
		/// <returns>
		/// -1 if this instance precedes obj; 0 if this instance has the same order as obj; or 1 if this instance follows obj.
		/// </returns>
		public int CompareTo(Division other)
		{
			if (ReferenceEquals(this, other))
				return 0;

			// This uses the overloaded ==, which for a non-null other returns false through Equals
			// without calling back into CompareTo. Null sorts below every division.
			if (other == null)
				return 1;

			// Categories order by their numeric enum value, not by name.
			if ((int)m_Category > (int)other.m_Category)
				return 1;
			if ((int)m_Category < (int)other.m_Category)
				return -1;

			int x, y;
			// A missing subdivision counts as -1, so Masters sorts before Masters0.
			x = m_SubDivision ?? -1;
			y = other.m_SubDivision ?? -1;

			if (x > y)
				return 1;
			if (x < y)
				return -1;

			return 0;
		}

		/// <summary>Returns a value indicating whether the specified <see cref="Object"/> is equal to this instance.</summary>
		/// <param name="obj">The <see cref="Object"/> to compare this instance to.</param>
		/// <returns><see langword="true"/> if the two are equal; otherwise, <see langword="false"/>.</returns>
		public override bool Equals(object obj)
		{
			// Equality comes from comparison, so two separately created instances with the same
			// category and subdivision are equal. The preset properties build a new instance on
			// each access, so reference comparison is not enough.
			return ( obj is Division ) && CompareTo((Division)obj) == 0;
		}

		/// <summary>Returns the hash code for this instance.</summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			// Equal divisions pack to the same byte, so the hash agrees with Equals.
			return ToByte(null).GetHashCode();
		}

		/// <summary>Determines whether two <see cref="Division"/> instances are equal.</summary>
		/// <param name="d1">The first division to compare.</param>
		/// <param name="d2">The second division to compare.</param>
		/// <returns><see langword="true"/> if the two are equal; otherwise, <see langword="false"/>.</returns>
		public static bool operator ==(Division d1, Division d2)
		{
			// With d1 null, d2.Equals(null) is false, so a null equals only another null.
			return ReferenceEquals(d1, d2) || (!ReferenceEquals(d1, null) ? d1.Equals(d2) : d2.Equals(d1));
		}

		/// <summary>Determines whether two <see cref="Division"/> instances are unequal.</summary>
		/// <param name="d1">The first division to compare.</param>
		/// <param name="d2">The second division to compare.</param>
		/// <returns><see langword="true"/> if the two are unequal; otherwise, <see langword="false"/>.</returns>
		public static bool operator !=(Division d1, Division d2)
		{
			return !(d1 == d2);
		}

		/// <summary>Determines whether a <see cref="Division"/> instance is greater than another <see cref="Division"/> instance.</summary>
		/// <param name="d1">The first division to compare.</param>
		/// <param name="d2">The second division to compare.</param>
		/// <returns><see langword="true"/> if the first is greater than the second; otherwise, <see langword="false"/>.</returns>
		public static bool operator >(Division d1, Division d2)
		{
			// A null d1 ranks below any non-null division, matching CompareTo.
			return !ReferenceEquals(d1, null) ? d1.CompareTo(d2) > 0 : !(ReferenceEquals(d2, null) || d2.CompareTo(d1) >= 0);
		}

		/// <summary>Determines whether a <see cref="Division"/> instance is greater than or equal to another <see cref="Division"/> instance.</summary>
		/// <param name="d1">The first division to compare.</param>
		/// <param name="d2">The second division to compare.</param>
		/// <returns><see langword="true"/> if the first is greater than or equal to the second; otherwise, <see langword="false"/>.</returns>
		public static bool operator >=(Division d1, Division d2)
		{
			return !ReferenceEquals(d1, null) ? d1.CompareTo(d2) >= 0 : !(ReferenceEquals(d2, null) || d2.CompareTo(d1) > 0);
		}

		/// <summary>Determines whether a <see cref="Division"/> instance is smaller than another <see cref="Division"/> instance.</summary>
		/// <param name="d1">The first division to compare.</param>
		/// <param name="d2">The second division to compare.</param>
		/// <returns><see langword="true"/> if the first is smaller than the second; otherwise, <see langword="false"/>.</returns>
		public static bool operator <(Division d1, Division d2)
		{
			return !ReferenceEquals(d1, null) ? d1.CompareTo(d2) < 0 : !(ReferenceEquals(d2, null) || d2.CompareTo(d1) <= 0);
		}

		/// <summary>Determines whether a <see cref="Division"/> instance is smaller than or equal to another <see cref="Division"/> instance.</summary>
		/// <param name="d1">The first division to compare.</param>
		/// <param name="d2">The second division to compare.</param>
		/// <returns><see langword="true"/> if the first is smaller than or equal to the second; otherwise, <see langword="false"/>.</returns>
		public static bool operator <=(Division d1, Division d2)
		{
			return !ReferenceEquals(d1, null) ? d1.CompareTo(d2) <= 0 : !(ReferenceEquals(d2, null) || d2.CompareTo(d1) < 0);
		}

		#endregion

		/// <summary>Returns the name of the division.</summary>
		/// <returns>The name of the division.</returns>
		public override string ToString()
		{
			// Writes the category name followed by the subdivision digits, e.g. Masters2.
			// FromString splits at the first digit to read this back.
			return m_Category.ToString() + (m_SubDivision.HasValue ? m_SubDivision.ToString() : String.Empty);
		}

		#endregion
	}
}
