/*
 * Static helpers for the rest of the program: byte-size text and byte search, command path
 * parsing, check-digit validation of personal, company and tax numbers, a general object type
 * converter, enum and reflection helpers with type resolution, plus dictionary, coalescing, color
 * and version utilities. ChangeType is the hub. Its typed overloads and GetValue route through it,
 * and it calls ResolveType and CreateInstance to build TypeConverters, and Cast through reflection
 * for interfaces. IsTaxNumberValid strips a two-letter prefix and hands the rest to
 * IsCompanyNumberValid or IsPersonalNumberValid by length. The methods share no state; ResolveType
 * and GetProperties each keep their own local work queues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Powerlifter
{
	public static class Utils
	{
		/// <summary>
		/// Uses one decimal place, so 1536 gives 1.5 KB in the current culture's number format.
		/// </summary>
		public static string BytesToString(long bytes)
		{
			return BytesToString(bytes, 1);
		}

		/// <summary>
		/// Picks the largest 1024-based unit the value reaches and formats with "N", so decimals
		/// sets the digits after the point and separators follow the current culture. Example: 1536
		/// with 1 decimal is below MB; 1536 / 1024 = 1.5, giving "1.5 KB" in a culture using a
		/// point. Values under 1024, negatives included, are printed as whole numbers with " B".
		/// </summary>
		public static string BytesToString(long bytes, int decimals)
		{
			const double KB = 1024;
			const double MB = 1024 * 1024;
			const double GB = 1024 * 1024 * 1024;

			if (bytes < KB)
				return bytes.ToString() + " B";

			if (bytes < MB)
			{
				double x = Convert.ToDouble(bytes) / KB;
				return x.ToString("N" + decimals.ToString()) + " KB";
			}

			if (bytes < GB)
			{
				double x = Convert.ToDouble(bytes) / MB;
				return x.ToString("N" + decimals.ToString()) + " MB";
			}

			{
				// Reached from 1 GB upward; there is no larger unit, so 5 TB with 1 decimal prints
				// as 5,120.0 GB in an en-US style culture.
				double x = Convert.ToDouble(bytes) / GB;
				return x.ToString("N" + decimals.ToString()) + " GB";
			}
		}

		/// <summary>
		/// Simple left-to-right scan that returns the first index where needle matches in full, or
		/// -1. limit keeps i + hp inside haystack, and a needle longer than haystack makes limit
		/// negative so the loop never runs. An empty needle matches at 0. Example: haystack
		/// {1,2,3,2,3} with needle {2,3} returns 1.
		/// </summary>
		public static int SearchBytes(byte[] haystack, byte[] needle)
		{
			int ndLength = needle.Length;
			int limit = haystack.Length - ndLength;
			for (int i = 0; i <= limit; i++)
			{
				int hp = 0;
				while (hp < ndLength)
				{
					if (needle[hp] != haystack[i + hp])
						break;

					hp++;
				}
				// hp reaching ndLength means the inner loop never broke, so every needle byte
				// matched.
				if (hp == ndLength)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Extracts the executable part of a command line and returns its directory through
		/// Path.GetDirectoryName. A leading double or single quote takes the text up to the
		/// matching quote, or the rest when the quote is never closed. Otherwise, with
		/// supportSpace, the text is cut at the first space, so an unquoted path that contains
		/// spaces is cut short. Example: a quoted C:\Apps\tool.exe followed by -v gives C:\Apps.
		/// </summary>
		public static string GetCommandDirectory(string command, bool supportSpace)
		{
			if (Strings.IsEmpty(command))
				throw new ArgumentNullException("Command is null or empty!");

			// Trimming first keeps a leading space from hiding the quote checks below.
			string temp = command.Trim();

			int i;
			if (temp.StartsWith("\""))
			{
				// The search starts at index 1 so the opening quote is not found as its own
				// closing quote.
				i = temp.IndexOf('"', 1);
				temp = i < 0 ? temp.Substring(1) : temp.Substring(1, i - 1);
			}
			else if (temp.StartsWith("'"))
			{
				i = temp.IndexOf('\'', 1);
				temp = i < 0 ? temp.Substring(1) : temp.Substring(1, i - 1);
			}
			else if (supportSpace && temp.Contains(" "))
			{
				i = temp.IndexOf(' ');
				if (i >= 0)
					temp = temp.Substring(0, i);
			}

			return Path.GetDirectoryName(temp);
		}

		/// <summary>
		/// Defaults to cutting unquoted commands at the first space.
		/// </summary>
		public static string GetCommandDirectory(string command)
		{
			return GetCommandDirectory(command, true);
		}

		/// <summary>
		/// Validates a 9- or 10-digit number, optionally written with a slash after the sixth
		/// digit. The first six digits are read as two-digit Y, M and D. A modulo-11 check digit is
		/// tested, and a century and month offset are decoded before the final date check. Empty
		/// input returns false.
		/// </summary>
		public static bool IsPersonalNumberValid(string personalNumber)
		{
			if (Strings.IsEmpty(personalNumber))
				return false;

			// Whitespace is normalized to spaces and the spaces are dropped, so grouped input such
			// as 780101 / 1230 is read as 780101/1230.
			string rc = Strings.WhitespacesToSpaces(personalNumber.Trim()).Replace(" ", "");

			// The slash is optional, but when present it must come right after six characters and
			// the string must be at least 9 long, leaving two or more characters after it.
			int sep = rc.IndexOf("/");
			if (sep >= 0)
			{
				if (sep != 6 || sep > rc.Length - 3)
					return false;
			}

			if (sep > 0)
			{
				rc = rc.Replace("/", "");
			}

			// After the slash is removed, 9 or 10 digits are required before any part is parsed.
			if (!Strings.IsNumeric(rc) || rc.Length < 9 || rc.Length > 10)
				return false;

			int Y = Numbers.ParseInt(rc.Substring(0, 2));
			int M = Numbers.ParseInt(rc.Substring(2, 2));
			int D = Numbers.ParseInt(rc.Substring(4, 2));

			// The day is only range-checked here; the full calendar check is left to
			// Dates.IsDateValid at the end.
			if (D == 0 || D > 31)
				return false;

			// The checksum covers every 10-digit number and 9-digit ones with Y of 54 or more. The
			// first nine digits as an integer modulo 11, with 10 mapped to 0, must equal the tenth
			// digit; a 9-digit number is compared against 0. Example: 780101123 % 11 = 10, so A =
			// 0, and 7801011230 passes.
			if (rc.Length == 10 || Y >= 54)
			{
				int C = 0;
				if (rc.Length == 10)
					C = Numbers.ParseInt(rc[9].ToString());

				int A = Numbers.ParseInt(rc.Substring(0, 9)) % 11;
				if (A == 10)
					A = 0;

				if (A != C)
					return false;
			}

			// 2000 is added only for 10-digit numbers with Y below 54; anything else gets 1900. So
			// 780101/1230 is 1978, and a 9-digit number always lands in the 1900s before the
			// future-year test.
			Y += Y < 54 && rc.Length == 10 ? 2000 : 1900;

			// past?
			if (Y > DateTime.Today.Year)
				return false;

			// Month offsets are removed in this order. Above 70 subtracts 70, and above 20
			// subtracts 20, only when the year is after 2003; above 50 subtracts 50 for any year.
			// Example: M = 55 becomes 5, while M = 25 in 1978 stays 25 and fails the range test
			// below.
			if (M > 70 && Y > 2003)
				M = M - 70;
			else if (M > 50)
				M = M - 50;
			else if (M > 20 && Y > 2003)
				M = M - 20;

			if (M == 0 || M > 12)
				return false;

			// The last check passes the decoded year, month and day to Dates.IsDateValid.
			return Dates.IsDateValid(Y, M, D);
		}

		/// <summary>
		/// Validates up to 8 digits with a weighted modulo-11 check digit. Digits one to seven are
		/// weighted 8 down to 2, summed and reduced mod 11 to i, and the eighth digit must equal 11
		/// - i, with the overrides below. Example: 1234567 gives 8+14+18+20+20+18+14 = 112, and 112
		/// % 11 = 2, so only 12345679 passes.
		/// </summary>
		public static bool IsCompanyNumberValid(string cin)
		{
			cin = Strings.WhitespacesToSpaces(cin).Replace(" ", "");
			if (!Strings.IsNumeric(cin) || cin.Length > 8)
				return false;

			// Shorter input is brought to 8 characters with '0' through Strings.PadLeft, so the
			// weights always line up from the first of eight digits.
			if (cin.Length < 8)
				cin = Strings.PadLeft(cin, '0', 8);

			int i = 0;
			for (int j = 0; j < 7; j++)
				i += Numbers.ParseInt(cin[j].ToString()) * (8 - j);

			i = i % 11;
			int control = 11 - i;
			// The overrides keep the expected value a single digit, since 11 - 1 = 10 and 11 - 0 =
			// 11 could never match one digit.
			if (i == 1)
				control = 0;

			if (i == 0 || i == 10)
				control = 1;

			if (Numbers.ParseInt(cin[7].ToString()) != control)
				return false;

			return true;
		}

		/// <summary>
		/// After whitespace removal, accepts only a CZ or SK prefix, compared ignoring case; any
		/// other prefix returns false. The rest is routed by length: exactly 8 characters go to
		/// IsCompanyNumberValid, and 9 to 11 go to IsPersonalNumberValid, where 11 leaves room for
		/// a slash. Example: CZ12345679 is checked as company number 12345679.
		/// </summary>
		public static bool IsTaxNumberValid(string tin)
		{
			tin = Strings.WhitespacesToSpaces(tin).Replace(" ", "");
			if (Strings.IsEmpty(tin) || tin.Length < 2)
				return false;

			string country = tin.Substring(0, 2);
			// Slovakia and Czech
			if (string.Compare(country, "CZ", true) == 0 || string.Compare(country, "SK", true) == 0)
			{
				tin = tin.Remove(0, 2);
				if (tin.Length < 8 || tin.Length > 11)
					return false;

				if (tin.Length == 8)
					return IsCompanyNumberValid(tin);
				else
					return IsPersonalNumberValid(tin);
			}

			return false;
		}

		/// <summary>
		/// A plain cast; ChangeType invokes it through reflection with a runtime type argument to
		/// return interface-typed values.
		/// </summary>
		public static T Cast<T>(object o)
		{
			return (T)o;
		}

		/// <summary>
		/// Tries special cases in a fixed order, and the first that applies returns. Null, DBNull
		/// and Guid.Empty give defaultValue converted to type, and the same type or a subclass
		/// returns source unchanged. Next come source-based cases (Guid, string, Stream,
		/// XmlDocument), then target-based cases (bool, XmlDocument, Version, WildcardVersion,
		/// IPAddress, enums, Nullable), interfaces, TypeConverter attributes on target and then
		/// source, and element-wise arrays. Convert.ChangeType in the current culture is the last
		/// resort. A case that does not match falls through to the next.
		/// </summary>
		public static object ChangeType(this object source, Type type, object defaultValue)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			// defaultValue is itself converted, so a caller may pass an int 0 for a long target.
			if (source == null || source is DBNull)
			{
				if (defaultValue != null)
					defaultValue = ChangeType(defaultValue, type);

				return defaultValue;
			}

			Type sourceType = source.GetType();
			// IsSubclassOf is false for interfaces, so an instance that implements an interface
			// target does not return here; interfaces are handled further down.
			if (sourceType == type || sourceType.IsSubclassOf(type))
				return source;

                // An empty Guid is treated the same as a missing value.
                if (source is Guid)
                {
                    Guid g = (Guid)source;
                    if (g == Guid.Empty)
                    {
                        if (defaultValue != null)
                            defaultValue = ChangeType(defaultValue, type);

                        return defaultValue;
                    }

                    if (type == typeof(string))
                        return g.ToString();

                    if (type == typeof(byte[]))
                        return g.ToByteArray();
                }
                else if (source is string)
                {
                    string s = (string)source;
                    // Lines are split with StringReader.ReadLine, which accepts \r\n, \n and \r.
                    // An empty string gives an empty array.
                    if (type == typeof(string[]))
                    {
                        List<string> strings = new List<string>(100);
                        using (StringReader reader = new StringReader(s))
                        {
                            string line;
                            while ((line = reader.ReadLine()) != null)
                                strings.Add(line);
                        }

                        return strings.ToArray();
                    }
                    else if (type == typeof(int))
                    {
                        // For numeric targets, defaultValue is first converted to the target type
                        // and then passed with the text to the matching Numbers parser.
                        return Numbers.ParseInt(s, ChangeType<int>(defaultValue));
                    }
                    else if (type == typeof(double))
                    {
                        return Numbers.ParseDouble(s, ChangeType<double>(defaultValue));
                    }
                    else if (type == typeof(decimal))
                    {
                        // ParseNullableDecimal is tried first, and ParseMoney with the default
                        // runs only when that yields null.
                        decimal? d = Numbers.ParseNullableDecimal(s, null);
                        if (d != null)
                            return d.Value;

                        return Numbers.ParseMoney(s, ChangeType<decimal>(defaultValue));
                    }
                    else if (type == typeof(long))
                    {
                        return Numbers.ParseLong(s, ChangeType<long>(defaultValue));
                    }
                    else if (type == typeof(byte))
                    {
                        return Numbers.ParseByte(s, ChangeType<byte>(defaultValue));
                    }
                    else if (type == typeof(float))
                    {
                        return Numbers.ParseFloat(s, ChangeType<float>(defaultValue));
                    }
                    else if (type == typeof(short))
                    {
                        return Numbers.ParseShort(s, ChangeType<short>(defaultValue));
                    }
                }
                else if (source is Stream)
                {
                    if (type == typeof(byte[]))
                        return Streams.ReadToBytes((Stream)source);
                }
                else if (source is XmlDocument)
                {
                    if (type == typeof(string))
                        return XmlUtils.DocumentToString(source as XmlDocument);
                    else if (type == typeof(byte[]))
                        return XmlUtils.DocumentToBytes(source as XmlDocument);
                }

			// Runs for any source through ToString. "T", "true" or "yes" in any case, or an
			// integer above zero, mean true; "F", "false" or "no", or an integer at or below zero,
			// mean false. The second ParseInt argument, -1 and then 1, would fail its own test.
			// Unmatched text returns the converted default for bool? and falls through to the
			// general paths for bool.
			if (type == typeof(bool) || type == typeof(bool?))
			{
				string str = source.ToString();
				if (string.Compare(str, "T", true) == 0 || string.Compare(str, "true", true) == 0 || string.Compare(str, "yes", true) == 0 || Numbers.ParseInt(str, -1) > 0)
					return true;

				if (string.Compare(str, "F", true) == 0 || string.Compare(str, "false", true) == 0 || string.Compare(str, "no", true) == 0 || Numbers.ParseInt(str, 1) <= 0)
					return false;

				if (type == typeof(bool?))
					return ChangeType(defaultValue, type);
			}

			if (type == typeof(XmlDocument))
			{
				if (source is byte[])
					return XmlUtils.DocumentFromBytes(source as byte[]);
				else if (source is string)
					return XmlUtils.DocumentFromString(source as string);
			}
			else if (type == typeof(Version))
			{
				if (source is string)
					return new Version((string)source);
			}
			else if (type == typeof(WildcardVersion))
			{
				if (source is string)
					return WildcardVersion.Parse(source as string);
			}
			else if (type == typeof(IPAddress))
			{
				if (source is string)
					return IPAddress.Parse((string)source);
				else if (source is byte[])
					return new IPAddress((byte[])source);
			}
			else
			{
				// Enum targets accept names or numbers as text, comma-separated flag lists, or
				// non-string values converted through the underlying type.
				if (type == typeof(Enum) || type.IsSubclassOf(typeof(Enum)))
				{
					if (source is string)
					{
						// Without a comma, the text goes straight to Enum.Parse, ignoring case.
						if (source.ToString().IndexOf(',') < 0)
							return Enum.Parse(type, source.ToString(), true);

						// try to parse it as a number with flags
						Type baseType = Enum.GetUnderlyingType(type);
						// Combined names are OR-ed here only for int, long, short and byte backed
						// enums; other enums pass the whole list to Enum.Parse.
						if (!(baseType == typeof(int) || baseType == typeof(long) || baseType == typeof(short) || baseType == typeof(byte)))
							return Enum.Parse(type, source.ToString(), true);

						// Each name is parsed, widened to long through ChangeType and OR-ed, and
						// the total is parsed back as a number. Example with Read = 1 and Write =
						// 2: "Read, Write" gives 1 | 2 = 3, then Enum.Parse(type, "3").
						string[] list = source.ToString().Split(',');
						long v = ChangeType<long>(Enum.Parse(type, list[0].Trim(), true));
						for (int i = 1; i < list.Length; i++)
							v |= ChangeType<long>(Enum.Parse(type, list[i].Trim(), true));

						return Enum.Parse(type, v.ToString());
					}
					else
					{
						// Non-string sources are converted to the underlying type, with 0 as the
						// default, and parsed from their text.
						source = ChangeType(source, Enum.GetUnderlyingType(type), 0);
						return Enum.Parse(type, source.ToString(), true);
					}
				}
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
				{
					// An empty string means no value, so the default converted to the nullable
					// type is returned.
					if (source is string && Strings.IsEmpty((string)source))
						return ChangeType(defaultValue, type);

					Type subType = type.GetGenericArguments()[0];
					// For enum inner types, an ArgumentException from parsing yields the default
					// instead of propagating.
					if (subType == typeof(Enum) || subType.IsSubclassOf(typeof(Enum)))
					{
						try
						{
							source = ChangeType(source, subType);
						}
						catch (ArgumentException)
						{
							return ChangeType(defaultValue, type);
						}
					}
					else if (source is string)
					{
						string str = (string)source;
						if (subType == typeof(int))
						{
							return Numbers.ParseNullableInt(str, ChangeType<int?>(defaultValue));
						}
						else if (subType == typeof(double))
						{
							return Numbers.ParseNullableDouble(str, ChangeType<double?>(defaultValue));
						}
						else if (subType == typeof(decimal))
						{
							decimal? d = Numbers.ParseNullableDecimal(str, null);
							if (d != null)
								return d.Value;

							return Numbers.ParseNullableMoney(str, ChangeType<decimal?>(defaultValue));
						}
						else if (subType == typeof(long))
						{
							return Numbers.ParseNullableLong(str, ChangeType<long?>(defaultValue));
						}
						else if (subType == typeof(byte))
						{
							return Numbers.ParseNullableByte(str, ChangeType<byte?>(defaultValue));
						}
						else if (subType == typeof(float))
						{
							return Numbers.ParseNullableFloat(str, ChangeType<float?>(defaultValue));
						}
						else if (subType == typeof(short))
						{
							return Numbers.ParseNullableShort(str, ChangeType<short?>(defaultValue));
						}

						// Inner types without a dedicated Numbers parser go through the general
						// conversion.
						source = ChangeType(source, subType);
					}
					else
					{
						source = ChangeType(source, subType);
					}

					// The converted inner value is passed to the Nullable constructor to produce
					// the result.
					return Activator.CreateInstance(type, source);
				}
			}

			// An instance already implementing the interface target is returned through Cast, made
			// generic over that type with MakeGenericMethod.
			if (type.IsInterface && type.IsInstanceOfType(source))
			{
				MethodInfo method = typeof(Utils).GetMethod("Cast", BindingFlags.Static | BindingFlags.Public);
				method = method.MakeGenericMethod(type);
				return method.Invoke(null, new object[] { source });
			}

			// A TypeConverterAttribute on the target is resolved by name with ResolveType and
			// instantiated. It is used only when it reports it can convert from the source type;
			// otherwise the next step runs.
			object[] attributes = type.GetCustomAttributes(typeof(TypeConverterAttribute), false);
			if (attributes.Length > 0)
			{
				TypeConverter converter = (TypeConverter)CreateInstance(ResolveType(((TypeConverterAttribute)attributes[0]).ConverterTypeName));
				if (converter.CanConvertFrom(sourceType))
					return converter.ConvertFrom(source);
			}

			// The source type's converter is asked next, this time to convert to the target.
			attributes = sourceType.GetCustomAttributes(typeof(TypeConverterAttribute), false);
			if (attributes.Length > 0)
			{
				TypeConverter converter = (TypeConverter)CreateInstance(ResolveType(((TypeConverterAttribute)attributes[0]).ConverterTypeName));
				if (converter.CanConvertTo(type))
					return converter.ConvertTo(source, type);
			}

			// conversion between arrays
			if (type.IsArray && source is IList)
			{
				// Any IList source becomes a new array of the target element type, and each
				// element goes through ChangeType with a null default.
				IList sourceList = source as IList;
				Type targetType = type.GetElementType();
				Array targetArray = Array.CreateInstance(targetType, sourceList.Count);
				for (int i = 0; i < sourceList.Count; i++)
				{
					object value = ChangeType(sourceList[i], targetType, null); // nested default value doesn't make sense
					targetArray.SetValue(value, i);
				}

				return targetArray;
			}

			// Convert.ChangeType throws when no conversion exists, so unmatched pairs end in an
			// exception here.
			return Convert.ChangeType(source, type, System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Same as the three-argument form with a null default, so a null or DBNull source returns
		/// null.
		/// </summary>
		public static object ChangeType(this object source, Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			return ChangeType(source, type, null);
		}

		/// <summary>
		/// The object result is cast back to T, and defaultValue is what comes back when source is
		/// null.
		/// </summary>
		public static T ChangeType<T>(this object source, T defaultValue)
		{
			return (T)ChangeType(source, typeof(T), defaultValue);
		}

		/// <summary>
		/// Uses default(T) as the fallback, so a missing value becomes null, 0 or false.
		/// </summary>
		public static T ChangeType<T>(this object source)
		{
			return ChangeType<T>(source, default);
		}

		/// <summary>
		/// Trims, then parses ignoring case; Enum.Parse throws on unknown names and on null.
		/// </summary>
		public static T ParseEnum<T>(string value) where T : struct
		{
			if (value != null)
				value = value.Trim();

			return (T)Enum.Parse(typeof(T), value, true);
		}

		/// <summary>
		/// Returns defaultValue for empty or unparsable text instead of throwing; Enum.TryParse
		/// also accepts numeric strings.
		/// </summary>
		public static T ParseEnum<T>(string value, T defaultValue) where T : struct
		{
			if (Strings.IsEmpty(value) || !Enum.TryParse(value, true, out T result))
				return defaultValue;

			return result;
		}

		/// <summary>
		/// T is expected to be a Nullable of an enum. Empty text returns default(T), and otherwise
		/// the text is parsed against T's generic argument.
		/// </summary>
		public static T ParseNullableEnum<T>(string value)
		{
			if (Strings.IsEmpty(value))
				return default;

			return (T)Enum.Parse(typeof(T).GetGenericArguments()[0], value, true);
		}

		/// <summary>
		/// Enum.GetValues yields one entry per declared name, so aliases that share a value repeat.
		/// Unless allPossible is set, later duplicates are dropped by value equality. Example: A =
		/// 1, B = 1, C = 2 gives two entries, for 1 and 2.
		/// </summary>
		public static Array GetEnumValues(Type enumType, bool allPossible = false)
		{
			Array values = Enum.GetValues(enumType);
			if (allPossible || values.Length <= 1)
				return values;

			List<object> unique = new List<object>();
			foreach (object value in values)
			{
				if (unique.Count == 0 || !unique.Contains(value))
					unique.Add(value);
			}

			// A typed enum array is rebuilt so callers can cast the result like the output of
			// Enum.GetValues.
			Array uniqueArray = Array.CreateInstance(enumType, unique.Count);
			for (int i = 0; i < unique.Count; i++)
				uniqueArray.SetValue(unique[i], i);

			return uniqueArray;
		}

		/// <summary>
		/// Same de-duplication as the Type overload, returned as T[].
		/// </summary>
		public static T[] GetEnumValues<T>(bool allPossible = false) where T : Enum
		{
			Array values = Enum.GetValues(typeof(T));
			if (allPossible || values.Length <= 1)
				return (T[])values;

			List<T> unique = new List<T>();
			foreach (T value in values)
			{
				if (unique.Count == 0 || !unique.Contains(value))
					unique.Add(value);
			}

			return unique.ToArray();
		}

		/// <summary>
		/// Insertion sort done in place. The list is copied and cleared, then each element is
		/// inserted before the first element it compares below. If there is none, it goes just
		/// after the last element it compares above, or at the end if neither exists. Example:
		/// inserting 2 into [1, 3] compares above 1, then below 3, giving [1, 2, 3]. Cost grows
		/// with the square of the count.
		/// </summary>
		public static void Sort<T>(List<T> list, IComparer<T> comparer)
		{
			if (list == null)
				throw new ArgumentNullException("list");

			if (comparer == null)
				throw new ArgumentNullException("comparer");

			// create immutable list for reading
			T[] arr = list.ToArray();
			// Clearing is only possible because arr keeps the snapshot; the same list object is
			// refilled, so existing references see the sorted order.
			list.Clear();
			foreach (T element in arr)
			{
				int insertAt = -1;
				for (int i = 0; i < list.Count; i++)
				{
					T e = list[i];
					int result = comparer.Compare(element, e);
					if (result < 0)
					{
						insertAt = i;
						break;
					}
					else if (result > 0)
					{
						insertAt = i + 1;
					}
				}

				if (insertAt < 0)
					list.Add(element);
				else
					list.Insert(insertAt, element);
			}
		}

		/// <summary>
		/// Same insertion procedure, driven by a Comparison delegate.
		/// </summary>
		public static void Sort<T>(List<T> list, Comparison<T> comparison)
		{
			if (list == null)
				throw new ArgumentNullException("list");

			if (comparison == null)
				throw new ArgumentNullException("comparison");

			// create immutable list for reading
			T[] arr = list.ToArray();
			list.Clear();
			foreach (T element in arr)
			{
				int insertAt = -1;
				for (int i = 0; i < list.Count; i++)
				{
					T e = list[i];
					int result = comparison(element, e);
					if (result < 0)
					{
						insertAt = i;
						break;
					}
					else if (result > 0)
					{
						insertAt = i + 1;
					}
				}

				if (insertAt < 0)
					list.Add(element);
				else
					list.Insert(insertAt, element);
			}
		}

		/// <summary>
		/// Null check before delegating to Type.GetInterface, which returns null when the type does
		/// not implement the named interface.
		/// </summary>
		public static Type GetInterface(Type type, string interfaceFullName)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			return type.GetInterface(interfaceFullName);
		}

		/// <summary>
		/// Case-sensitive lookup.
		/// </summary>
		public static Type ResolveType(string typeName)
		{
			return ResolveType(typeName, false);
		}

		/// <summary>
		/// Runs from the cheapest to the most expensive lookup and returns the first hit, or null.
		/// First Type.GetType as given. For an unqualified dotted name, each dotted prefix is tried
		/// as an assembly name, and names starting with Powerlifter. are tried against the
		/// Powerlifter.Core assembly. Last comes a breadth-first scan of loaded assemblies and
		/// their references.
		/// </summary>
		public static Type ResolveType(string typeName, bool ignoreCase)
		{
			if (Strings.IsEmpty(typeName))
				throw new ArgumentNullException("typeName", "Type name is null or empty!");

			Type type = Type.GetType(typeName, false, ignoreCase);
			if (type != null)
				return type;

			// try other assemblies
			if (!Strings.Contains(typeName, ",") && Strings.Contains(typeName, "."))
			{
				int last = -1;
				// Example: A.B.C tries "A.B.C, A" and then "A.B.C, A.B"; the full name itself is
				// not tried as an assembly.
				while ((last = typeName.IndexOf(".", last + 1)) >= 0)
				{
					string asmName = typeName.Substring(0, last);
					type = Type.GetType(typeName + ", " + asmName, false, ignoreCase);
					if (type != null)
						return type;
				}
			}

			// try Powerlifter.Core
			if (!Strings.Contains(typeName, ",") && typeName.StartsWith("Powerlifter.", StringComparison.InvariantCultureIgnoreCase))
			{
				type = Type.GetType(typeName + ", Powerlifter.Core", false, ignoreCase);
				if (type != null)
					return type;
			}

			// Any assembly qualifier is stripped, because Assembly.GetType takes the bare type
			// name.
			typeName = typeName.Split(',')[0].Trim();

			// scan all assemblies
			List<Assembly> scanned = new List<Assembly>();
			// scanning is the work queue and scanned the visited set. Each assembly is searched,
			// then the assemblies of its modules and its loadable references are queued unless
			// already seen.
			List<Assembly> scanning = new List<Assembly>();
			Assembly check = Assembly.GetExecutingAssembly();
			if (check != null)
				scanning.Add(check);
			check = Assembly.GetCallingAssembly();
			if (check != null)
				scanning.Add(check);
			check = Assembly.GetEntryAssembly();
			if (check != null && !scanning.Contains(check))
				scanning.Add(check);
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!scanning.Contains(asm))
					scanning.Add(asm);
			}

			while (scanning.Count > 0)
			{
				type = scanning[0].GetType(typeName, false, ignoreCase);
				if (type != null)
					return type;
				
				// scan linked modules
				foreach (Module module in scanning[0].GetModules(false))
				{
					if (!scanning.Contains(module.Assembly) && !scanned.Contains(module.Assembly))
						scanning.Add(module.Assembly);
				}

				// scan assembly references
				foreach (AssemblyName asmName in scanning[0].GetReferencedAssemblies())
				{
					try
					{
						// References that cannot be found are skipped rather than ending the
						// search.
						check = Assembly.Load(asmName);
						if (!scanning.Contains(check) && !scanned.Contains(check))
							scanning.Add(check);
					}
					catch (FileNotFoundException)
					{
					}
				}

				// An assembly is marked visited before it leaves the queue, so later references
				// back to it are not queued again.
				scanned.Add(scanning[0]);
				scanning.RemoveAt(0);
			}

			return null;
		}

		/// <summary>
		/// Tries Activator with public constructors. A TargetInvocationException, meaning the
		/// constructor itself threw, propagates unchanged. Any other failure, such as no public
		/// match, is retried with non-public constructors too.
		/// </summary>
		public static object CreateInstance(Type type, params object[] args)
		{
			try
			{
				return Activator.CreateInstance(type, args);
			}
			catch (TargetInvocationException)
			{
				throw;
			}
			catch
			{
				return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
			}
		}

		/// <summary>
		/// Loads the assembly with Assembly.Load on the string, then on an AssemblyName, then
		/// LoadFrom as a path, and throws InvalidOperationException if all three fail. The class
		/// must exist in that assembly. Construction first passes arg1 as the single argument and
		/// falls back to the parameterless constructor when that fails for any reason other than
		/// the constructor throwing. A constructor exception is wrapped in
		/// InvalidOperationException either way.
		/// </summary>
		public static object CreateInstance(string assemblyName, string className, object arg1)
		{
			if (Strings.IsEmpty(assemblyName))
				throw new ArgumentNullException("assemblyName");

			if (Strings.IsEmpty(className))
				throw new ArgumentNullException("className");

			Assembly asm = null;

			// try to load the assembly
			try
			{
				asm = Assembly.Load(assemblyName);
			}
			catch
			{
				try
				{
					asm = Assembly.Load(new AssemblyName(assemblyName));
				}
				catch
				{
					try
					{
						asm = Assembly.LoadFrom(assemblyName);
					}
					catch
					{
						throw new InvalidOperationException("Assembly '" + assemblyName + "' couldn't be loaded!");
					}
				}
			}

			// now try to get the class
			Type t = asm.GetType(className, false);
			if (t == null)
				throw new InvalidOperationException("Instance couldn't be created because class '" + className + "' doesn't exists!");

			try
			{
				// arg1 is a single object, so it becomes a one-element argument array even when
				// null; without a matching one-argument constructor, the catch below tries the
				// parameterless one.
				return CreateInstance(t, arg1);
			}
			catch (TargetInvocationException ex)
			{
				throw new InvalidOperationException("Instance couldn't be created because constructor throws exception!", ex);
			}
			catch
			{
				try
				{
					return Activator.CreateInstance(t);
				}
				catch (TargetInvocationException ex)
				{
					throw new InvalidOperationException("Instance couldn't be created because constructor throws exception!", ex);
				}
			}
		}

		/// <summary>
		/// Passes null as arg1, so a class without a usable one-argument constructor is built
		/// through the parameterless fallback of the overload above.
		/// </summary>
		public static object CreateInstance(string assemblyName, string className)
		{
			return CreateInstance(assemblyName, className, null);
		}

		/// <summary>
		/// Three lookups from narrow to wide: public by exact name, then every binding including
		/// non-public and inherited public statics with exact case, then the same ignoring case
		/// when ignoreCase is set. Returns null if none match.
		/// </summary>
		public static FieldInfo GetField(Type type, string fieldName, bool ignoreCase)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			FieldInfo field;

			// case sensitive non-private
			field = type.GetField(fieldName);
			if (field != null)
				return field;

			// case sensitive all
			field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			if (field != null)
				return field;

			// case insensitive all
			if (ignoreCase)
			{
				field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.IgnoreCase);
				if (field != null)
					return field;
			}

			return null;
		}
		/// <summary>
		/// Same three-step lookup as GetField, applied to properties.
		/// </summary>
		public static PropertyInfo GetProperty(Type type, string propertyName, bool ignoreCase)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			PropertyInfo prop;

			// case sensitive non-private
			prop = type.GetProperty(propertyName);
			if (prop != null)
				return prop;

			// case sensitive all
			prop = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			if (prop != null)
				return prop;

			// case insensitive all
			if (ignoreCase)
			{
				prop = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.IgnoreCase);
				if (prop != null)
					return prop;
			}

			return null;
		}

		/// <summary>
		/// For classes this is Type.GetProperties with public instance flags. An interface type
		/// does not report properties of the interfaces it extends, so the interface case walks its
		/// inherited interfaces breadth-first and collects each one's properties.
		/// </summary>
		public static PropertyInfo[] GetProperties(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			BindingFlags bFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy;
			if (type.IsInterface)
			{
				List<Type> interfaces = new List<Type>();
				List<Type> scanned = new List<Type>();
				List<PropertyInfo> props = new List<PropertyInfo>(10);

				interfaces.Add(type);
				while (interfaces.Count > 0)
				{
					props.AddRange(interfaces[0].GetProperties(bFlags));
					foreach (Type subType in interfaces[0].GetInterfaces())
					{
						if (!scanned.Contains(subType))
							interfaces.Add(subType);
					}

					// scanned keeps an interface that has already been processed from being queued
					// again through another path.
					scanned.Add(interfaces[0]);
					interfaces.RemoveAt(0);
				}

				return props.ToArray();
			}
			else
			{
				return type.GetProperties(bFlags);
			}
		}

		public static string[] GetPropertiesNames(this object obj)
		{
			return GetPropertiesNames(obj, null);
		}

		/// <summary>
		/// Lists the property names of obj's runtime type through GetProperties. With a pattern, a
		/// name is kept when the regex matches anywhere in it, so ^Id$ is needed for an exact
		/// match.
		/// </summary>
		public static string[] GetPropertiesNames(object obj, string pattern)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			PropertyInfo[] props = GetProperties(obj.GetType());
			if (Strings.IsEmpty(pattern))
			{
				string[] ret = new string[props.Length];
				for (int i = 0; i < props.Length; i++)
					ret[i] = props[i].Name;

				return ret;
			}
			else
			{
				Regex reg = new Regex(pattern, RegexOptions.Singleline);
				var ret = new List<string>(props.Length);
				foreach (PropertyInfo prop in props)
				{
					if (reg.IsMatch(prop.Name))
						ret.Add(prop.Name);
				}

				return ret.ToArray();
			}
		}

		/// <summary>
		/// Walks BaseType upward starting from the direct base, nearest first, without the type
		/// itself. A class deriving only from object yields just object, and object yields an empty
		/// array.
		/// </summary>
		public static Type[] GetBaseTypes(Type type)
		{
			var list = new List<Type>();
			for (; type.BaseType != null; type = type.BaseType)
				list.Add(type.BaseType);

			return list.ToArray();
		}

		/// <summary>
		/// Keeps the successful match with the most successful groups, group 0 included, breaking
		/// ties by longer match text; on a full tie the earlier match stays. Failed matches are
		/// skipped, and null comes back if none succeed.
		/// </summary>
		public static Match GetBestMatch(params Match[] matches)
		{
			if (matches == null)
				throw new ArgumentNullException("match");

			Match bestMatch = null;
			foreach (Match m in matches)
			{
				if (!m.Success) continue;

				if (bestMatch == null)
				{
					bestMatch = m;
					continue;
				}

				int cSuccess = 0,
					oSuccess = 0;

				foreach (Group c in bestMatch.Groups)
				{
					if (c.Success) cSuccess++;
				}

				foreach (Group c in m.Groups)
				{
					if (c.Success) oSuccess++;
				}

				if (oSuccess > cSuccess || (oSuccess == cSuccess && m.Length > bestMatch.Length))
					bestMatch = m;
			}

			return bestMatch;
		}

		/// <summary>
		/// Returns default(TValue) for a missing key instead of throwing KeyNotFoundException.
		/// </summary>
		public static TValue GetDictionaryValueOrNull<TKey, TValue>(IDictionary<TKey, TValue> dict, TKey key) where TKey : class
		{
			if (!dict.ContainsKey(key))
				return default;

			return dict[key];
		}

		/// <summary>
		/// Without overwrite, or when the key is new, pairs go through target.Add. A key already
		/// present then makes Add throw under the IDictionary contract, leaving the earlier pairs
		/// already copied.
		/// </summary>
		public static void CopyDictionary<TKey, TValue>(IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> target, bool overwrite)
		{
			foreach (KeyValuePair<TKey, TValue> pair in source)
			{
				if (overwrite && target.ContainsKey(pair.Key))
					target[pair.Key] = pair.Value;
				else
					target.Add(pair.Key, pair.Value);
			}
		}

		/// <summary>
		/// Non-overwriting copy.
		/// </summary>
		public static void CopyDictionary<TKey, TValue>(IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> target)
		{
			CopyDictionary(source, target, false);
		}

		/// <summary>
		/// Writes the type name and readable public property values of obj. For exceptions, the
		/// loop then moves to InnerException and writes one block per exception in the chain, which
		/// is why InnerException is left out of each block. A non-exception object gives a single
		/// block.
		/// </summary>
		public static string GetDetailedObjectInfo(object obj)
		{
			StringBuilder sb = new StringBuilder();
			while (obj != null)
			{
				Type t = obj.GetType();
				sb.AppendLine("Type: " + t.FullName);

				foreach (PropertyInfo prop in t.GetProperties())
				{
					if (!(obj is Exception) || !(string.Compare(prop.Name, "InnerException", false) == 0))
					{
						if (prop.CanRead)
						{
							// Getters that throw, including indexers that need arguments, are
							// skipped so one bad property does not lose the rest of the report.
							try
							{
								sb.Append(GetExpandedPropertyInfo(obj, prop));
							}
							catch
							{
							}
						}
					}
				}

				sb.AppendLine();
				obj = (obj as Exception)?.InnerException;
			}

			return sb.ToString();
		}

		/// <summary>
		/// A list value writes the property name and the list's type, then one " [i] value" line
		/// per item, with null items shown as "null". Any other value writes "Name: value" only
		/// when its ToString is non-empty, so null values write nothing.
		/// </summary>
		public static string GetExpandedPropertyInfo(object obj, PropertyInfo prop)
		{
			StringBuilder sb = new StringBuilder();
			object value = prop.GetValue(obj, null);

			if (value is IList)
			{
				sb.Append(prop.Name);
				sb.Append(": ");
				sb.AppendLine(value.GetType().FullName);
				IList list = (IList)value;
				for (int i = 0; i < list.Count; i++)
				{
					sb.Append(" [");
					sb.Append(i);
					sb.Append("] ");
					sb.AppendLine(list[i]?.ToString() ?? "null");
				}
			}
			else if (value != null && !Strings.IsEmpty(value.ToString()))
			{
				sb.Append(prop.Name);
				sb.Append(": ");
				sb.AppendLine(value.ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Same item formatting without a property name; returns null for null input and an empty
		/// string when ToString is blank.
		/// </summary>
		public static string GetExpandedValueInfo(object value)
		{
			if (value == null)
				return null;

			StringBuilder sb = new StringBuilder();

			if (value is IList)
			{
				IList list = (IList)value;
				for (int i = 0; i < list.Count; i++)
				{
					sb.Append(" [");
					sb.Append(i);
					sb.Append("] ");
					sb.AppendLine(list[i]?.ToString() ?? "null");
				}
			}
			else if (!Strings.IsEmpty(value.ToString()))
			{
				sb.AppendLine(value.ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Alias of Coalesce.
		/// </summary>
		public static T IsNull<T>(params T[] values)
		{
			return Coalesce(values);
		}

		public static object IsNull(params object[] values)
		{
			return Coalesce(values);
		}

		/// <summary>
		/// Returns the first value that DbUtils.IsValueNull does not flag. When every value is
		/// flagged, the last one is returned as given rather than default; null or empty arguments
		/// give default(T).
		/// </summary>
		public static T Coalesce<T>(params T[] values)
		{
			if (values == null || values.Length == 0)
				return default;

			foreach (T t in values)
			{
				if (!DbUtils.IsValueNull(t))
					return t;
			}

			return values[values.Length - 1];
		}

		/// <summary>
		/// Routes to the generic form with T as object.
		/// </summary>
		public static object Coalesce(params object[] values)
		{
			return Coalesce<object>(values);
		}

		/// <summary>
		/// Accepts three decimal parts split by comma or semicolon, as in 255,128,0, hex with or
		/// without '#', or a color name. Text with '#' or any digit is taken as hex. Otherwise
		/// names are tried, and hex parsing is reached only if both name lookups throw.
		/// </summary>
		public static Color ParseColor(string color)
		{
			if (Strings.IsEmpty(color))
				throw new ArgumentNullException("color");

			// is coma separated RGB
			string[] rgb = color.Split(',', ';');
			// Exactly three parts are needed; each is read as a base-10 integer.
			if (rgb.Length == 3)
			{
				int r = Convert.ToInt32(rgb[0], 10);
				int g = Convert.ToInt32(rgb[1], 10);
				int b = Convert.ToInt32(rgb[2], 10);
				return Color.FromArgb(r, g, b);
			}
			else
			{
				bool hash = color.StartsWith("#");
				bool isRGB = hash || Strings.IndexOfDigit(color) >= 0;
				if (hash)
					color = color.Substring(1);

				if (!isRGB)
				{
					try
					{
						return (Color)Enum.Parse(typeof(Color), color, true);
					}
					catch
					{
						try
						{
							return Color.FromName(color);
						}
						catch
						{
						}
					}
				}

				// Four-character input doubles to eight characters, and only the first six are
				// read: F80A becomes FF8800AA, giving 255, 136, 0 with the last pair ignored.
				if (color.Length == 3 || color.Length == 4)
					color = Regex.Replace(color, ".", "$0$0"); // short form: F80 is FF8800
				// With six or more characters, the first three pairs are R, G and B, and anything
				// after them is ignored.
				if (color.Length > 5)
				{
					int r = Convert.ToInt32(color.Substring(0, 2), 16);
					int g = Convert.ToInt32(color.Substring(2, 2), 16);
					int b = Convert.ToInt32(color.Substring(4, 2), 16);

					return Color.FromArgb(r, g, b);
				}
				else
				{
					// Shorter input (1, 2 or 5 characters) is read as one integer with alpha
					// forced to 255: "1F" gives R 0, G 0, B 31.
					return Color.FromArgb(255, Color.FromArgb(Convert.ToInt32(color, 16)));
				}
			}
		}

		/// <summary>
		/// With allowNames, a color created by name returns that name. Otherwise the static Color
		/// properties, then SystemColors, are searched for the same ARGB value, and the first hit
		/// wins. The fallback is "#rrggbb" in lowercase hex with alpha dropped.
		/// </summary>
		public static string FormatColor(Color color, bool allowNames)
		{
			if (allowNames)
			{
				if (color.IsNamedColor)
					return color.Name;

				int val = color.ToArgb();
				Type type = typeof(Color);
				foreach (PropertyInfo prop in type.GetProperties(BindingFlags.Public | BindingFlags.Static))
				{
					if (prop.PropertyType == type)
					{
						if (((Color)prop.GetValue(null, null)).ToArgb() == val)
							return prop.Name;
					}
				}

				foreach (PropertyInfo prop in typeof(SystemColors).GetProperties(BindingFlags.Public | BindingFlags.Static))
				{
					if (prop.PropertyType == type)
					{
						if (((Color)prop.GetValue(null, null)).ToArgb() == val)
							return prop.Name;
					}
				}
			}

			// Each channel is formatted with "x" and padded with '0' to two characters, so R 255,
			// G 8, B 0 gives #ff0800.
			return "#" + Strings.PadLeft(color.R.ToString("x"), '0', 2) + Strings.PadLeft(color.G.ToString("x"), '0', 2) +
				Strings.PadLeft(color.B.ToString("x"), '0', 2);
		}

		/// <summary>
		/// A null dict or missing key returns defaultValue. A found value is converted to T through
		/// ChangeType, with defaultValue used when the stored value is null or DBNull.
		/// </summary>
		public static T GetValue<T>(this IDictionary dict, object key, T defaultValue)
		{
			if (dict != null && dict.Contains(key))
				return ChangeType(dict[key], defaultValue);

			return defaultValue;
		}

		public static T GetValue<T>(this IDictionary dict, object key)
		{
			return GetValue<T>(dict, key, default);
		}

		/// <summary>
		/// Adds or replaces, so unlike Add a repeated key does not throw.
		/// </summary>
		public static void SetValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value)
		{
			if (dict.ContainsKey(key))
				dict[key] = value;
			else
				dict.Add(key, value);
		}

		/// <summary>
		/// With ignoreCards, Blue and Yellow jump to the Red case through goto case; any value not
		/// listed gives Color.Empty.
		/// </summary>
		public static Color RefereeToColor(RefereeFlags result, bool ignoreCards)
		{
			switch (result)
			{
				case RefereeFlags.White:
					return Color.White;

				case RefereeFlags.Red:
					return Color.Red;

				case RefereeFlags.Blue:
					if (ignoreCards)
						goto case RefereeFlags.Red;

					return Color.Blue;

				case RefereeFlags.Yellow:
					if (ignoreCards)
						goto case RefereeFlags.Red;

					return Color.Yellow;
			}

			return Color.Empty;
		}

		public static string GetVersion(Assembly asm, int places, bool includeOtherInfo)
		{
			Version thisVersion = asm.GetName().Version;
			string genuineVersion = places > 3 ? thisVersion.ToString(3) + (thisVersion.Revision > 0 ? "-rev" + thisVersion.Revision : string.Empty) : thisVersion.ToString(places);
			if (includeOtherInfo)
			{
				object[] attributes = asm.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), true);
				AssemblyInformationalVersionAttribute att = attributes.Length > 0 ? (AssemblyInformationalVersionAttribute)attributes[0] : null;
				if (att != null && !Strings.IsEmpty(att.InformationalVersion))
				{
					if (char.IsLetterOrDigit(att.InformationalVersion[0]))
						return genuineVersion + "-" + att.InformationalVersion;
					else if (char.IsWhiteSpace(att.InformationalVersion[0]))
						return genuineVersion + att.InformationalVersion;
					else
						return genuineVersion + " " + att.InformationalVersion;
				}
			}

			return genuineVersion;
		}

		public static string GetVersion(Type type, int places, bool includeOtherInfo)
		{
			return GetVersion(type.Assembly, places, includeOtherInfo);
		}

		/// <summary>
		/// Version of the assembly containing Utils, always with its informational text when
		/// present.
		/// </summary>
		public static string GetCoreVersion(int places)
		{
			return GetVersion(typeof(Utils).Assembly, places, true);
		}
	}
}
