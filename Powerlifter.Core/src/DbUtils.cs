/*
 * Converts values between .NET objects and their database form, renders them as SQL literals, and
 * compares them with database-style rules. DbValueToObject turns the "no value" markers (DBNull,
 * empty strings, Guid.Empty, DateTime.MinValue and MaxValue) into null, and ObjectToDbValue turns
 * the same markers into DBNull.Value. The null checks, setters and comparisons all go through
 * these two mappings. The comparisons normalise both sides first and then work through same-type,
 * string, date, Guid, boolean and numeric rules. If none of those apply, they try converting one
 * value to the other's type before giving up.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace Powerlifter
{
	#region DbUtils

	public static class DbUtils
	{
		#region DbUtils shared

		/// <summary>
		/// Number format used by ObjectToDbString so numeric literals always use '.' as the decimal
		/// separator and no grouping, whatever the thread culture; 1234.5 renders as 1234.5, never
		/// 1.234,5.
		/// </summary>
		private static readonly NumberFormatInfo m_NumberFormat;

		static DbUtils()
		{
			m_NumberFormat = new NumberFormatInfo();
			m_NumberFormat.NumberDecimalSeparator = ".";
			m_NumberFormat.NumberGroupSeparator = "";
			m_NumberFormat.CurrencyDecimalSeparator = ".";
			m_NumberFormat.CurrencyGroupSeparator = "";
			m_NumberFormat.CurrencySymbol = "";
		}

		/// <summary>
		/// Spellings matched case-insensitively (OrdinalIgnoreCase) when CompareValues sets a
		/// string against a bool.
		/// </summary>
		public static readonly string[] BooleanTrue = new string[] { "True", "T", "Yes", "Y" };
		public static readonly string[] BooleanFalse = new string[] { "False", "F", "No", "N" };

		/// <summary>
		/// Collapses every database "no value" marker to null, so callers need only a single null
		/// test; a Uri becomes its string form and all other values pass through unchanged.
		/// </summary>
		public static object DbValueToObject(object value)
		{
			if (value == null) return null;
			if (value is DBNull) return null;
			if (value is string && Strings.IsEmpty((string)value)) return null;
			if (value is Guid && (Guid)value == Guid.Empty) return null;
			if (value is DateTime && (DateTime)value == DateTime.MinValue) return null;
			if (value is DateTime && (DateTime)value == DateTime.MaxValue) return null;
			if (value is Uri) return (value as Uri).ToString();
			return value;
		}
		/// <summary>
		/// Direction for writing a column or parameter: the same markers become DBNull.Value, enums
		/// are stored as their int value, a Uri as its string and an XmlDocument as the bytes from
		/// XmlUtils.DocumentToBytes.
		/// </summary>
		public static object ObjectToDbValue(object value)
		{
			if (value == null) return DBNull.Value;
			if (value is string && Strings.IsEmpty((string)value)) return DBNull.Value;
			if (value is Guid && (Guid)value == Guid.Empty) return DBNull.Value;
			if (value is DateTime && (DateTime)value == DateTime.MinValue) return DBNull.Value;
			if (value is DateTime && (DateTime)value == DateTime.MaxValue) return DBNull.Value;
			if (value is Enum) return (int)value;
			if (value is Uri) return (value as Uri).ToString();
			if (value is XmlDocument) return XmlUtils.DocumentToBytes(value as XmlDocument);
			return value;
		}
		/// <summary>
		/// Builds a literal for SQL text: markers become the bare keyword NULL, Guids are quoted,
		/// numbers are left unquoted and formatted with m_NumberFormat, and any other value is
		/// quoted from its ToString.
		/// </summary>
		public static string ObjectToDbString(object value)
		{
			if (value == null) return "NULL";
			if (value is string) return TextToDbString((string)value);
			if (value is Guid)
			{
				if ((Guid)value == Guid.Empty) return "NULL";
				return "'" + value.ToString() + "'";
			}
			if (value is DateTime)
			{
				if ((DateTime)value == DateTime.MinValue) return "NULL";
				if ((DateTime)value == DateTime.MaxValue) return "NULL";
				// Uses the ODBC timestamp escape; the format has no fractional part, so two times
				// that differ only in milliseconds give the same literal.
				return "{ts '" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "'}";
			}
			if (value is byte) return ((byte)value).ToString(m_NumberFormat);
			if (value is short) return ((short)value).ToString(m_NumberFormat);
			if (value is int) return ((int)value).ToString(m_NumberFormat);
			if (value is long) return ((long)value).ToString(m_NumberFormat);
			if (value is float) return ((float)value).ToString(m_NumberFormat);
			if (value is double) return ((double)value).ToString(m_NumberFormat);
			if (value is decimal) return ((decimal)value).ToString(m_NumberFormat);
			return TextToDbString(value.ToString());
		}
		/// <summary>
		/// Quotes text and doubles each single quote, so O'Neil becomes 'O''Neil'. Text that
		/// Strings.IsEmpty reports as empty becomes NULL, in line with DbValueToObject.
		/// </summary>
		public static string TextToDbString(string value)
		{
			if (Strings.IsEmpty(value)) return "NULL";
			return "'" + value.Replace("'", "''") + "'";
		}

		#region checkers and getters

		/// <summary>
		/// True for anything DbValueToObject collapses, so an empty string or Guid.Empty counts as
		/// null here, not only DBNull.
		/// </summary>
		public static bool IsValueNull(object value)
		{
			return DbValueToObject(value) == null;
		}
		public static bool IsValueNull(DataRow row, string column)
		{
			return IsValueNull(row[column]);
		}
		public static bool IsValueNull(IDataReader reader, string column)
		{
			return IsValueNull(reader[column]);
		}
		/// <summary>
		/// Returns false for a row that has no Table instead of throwing.
		/// </summary>
		public static bool HasColumn(DataRow row, string column)
		{
			if (row.Table == null) return false;

			return row.Table.Columns.Contains(column);
		}
		/// <summary>
		/// Scans the field names one by one with a case-insensitive ordinal match, which lets
		/// callers test for a column before the name indexer used by the getters below.
		/// </summary>
		public static bool HasColumn(IDataReader reader, string column)
		{
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (String.Equals(reader.GetName(i), column, StringComparison.OrdinalIgnoreCase)) return true;
			}
			return false;
		}
		/// <summary>
		/// Every getter passes the raw cell, which may be DBNull, to Utils.ChangeType. The
		/// overloads differ only in target type and default; the conversion itself, and when the
		/// default applies, are decided in ChangeType.
		/// </summary>
		public static object GetColumnValue(DataRow row, string column, object defaultValue, Type dataType)
		{
			return Utils.ChangeType(row[column], dataType, defaultValue);
		}
		public static object GetColumnValue(DataRow row, string column, object defaultValue)
		{
			return Utils.ChangeType(row[column], typeof(object), defaultValue);
		}
		public static object GetColumnValue(DataRow row, string column)
		{
			return Utils.ChangeType(row[column], typeof(object));
		}
		public static T GetColumnValue<T>(DataRow row, string column, T defaultValue)
		{
			return Utils.ChangeType<T>(row[column], defaultValue);
		}
		public static T GetColumnValue<T>(DataRow row, string column)
		{
			return Utils.ChangeType<T>(row[column]);
		}
		public static object GetColumnValue(IDataReader reader, string column, object defaultValue, Type dataType)
		{
			return Utils.ChangeType(reader[column], dataType, defaultValue);
		}
		public static object GetColumnValue(IDataReader reader, string column, object defaultValue)
		{
			return Utils.ChangeType(reader[column], typeof(object), defaultValue);
		}
		public static object GetColumnValue(IDataReader reader, string column)
		{
			return Utils.ChangeType(reader[column], typeof(object));
		}
		public static T GetColumnValue<T>(IDataReader reader, string column, T defaultValue)
		{
			return Utils.ChangeType<T>(reader[column], defaultValue);
		}
		public static T GetColumnValue<T>(IDataReader reader, string column)
		{
			return Utils.ChangeType<T>(reader[column]);
		}

		#endregion

		#region setters

		/// <summary>
		/// Writes through ObjectToDbValue, so null, empty strings, Guid.Empty and the DateTime
		/// extremes are stored as DBNull, and enums as int.
		/// </summary>
		public static void SetColumnValue(DataRow row, string column, object value)
		{
			row[column] = ObjectToDbValue(value);
		}

		#endregion

		#region type conversions

		/// <summary>
		/// Maps a CLR type to a DbType. Any type not listed, including nullable types and enum
		/// types, gets DbType.Object.
		/// </summary>
		public static DbType TypeToDbType(Type type)
		{
			if (type == null) throw new ArgumentNullException("type");

			if (type == typeof(string)) return DbType.String;
			if (type == typeof(char)) return DbType.StringFixedLength;
			if (type == typeof(char[])) return DbType.StringFixedLength;
			if (type == typeof(byte[])) return DbType.Binary;
			if (type == typeof(byte)) return DbType.Byte;
			if (type == typeof(short)) return DbType.Int16;
			if (type == typeof(int)) return DbType.Int32;
			if (type == typeof(long)) return DbType.Int64;
			if (type == typeof(ushort)) return DbType.UInt16;
			if (type == typeof(uint)) return DbType.UInt32;
			if (type == typeof(ulong)) return DbType.UInt64;
			if (type == typeof(bool)) return DbType.Boolean;
			if (type == typeof(float)) return DbType.Single;
			if (type == typeof(double)) return DbType.Double;
			if (type == typeof(decimal)) return DbType.Decimal;
			if (type == typeof(Guid)) return DbType.Guid;
			if (type == typeof(DateTime)) return DbType.DateTime;
			if (type == typeof(sbyte)) return DbType.SByte;
			return DbType.Object;
		}
		/// <summary>
		/// Reverse mapping, but not an exact round trip: VarNumeric gives double, Currency gives
		/// decimal, and Date and Time give DateTime. Values not listed, such as DateTime2 or Xml,
		/// throw.
		/// </summary>
		public static Type DbTypeToType(DbType dbType)
		{
			switch (dbType)
			{
				case DbType.AnsiString: return typeof(string);
				case DbType.Binary: return typeof(byte[]);
				case DbType.Byte: return typeof(byte);
				case DbType.Boolean: return typeof(bool);
				case DbType.Currency: return typeof(decimal);
				case DbType.Date: return typeof(DateTime);
				case DbType.DateTime: return typeof(DateTime);
				case DbType.Decimal: return typeof(decimal);
				case DbType.Double: return typeof(double);
				case DbType.Guid: return typeof(Guid);
				case DbType.Int16: return typeof(short);
				case DbType.Int32: return typeof(int);
				case DbType.Int64: return typeof(long);
				case DbType.Object: return typeof(object);
				case DbType.SByte: return typeof(sbyte);
				case DbType.Single: return typeof(float);
				case DbType.String: return typeof(string);
				case DbType.Time: return typeof(DateTime);
				case DbType.UInt16: return typeof(ushort);
				case DbType.UInt32: return typeof(uint);
				case DbType.UInt64: return typeof(ulong);
				case DbType.VarNumeric: return typeof(double);
				case DbType.AnsiStringFixedLength: return typeof(string);
				case DbType.StringFixedLength: return typeof(string);

				default: throw new Exception("Unknown DbType!");
			}
		}

		#endregion

		#region comparisons

		/// <summary>
		/// Orders two values after normalising them with DbValueToObject. Null-like values sort
		/// first, and mixed numeric types are compared by value. A result of 2 means the values
		/// could not be ordered and are not equal.
		/// </summary>
		public static int CompareValues(object v1, object v2)
		{
			return CompareValues(v1, v2, true);
		}
		/// <summary>
		/// tryUnifyTypes is true only on the outer call. The recursive calls pass false, so each
		/// conversion direction is tried at most once and the recursion cannot loop.
		/// </summary>
		private static int CompareValues(object v1, object v2, bool tryUnifyTypes)
		{
			v1 = DbValueToObject(v1);
			v2 = DbValueToObject(v2);

			if (v1 == null && v2 == null) return 0;
			if (v1 == null && v2 != null) return -1;
			if (v1 != null && v2 == null) return 1;
			// Catches only the same instance; two separately boxed equal numbers are different
			// objects and go on to the checks below.
			if (v1 == v2) return 0;

			// compare like types first
			if (v1.GetType() == v2.GetType() && v1 is IComparable) return (v1 as IComparable).CompareTo(v2);

			bool v1IsInt = Numbers.IsIntegralNumber(v1);
			bool v1IsFloat = Numbers.IsFloatingPointNumber(v1);
			bool v1IsFix = Numbers.IsFixedPointNumber(v1);
			bool v2IsInt = Numbers.IsIntegralNumber(v2);
			bool v2IsFloat = Numbers.IsFloatingPointNumber(v2);
			bool v2IsFix = Numbers.IsFixedPointNumber(v2);

			// When either side is a string, both are compared as text with culture-sensitive
			// String.Compare. So 10 against "9" compares "10" with "9" and gives a negative
			// result.
			if (v1 is string || v2 is string) return String.Compare(v1.ToString(), v2.ToString());

			if (v1 is DateTime && v2 is DateTime)
			{
				var d1 = (DateTime)v1;
				var d2 = (DateTime)v2;
				// Gives exactly -1, 0 or 1, not just any sign.
				if (d1 != d2) return d1 < d2 ? -1 : 1;
				return 0;
			}
			if (v1 is Guid && v2 is Guid)
			{
				var g1 = (Guid)v1;
				var g2 = (Guid)v2;
				return g1.CompareTo(g2);
			}
			if (v1 is string && v2 is bool)
			{
				if (Enumerable.Contains(BooleanTrue, (string)v1, StringComparer.OrdinalIgnoreCase))
				{
					return ((bool)v2) ? 0 : 1;
				}
				if (Enumerable.Contains(BooleanFalse, (string)v1, StringComparer.OrdinalIgnoreCase))
				{
					return ((bool)v2) ? -1 : 0;
				}
			}
			if (v1 is bool && v2 is string)
			{
				if (Enumerable.Contains(BooleanTrue, (string)v2, StringComparer.OrdinalIgnoreCase))
				{
					return ((bool)v1) ? 0 : -1;
				}
				if (Enumerable.Contains(BooleanFalse, (string)v2, StringComparer.OrdinalIgnoreCase))
				{
					return ((bool)v1) ? 1 : 0;
				}
			}

			// try to build a comparison
			if (v1IsInt && v2IsInt)
			{
				// When both are integral, both are widened to long, so a byte 5 and a long 5
				// compare as equal.
				long i1 = Numbers.ParseIntegralNumber(v1);
				long i2 = Numbers.ParseIntegralNumber(v2);
				if (i1 != i2) return i1 < i2 ? -1 : 1;
				return 0;
			}
			// Decimal wins over double: if either side is a decimal and the other is any number,
			// both are compared as decimals.
			if ((v1IsFix && (v2IsInt || v2IsFloat || v2IsFix)) || (v2IsFix && (v1IsInt || v1IsFloat || v1IsFix)))
			{
				decimal x1 = Numbers.ParseFixedPointNumber(v1);
				decimal x2 = Numbers.ParseFixedPointNumber(v2);
				if (x1 != x2) return x1 < x2 ? -1 : 1;
				return 0;
			}
			// The remaining mixes of float or double with an integer are compared as double.
			if ((v1IsFloat && (v2IsInt || v2IsFloat)) || (v2IsFloat && (v1IsInt || v1IsFloat)))
			{
				double d1 = Numbers.ParseFloatingPointNumber(v1);
				double d2 = Numbers.ParseFloatingPointNumber(v2);
				if (d1 != d2) return d1 > d2 ? 1 : -1;
				return 0;
			}
			if (v1IsInt && v2 is bool)
			{
				// An integer counts as true only when it is greater than zero, so 5 against true
				// gives 0 and 0 against true gives -1.
				bool b1 = Numbers.ParseIntegralNumber(v1) > 0;
				bool b2 = (bool)v2;
				if (b1 != b2) return b1 ? 1 : -1;
				return 0;
			}
			if (v1 is bool && v2IsInt)
			{
				bool b1 = (bool)v1;
				bool b2 = Numbers.ParseIntegralNumber(v2) > 0;
				if (b1 != b2) return b1 ? 1 : -1;
				return 0;
			}
			// unify types
			if (tryUnifyTypes)
			{
				try
				{
					// Converts v2 to v1's type and compares again. A SystemException (format, cast
					// or overflow) is swallowed, and the opposite direction is tried next.
					object value = Utils.ChangeType(v2, v1.GetType());
					return CompareValues(v1, value, false);
				}
				catch (System.SystemException)
				{
				}
				try
				{
					object value = Utils.ChangeType(v1, v2.GetType());
					return CompareValues(value, v2, false);
				}
				catch (System.SystemException)
				{
				}
			}

			// 2 marks "not orderable"; CompareDataRows passes it on as a non-zero result.
			return Object.Equals(v1, v2) ? 0 : 2;
		}
		/// <summary>
		/// Equality with the same normalisation as CompareValues but without type conversion. The
		/// numeric tests cover only byte, short, int, long, float, double and decimal, so types
		/// such as uint or sbyte fall through to Object.Equals.
		/// </summary>
		public static bool EqualValues(object v1, object v2)
		{
			v1 = DbValueToObject(v1);
			v2 = DbValueToObject(v2);

			if (v1 == null && v2 == null) return true;
			if (v1 == null && v2 != null) return false;
			if (v1 != null && v2 == null) return false;

			bool v1IsInt = (v1 is byte || v1 is short || v1 is int || v1 is long);
			bool v1IsFloat = (v1 is float || v1 is double);
			bool v1IsFix = (v1 is decimal);
			bool v2IsInt = (v2 is byte || v2 is short || v2 is int || v2 is long);
			bool v2IsFloat = (v2 is float || v2 is double);
			bool v2IsFix = (v2 is decimal);

			// A string on either side makes this a text comparison, so 1 equals "1" but 1.0m
			// ("1.0") does not.
			if (v1 is string || v2 is string) return String.Compare(v1.ToString(), v2.ToString()) == 0;
			if (v1 is DateTime && v2 is DateTime) return (DateTime)v1 == (DateTime)v2;
			if (v1 is Guid && v2 is Guid) return (Guid)v1 == (Guid)v2;

			// try comparisons
			if (v1IsInt && v2IsInt) return Convert.ToInt64(v1) == Convert.ToInt64(v2);
			if (v1IsFix && (v2IsInt || v2IsFloat || v2IsFix)) return Convert.ToDecimal(v1) == Convert.ToDecimal(v2);
			if (v2IsFix && (v1IsInt || v1IsFloat || v1IsFix)) return Convert.ToDecimal(v1) == Convert.ToDecimal(v2);
			if (v1IsFloat && (v2IsInt || v2IsFloat)) return Convert.ToDouble(v1) == Convert.ToDouble(v2);
			if (v2IsFloat && (v1IsInt || v1IsFloat)) return Convert.ToDouble(v1) == Convert.ToDouble(v2);
			if (v1IsInt && v2 is bool) return (Numbers.ParseIntegralNumber(v1) > 0) == (bool)v2;
			if (v1 is bool && v2IsInt) return (bool)v1 == (Numbers.ParseIntegralNumber(v2) > 0);

			return Object.Equals(v1, v2);
		}
		/// <summary>
		/// Compares cells by position from colStartIndex through colEndIndex inclusive and returns
		/// the first non-zero result. A null row sorts before a non-null one.
		/// </summary>
		public static int CompareDataRows(DataRow row1, DataRow row2, int colStartIndex, int colEndIndex)
		{
			if (row1 == null && row2 == null) return 0;
			if (row1 == null && row2 != null) return -1;
			if (row1 != null && row2 == null) return 1;

			for (int i = colStartIndex; i <= colEndIndex; i++)
			{
				int result = CompareValues(row1[i], row2[i]);
				if (result != 0) return result;
			}

			return 0;
		}
		/// <summary>
		/// Covers only the columns both tables have by position: tables with 5 and 3 columns
		/// compare indices 0 through 2. Both rows must be non-null, because Table is read before
		/// any null check.
		/// </summary>
		public static int CompareDataRows(DataRow row1, DataRow row2)
		{
			int columnCount1 = row1.Table.Columns.Count;
			int columnCount2 = row2.Table.Columns.Count;
			return CompareDataRows(row1, row2, 0, (columnCount1 < columnCount2 ? columnCount1 : columnCount2) - 1);
		}
		/// <summary>
		/// Matches columns by name from row1's table. A column missing from row2 is skipped, but
		/// the result becomes 2 if all shared columns are equal. Extra columns in row2 are never
		/// looked at, so swapping the arguments can change the result.
		/// </summary>
		public static int CompareDataRowsByColNames(DataRow row1, DataRow row2)
		{
			if (row1 == null && row2 == null) return 0;
			if (row1 == null && row2 != null) return -1;
			if (row1 != null && row2 == null) return 1;

			bool colMissing = false;

			foreach (DataColumn col in row1.Table.Columns)
			{
				if (!row2.Table.Columns.Contains(col.ColumnName))
				{
					colMissing = true;
					continue;
				}

				int result = CompareValues(row1[col.ColumnName], row2[col.ColumnName]);
				if (result != 0) return result;
			}

			return colMissing ? 2 : 0;
		}

		#endregion

		#endregion
	}

	#endregion
}
