/*
 * Holds a date whose year, month and day may each be unknown. It packs into one Int32 for
 * serialization and type conversion. Missing parts count as zero when packing, comparing, hashing
 * and printing with ToString(). Formatted output shows "?" for a missing part.
 * SimpleDateTypeConverter maps strings, ints and DateTime values onto the same
 * FromString/FromInt32/ToInt32 paths.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Runtime.Serialization;
using Powerlifter.Binding;

// Useful for saving dates of unknown day or month (only year is necessary) which \
// can come from a performance tables.
// Enum it saved into an Int32 value.

namespace Powerlifter.Types
{
  [Serializable]
  [TypeConverter(typeof(SimpleDateTypeConverter))]
  public class SimpleDate : IComparable<SimpleDate>, ISerializable, IFormattable, ICloneable
  {
    #region Members

    /// <summary>
    /// Each part is null when unknown; only the property setters check ranges, and the
    /// deserializing constructor and Clone write the fields directly.
    /// </summary>
    private short? m_Year;
    private byte? m_Month;
    private byte? m_Day;

    public static SimpleDate Empty { get { return new SimpleDate(); } }
    public static SimpleDate Today { get { DateTime dt = DateTime.Today; return new SimpleDate(dt.Year, dt.Month, dt.Day); } }
    public int? Year {
      get { return m_Year; }
      // The 1–9999 range fits both the short field and the 14-bit year slot of ToInt32.
      set { if (value.HasValue && (value <= 0 || value > 9999)) throw new ArgumentOutOfRangeException("Year", "Value must be between 1 and 9999 or can be null"); m_Year = (short?)value; }
    }
    public int? Month {
      get { return m_Month; }
      set { if (value.HasValue && (value <= 0 || value > 12)) throw new ArgumentOutOfRangeException("Month", "Value must be between 1 and 12 or can be null"); m_Month = (byte?)value; }
    }
    public int? Day {
      get { return m_Day; }
      // Day is checked only against 31, not against the month, so 31 February can be stored;
      // DateTime then throws ArgumentOutOfRangeException in ToDateTime and ToString(format).
      set { if (value.HasValue && (value <= 0 || value > 31)) throw new ArgumentOutOfRangeException("Day", "Value must be between 1 and 31 or can be null"); m_Day = (byte?)value; }
    }

    [ObjectViewSettings(ObjectViewUsage.Ignore)]
    public bool HasYearOnly { get { return m_Year.HasValue && !m_Month.HasValue && !m_Day.HasValue; } }

    #endregion

    #region Constructors

    public SimpleDate()
    {
    }

    public SimpleDate(int? year, int? month, int? day)
    {
      Year = year;
      Month = month;
      Day = day;
    }

    public SimpleDate(DateTime? date)
    {
      if (date == null) return;

      Year = date.Value.Year;
      Month = date.Value.Month;
      Day = date.Value.Day;
    }

    protected SimpleDate(SerializationInfo info, StreamingContext context)
    {
      int dtValue = info.GetInt32("SimpleDate");

      // unknown date
      if (dtValue == 0) return;

      // Decodes the same layout ToInt32 writes: day in bits 0–4, month in bits 5–8, year in bits
      // 9–22; a zero part means unknown.
      int year = (dtValue >> 9) & 0x00003fff;
      int month = (dtValue >> 5) & 0x0000000f;
      int day = dtValue & 0x0000001f;

      m_Year = (year > 0) ? (short?)year : null;
      m_Month = (month > 0) ? (byte?)month : null;
      m_Day = (day > 0) ? (byte?)day : null;
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("SimpleDate", ToInt32());
    }

    #endregion

    /// <summary>
    /// For 2020-03-15: 2020 &lt;&lt; 9 = 1034240, plus 3 &lt;&lt; 5 = 96, plus 15, gives 1034351. A
    /// year-only 2020 gives 1034240, and a fully empty date gives 0.
    /// </summary>
    public int ToInt32()
    {
      // bit value: (n-th bits) RRRRRRRRRyyyyyyyyyyyyyyMMMMDDDDD
      // all bits store ZERO positive values, so if stored value has NULL value, it will be transformed to Zero which means that value is unknown.
      int result = m_Year.GetValueOrDefault() << 9;
      result += m_Month.GetValueOrDefault() << 5;
      result += m_Day.GetValueOrDefault();
      return result;
    }

    public DateTime ToDateTime()
    {
      // Missing parts become 1, so a year-only 1995 becomes 1 January 1995.
      if (!m_Year.HasValue && !m_Month.HasValue && !m_Day.HasValue) return DateTime.MinValue;
      return new DateTime(m_Year ?? 1, m_Month ?? 1, m_Day ?? 1);
    }

    public static SimpleDate FromInt32(int value)
    {
      // A month slot of 13–15 passes the mask but makes the Month setter throw.
      if (value < 0) throw new ArgumentOutOfRangeException("value");
      if (value == 0) return new SimpleDate();
      int year = (value >> 9) & 0x00003fff;
      int month = (value >> 5) & 0x0000000f;
      int day = value & 0x0000001f;
      int? iDay = (day > 0) ? day : (int?)null;
      int? iMonth = (month > 0) ? month : (int?)null;
      int? iYear = (year > 0) ? year : (int?)null;

      SimpleDate date = new SimpleDate(iYear, iMonth, iDay);
      return date;
    }

    public static SimpleDate FromString(string value)
    {
      // Expects three dash-separated parts, so fewer throw IndexOutOfRangeException. Zero parts
      // become null, so the "1995-00-00" produced by ToString() reads back as year-only.
      if (Strings.IsEmpty(value)) return null;

      string[] arr = value.Split('-');
      int y = Numbers.ParseInt(arr[0]);
      int m = Numbers.ParseInt(arr[1]);
      int d = Numbers.ParseInt(arr[2]);
      int? iDay = (d > 0) ? d : (int?)null;
      int? iMonth = (m > 0) ? m : (int?)null;
      int? iYear = (y > 0) ? y : (int?)null;

      SimpleDate date = new SimpleDate(iYear, iMonth, iDay);
      return date;
    }

    public static implicit operator SimpleDate(DateTime value)
    {
      SimpleDate date = new SimpleDate(value.Year, value.Month, value.Day);
      return date;
    }

    public static explicit operator DateTime(SimpleDate value)
    {
      if (value == null) return DateTime.MinValue;

      return value.ToDateTime();
    }

    /// <summary>
    /// Matches Equals, because equal dates have the same three parts with null read as zero, and so
    /// the same packed value.
    /// </summary>
    public override int GetHashCode()
    {
      return ToInt32().GetHashCode();
    }

    public override bool Equals(object obj)
    {
      // Anything that is not a SimpleDate becomes null and compares as 1, so the result is false.
      return this.CompareTo(obj as SimpleDate) == 0;
    }

    #region IComparable<SimpleDate>

    public int CompareTo(SimpleDate other)
    {
      // Orders by year, then month, then day, with null parts read as zero, so year-only 1995
      // sorts before 1995-01-01. Any instance is greater than null.
      if (ReferenceEquals(this, other)) return 0;
      if (ReferenceEquals(other, null)) return 1;
      if (m_Year.GetValueOrDefault() < other.Year.GetValueOrDefault()) return -1;
      if (m_Year.GetValueOrDefault() > other.Year.GetValueOrDefault()) return 1;
      if (m_Month.GetValueOrDefault() < other.Month.GetValueOrDefault()) return -1;
      if (m_Month.GetValueOrDefault() > other.Month.GetValueOrDefault()) return 1;
      if (m_Day.GetValueOrDefault() < other.Day.GetValueOrDefault()) return -1;
      if (m_Day.GetValueOrDefault() > other.Day.GetValueOrDefault()) return 1;
      return 0;
    }

    #endregion

    public static bool operator ==(SimpleDate d1, SimpleDate d2)
    {
      if (ReferenceEquals(d1, d2)) return true;
      // When d1 is null and d2 is not, d2.CompareTo(null) returns 1, so the result is false; two
      // nulls are caught above as equal.
      if (!ReferenceEquals(d1, null)) return d1.CompareTo(d2) == 0; else return d2.CompareTo(d1) == 0;
    }

    public static bool operator !=(SimpleDate d1, SimpleDate d2)
    {
      return !(d1 == d2);
    }

    public static bool operator >(SimpleDate d1, SimpleDate d2)
    {
      // A null operand ranks below every instance, and two nulls are neither greater nor less than
      // each other.
      if (!ReferenceEquals(d1, null)) return d1.CompareTo(d2) > 0; else return !ReferenceEquals(d2, null) && d2.CompareTo(d1) < 0;
    }

    public static bool operator >=(SimpleDate d1, SimpleDate d2)
    {
      if (!ReferenceEquals(d1, null)) return d1.CompareTo(d2) >= 0; else return !ReferenceEquals(d2, null) && !(d2.CompareTo(d1) > 0);
    }

    public static bool operator <(SimpleDate d1, SimpleDate d2)
    {
      if (!ReferenceEquals(d1, null)) return d1.CompareTo(d2) < 0; else return !ReferenceEquals(d2, null) && d2.CompareTo(d1) > 0;
    }

    public static bool operator <=(SimpleDate d1, SimpleDate d2)
    {
      if (!ReferenceEquals(d1, null)) return d1.CompareTo(d2) <= 0; else return !ReferenceEquals(d2, null) && !(d2.CompareTo(d1) < 0);
    }

    #region ToString

    public override string ToString()
    {
      // Unknown parts print as zeros, for example "1995-00-00", which FromString and the type
      // converter read back.
      return m_Year.GetValueOrDefault().ToString().PadLeft(4, '0') + "-" + m_Month.GetValueOrDefault().ToString().PadLeft(2, '0') + "-" + m_Day.GetValueOrDefault().ToString().PadLeft(2, '0');
    }

    public string ToString(string format)
    {
      return ToString(format, null);
    }

    public string ToString(string format, IFormatProvider formatProvider)
    {
      // A full date uses normal DateTime formatting, a year-only date ignores the format and
      // prints the bare year, and any other mix is formatted by hand below.
      if (Year.HasValue && Month.HasValue && Day.HasValue)
      {
        DateTime date = new DateTime(Year.Value, Month.Value, Day.Value);
        return date.ToString(format, formatProvider);
      }
      else if (Year.HasValue && !Month.HasValue && !Day.HasValue)
      {
        return Year.Value.ToString();
      }

      if (formatProvider == null)
        formatProvider = CultureInfo.CurrentCulture;

      DateTimeFormatInfo dtf = CultureInfo.CurrentCulture.DateTimeFormat;
      // A one-character standard format such as "d" is replaced by the first date pattern the
      // current culture lists for it.
      if (format.Length == 1)
        format = dtf.GetAllDateTimePatterns(format[0])[0];

      // Longer tokens are replaced before shorter ones ("yyyy" before "yy", "MM" before "M", "dd"
      // before "d"). For 1995-03 with no day, "dd.MM.yyyy" becomes "?.03.1995".
      string result = format.Replace("yyyy", Year.HasValue ? Year.ToString().PadLeft(4, '0') : "?");

      // Keeps the last two digits of a year above 99 (1995 gives "95") and pads shorter years (5
      // gives "05").
      result = result.Replace("yy", Year.HasValue ? (Year.GetValueOrDefault() > 99 ? Year.ToString().Substring(Year.ToString().Length - 2) : Year.ToString()).PadLeft(2, '0') : "?");

      result = result.Replace("MM", Month.HasValue ? Month.ToString().PadLeft(2, '0') : "?");
      result = result.Replace("M", Month.HasValue ? Month.ToString() : "?");

      result = result.Replace("dd", Day.HasValue ? Day.ToString().PadLeft(2, '0') : "?");
      result = result.Replace("d", Day.HasValue ? Day.ToString() : "?");

      return result;
    }

    #endregion

    #region ICloneable

    public object Clone()
    {
      return new SimpleDate() { m_Year = this.m_Year, m_Month = this.m_Month, m_Day = this.m_Day };
    }

    #endregion
  }

  [Serializable]
  [TypeConverter(typeof(SimpleDateTypeConverter))]
  public class SimpleDateTypeConverter : TypeConverter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      // Nullable<T> sources are unwrapped, so int? and DateTime? count as convertible.
      if (sourceType.IsGenericType && sourceType.GetGenericTypeDefinition() == typeof(Nullable<>))
        sourceType = sourceType.GetGenericArguments()[0];

      if (sourceType == typeof(string) ||
          sourceType == typeof(int) ||
          sourceType == typeof(DateTime))
      {
        return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value == null)
        return null;
    
      if (value is string)
      {
        // Strings go through FromString, so null or empty input yields null rather than an empty
        // date.
        return SimpleDate.FromString((string)value);
      }

      Type t = value.GetType();
      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
        t = t.GetGenericArguments()[0];

      if (t == typeof(int))
      {
        // A packed value goes through FromInt32 and throws for negative numbers.
        return SimpleDate.FromInt32((int)value);
      }

      if (value is DateTime)
      {
        DateTime dt = (DateTime)value;
        return new SimpleDate(dt.Year, dt.Month, dt.Day);
      }
      return base.ConvertFrom(context, culture, value);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      Type t = destinationType;
      if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
        t = destinationType.GetGenericArguments()[0];

      if (t == typeof(string) ||
          t == typeof(int) ||
          t == typeof(DateTime))
      {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (value == null) return null;

      if (destinationType == typeof(string))
      {
        // Writes the zero-padded "yyyy-MM-dd" form, so ConvertFrom with a string recovers the same
        // parts.
        return ((SimpleDate)value).ToString();
      }

      Type t = destinationType;
      if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
        t = destinationType.GetGenericArguments()[0];

      if (t == typeof(int))
      {
        return ((SimpleDate)value).ToInt32();
      }
      if (t == typeof(DateTime))
      {
        // An empty date becomes DateTime.MinValue, and missing parts become 1.
        return ((SimpleDate)value).ToDateTime();
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
