using System;
using System.Text.RegularExpressions;

namespace Powerlifter
{
	/// <summary>
	/// Defines the version number that consists of four major parts:
	/// <para>Major.Minor.Build.Revision</para>
	/// <para>Rules for the version class are the following:</para>
	/// <para> - always Major must be set, it can contain wildcard (*) character</para>
	/// <para> - when Minor is set then Build can be set, otherwise it must be null</para>
	/// <para> - both Minor and Build can contain wildcard (*) character</para>
	/// <para> - when Build is set then Revision can be set, otherwise it must be null</para>
	/// <para> - Revision can be null or it can contain wildcard (*) character</para>
	/// <para> - when instatiating with .ctor it can be specified null value</para>
	/// <para> - when instatiating with .ctor and giving invalid arguments might raise an exception</para>
	/// <para> - when using Parse method there will be ArgumentException exception raised</para>
	/// <para> - this is done to limit number of possible variations of the class object</para>
	/// </summary>
	public class WildcardVersion : ICloneable, IComparable, IComparable<WildcardVersion>, IEquatable<WildcardVersion>
	{
		/// <summary>
		/// The groups fill from the left, so "1.2" sets Major and Minor. A missing part can only be
		/// at the end.
		/// </summary>
		private static readonly Regex rxVer = new Regex(@"^(?<major>\d+|\*)(\.(?<minor>\d+|\*))?(\.(?<build>\d+|\*))?(\.(?<revision>\d+|\*))?$",
			RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);

		private static readonly Regex rxPart = new Regex(@"^(?<part>\d+|\*)$",
			RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);

		/// <summary>
		/// Each part is null, a run of digits, or "*". A non-null part always has non-null parts
		/// before it.
		/// </summary>
		private string m_Major;
		private string m_Minor;
		private string m_Build;
		private string m_Revision;

		/// <summary>Value for major part of the version.</summary>
		/// <returns>Defined value</returns>
		/// <exception cref="System.ArgumentNullException">Thrown if value is null or equal to empty string</exception>
		/// <exception cref="System.ArgumentException">Thrown if value contains invalid characters</exception>
		public string Major
		{
			get { return m_Major; }
			set { m_Major = ValidateValue(value, 1); }
		}

		/// <summary>Value for minor part of the version.</summary>
		/// <returns>Defined value</returns>
		/// <exception cref="System.ArgumentNullException">Thrown if value is null or equal to empty string but Build is not</exception>
		/// <exception cref="System.ArgumentException">Thrown if value contains invalid characters</exception>
		public string Minor
		{
			get { return m_Minor; }
			set { m_Minor = ValidateValue(value, 2); }
		}

		/// <summary>Value for build part of the version.</summary>
		/// <returns>Defined value</returns>
		/// <exception cref="System.ArgumentNullException">Thrown if value is null or equal to empty string but Revision is not</exception>
		/// <exception cref="System.ArgumentException">Thrown if value contains invalid characters</exception>
		public string Build
		{
			get { return m_Build; }
			set { m_Build = ValidateValue(value, 3); }
		}

		/// <summary>Value for revision part of the version.</summary>
		/// <returns>Defined value</returns>
		/// <exception cref="System.ArgumentException">Thrown if value contains invalid characters</exception>
		public string Revision
		{
			get { return m_Revision; }
			set { m_Revision = ValidateValue(value, 4); }
		}

		/// <summary>
		/// Leaves every part null. It is only used by Parse and Clone, which fill the parts right
		/// away.
		/// </summary>
		private WildcardVersion()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the WildcardVersion class.
		/// </summary>
		/// <param name="major">Value for major version</param>
		/// <param name="minor">Value for minor version</param>
		/// <param name="build">Value for build version</param>
		/// <param name="revision">Value for revision version</param>
		public WildcardVersion(string major, string minor, string build, string revision) : this()
		{
			// On a new instance the later parts are still null, so this order passes the ordering
			// checks in ValidateValue.
			Major = major;
			Minor = minor;
			Build = build;
			Revision = revision;
		}

		/// <summary>
		/// Initializes a new instance of the WildcardVersion class with a specified number for major, minor and build part.
		/// Leaves revision part for future assignment.
		/// </summary>
		/// <param name="major">Value for major version</param>
		/// <param name="minor">Value for minor version</param>
		/// <param name="build">Value for build version</param>
		public WildcardVersion(string major, string minor, string build) : this(major, minor, build, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the WildcardVersion class with a specified number for major and minor part.
		/// Leaves build and revision part for future assignment.
		/// </summary>
		/// <param name="major">Value for major version</param>
		/// <param name="minor">Value for minor version</param>
		public WildcardVersion(string major, string minor) : this(major, minor, null, null)
		{
		}

		/// <summary>
		/// Parses string for WildcardVersion class, must be at least one number at the beginning of the string.
		/// String with wildcards is allowed. Any other character is treated as invalid character.
		/// Wildcard converts the version class to the long version.
		/// </summary>
		/// <param name="version">Value to determine the version from.</param>
		/// <returns>New instance of the WildcardVersion class.</returns>
		/// <exception cref="System.ArgumentNullException">Thrown if version parameter is null or equal to empty string.</exception>
		/// <exception cref="System.ArgumentException">Thrown if version parameter has invalid format.</exception>
		public static WildcardVersion Parse(string version)
		{
			version = CorrectValue(version);
			if (version == null)
			{
				throw new System.ArgumentNullException(nameof(version));
			}

			var m = rxVer.Match(version);
			if (!m.Success)
			{
				throw new System.ArgumentException("Version has invalid format!", nameof(version));
			}

			// The initializer runs the setters in declaration order, so each part's predecessor is
			// set before it is validated. Groups that did not match have an empty Value and go
			// through CorrectValue like any other input.
			var ret = new WildcardVersion
			{
				Major    = m.Groups["major"].Value,
				Minor    = m.Groups["minor"].Value,
				Build    = m.Groups["build"].Value,
				Revision = m.Groups["revision"].Value
			};

			return ret;
		}

		/// <summary>
		/// Indicates whether a specified string can be successfully parsed.
		/// String with wildcards is allowed. Any other character is treated as invalid character.
		/// Wildcard converts the version class to the long version.
		/// </summary>
		/// <param name="version">Value to determine the version from.</param>
		/// <returns>True if this string can be successfully parsed otherwise false.</returns>
		public static bool IsValid(string version)
		{
			version = CorrectValue(version);
			// The same normalization as Parse runs first, so a padded string can be valid here.
			return (version != null && rxVer.IsMatch(version));
		}

		private static string CorrectValue(string value)
		{
			if (Strings.IsEmpty(value))
			{
				return null;
			}

			// With spaces removed, input such as " 1 . 2 " is checked as "1.2" by both Parse and
			// IsValid.
			value = Strings.WhitespacesToSpaces(value, true);
			value = value.Replace(" ", "");

			return value;
		}

		private string ValidateValue(string value, int part)
		{
			value = CorrectValue(value);
			if (value == null)
			{
				// A part may be cleared only while the next part is already null, and Major can
				// never be cleared. So to shorten "1.2.3" to "1", clear Build before Minor.
				if (part == 1 || (part == 2 && m_Build != null) ||
				    (part == 3 && m_Revision != null))
				{
					throw new System.ArgumentNullException(nameof(value), "Value on part '" + part + "' cannot be null!");
				}
			}

			if (value != null)
			{
				// A part may be set only once the part before it is set. Together with the check
				// above, every non-null part has non-null parts before it, so parts must be
				// assigned from Major to Revision and cleared in reverse.
				if ((part == 2 && m_Major == null) || (part == 3 && m_Minor == null) ||
				    (part == 4 && m_Build == null))
				{
					throw new System.ArgumentException("Value on part '" + part + "' cannot be set!", nameof(value));
				}
			}

			if (value != null && !rxPart.IsMatch(value))
			{
				throw new System.ArgumentException("Value on part '" + part + "' contains invalid character!", nameof(value));
			}

			return value;
		}

		#region ICloneable member(s)

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// WARNING: WildcardVersion as well as Version are reference types not value types!
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public object Clone()
		{
			// The private constructor plus direct field writes skip ValidateValue. This is
			// possible because the source fields already keep the part ordering.
			var ret = new WildcardVersion
			{
				m_Major    = m_Major,
				m_Minor    = m_Minor,
				m_Build    = m_Build,
				m_Revision = m_Revision
			};

			return ret;
		}

		#endregion

		#region IComparable member(s)

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates whether
		/// the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		///
		/// WARNING: there is no handling of longer version e.g. when you have version "2.3.1.22" and "2.3.1".
		/// The "longer" version "2.3.1.22" is evaluated as bigger. Use the equal method to compare the versions correctly.
		/// </summary>
		/// <param name="version">An object to compare with this instance.</param>
		/// <returns>
		/// An integer that indicates whether the current instance precedes, follows, or occurs in the same position in the
		/// sort order as the value parameter.
		/// </returns>
		/// <exception cref="System.ArgumentException">Thrown if version parameter is not of type WildcardVersion or Version.  </exception>
		public int CompareTo(object version)
		{
			// Any instance sorts after null.
			if (version == null)
			{
				return 1;
			}

			// A System.Version is converted through the implicit cast, which parses its
			// ToString(). Any other type, including a string, is rejected even though a string
			// cast exists.
			var v = version as WildcardVersion ?? (WildcardVersion) (version as System.Version);

			if (v == null)
			{
				throw new System.ArgumentException("Parameter 'version' must be of type WildcardVersion or Version!");
			}

			if (string.Compare(m_Major, v.m_Major, true) != 0 && m_Major != null && string.Compare(m_Major, "*", true) != 0
			    && v.m_Major != null && string.Compare(v.m_Major, "*", true) != 0)
			{
				var m1 = Numbers.ParseInt(m_Major);
				var m2 = Numbers.ParseInt(v.m_Major);
				// Only reached when the strings differ, so equal numbers never return 0 here.
				return m1 <= m2 ? -1 : 1;
			}

			if (string.Compare(m_Minor, v.m_Minor, true) != 0 && m_Minor != null && string.Compare(m_Minor, "*", true) != 0
			    && v.m_Minor != null && string.Compare(v.m_Minor, "*", true) != 0)
			{
				var m1 = Numbers.ParseInt(m_Minor);
				var m2 = Numbers.ParseInt(v.m_Minor);
				return m1 <= m2 ? -1 : 1;
			}

			if (string.Compare(m_Build, v.m_Build, true) != 0 && m_Build != null && string.Compare(m_Build, "*", true) != 0
			    && v.m_Build != null && string.Compare(v.m_Build, "*", true) != 0)
			{
				var m1 = Numbers.ParseInt(m_Build);
				var m2 = Numbers.ParseInt(v.m_Build);
				return m1 <= m2 ? -1 : 1;
			}

			if (string.Compare(m_Revision, v.m_Revision, true) != 0 && m_Revision != null &&
			    string.Compare(m_Revision, "*", true) != 0 && v.m_Revision != null && string.Compare(v.m_Revision, "*", true) != 0)
			{
				var m1 = Numbers.ParseInt(m_Revision);
				var m2 = Numbers.ParseInt(v.m_Revision);
				return m1 <= m2 ? -1 : 1;
			}

			return 0;
		}

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates whether
		/// the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		///
		/// WARNING: there is no handling of longer version e.g. when you have version "2.3.1.22" and "2.3.1".
		/// The "longer" version "2.3.1.22" is evaluated as bigger. Use the equal method to compare the versions correctly.
		/// </summary>
		/// <param name="value">An object to compare with this instance.</param>
		/// <returns>
		/// An integer that indicates whether the current instance precedes, follows, or occurs in the same position in the
		/// sort order as the value parameter.
		/// </returns>
		public int CompareTo(WildcardVersion value)
		{
			return CompareTo((object) value);
		}

		#endregion

		#region IEquatable member(s)

		/// <summary>
		/// Determines whether the specified object is an instance of the current WildcardVersion class or of the current
		/// Version class.
		/// </summary>
		/// <param name="obj">The object to compare with the current WildcardVersion or Version object.</param>
		/// <returns>
		/// true if the specified object is an instance of the same class as the current WildcardVersion or Version object and
		/// equals the value of the current object; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			// The cast to object checks reference identity without going through the overloaded
			// operator.
			if ((object) this == obj)
			{
				return true;
			}

			var v = obj as WildcardVersion ?? (WildcardVersion) (obj as System.Version);
			if (v == null)
			{
				return false;
			}

			// The parts are compared as raw strings, so "*" only equals "*" and "01" is not equal
			// to "1". Equals can therefore be false where CompareTo returns 0.
			return (m_Major == v.m_Major && m_Minor == v.m_Minor && m_Build == v.m_Build && m_Revision == v.m_Revision);
		}

		/// <summary>
		/// Determines whether the specified object is an instance of the current WildcardVersion class.
		/// </summary>
		/// <param name="obj">The object to compare with the current WildcardVersion object.</param>
		/// <returns>
		/// true if the specified object is an instance of the same class as the current WildcardVersion object and
		/// equals the value of the current object; otherwise, false.
		/// </returns>
		public bool Equals(WildcardVersion obj)
		{
			return Equals((object) obj);
		}

		/// <summary>
		/// Returns the hash code for this WildcardVersion or Version.
		/// </summary>
		/// <returns>A 32-bit signed integer hash code.</returns>
		public override int GetHashCode()
		{
			// Equal fields give the same string and so the same hash. ToString rewrites numeric
			// parts, which can also give the same hash to parts that are not equal.
			return ToString().GetHashCode();
		}

		#endregion

		#region ToString, ToString(int)

		/// <summary>Converts the value of the current WildcardVersion object to its equivalent String representation.</summary>
		/// <returns>A string that represents the version.</returns>
		/// <remarks>The string returned is composed by this pattern:
		/// "major[.minor[.build[.revision]]]"
		/// </remarks>
		public override string ToString()
		{
			if (m_Minor == null)
			{
				return ToString(1);
			}

			if (m_Build == null)
			{
				return ToString(2);
			}

			if (m_Revision == null)
			{
				return ToString(3);
			}

			return ToString(4);
		}

		/// <summary>Converts the value of the current WildcardVersion object to its equivalent String representation.</summary>
		/// <returns>A string that represents the version.</returns>
		/// <param name="fieldCount">The number of fields to include in the return value. </param>
		/// <exception cref="System.ArgumentOutOfRangeException"> Thrown if fieldcount is smaller than 1 and larger than 4.</exception>
		public string ToString(int fieldCount)
		{
			if (fieldCount < 1 || fieldCount > 4)
			{
				throw new System.ArgumentOutOfRangeException(nameof(fieldCount), "Field count must be between 1 and 4!");
			}

			// A fresh NumberFormatInfo keeps the numeric output independent of the current
			// culture.
			var formatInfo = new System.Globalization.NumberFormatInfo();
			formatInfo.NumberDecimalDigits = 0;
			formatInfo.NumberGroupSeparator = "";


			var sb = new System.Text.StringBuilder(16);
			if (m_Major != null)
				sb.Append(m_Major != null ? (Numbers.IsInt(m_Major) ? Numbers.ParseInt(m_Major).ToString(formatInfo) : m_Major) : "*");

			// Parts beyond those set are written as "*". For example, "2.3" with fieldCount 4
			// gives "2.3.*.*".
			if (fieldCount > 1)
				sb.Append('.')
					.Append(m_Minor != null ? (Numbers.IsInt(m_Minor) ? Numbers.ParseInt(m_Minor).ToString(formatInfo) : m_Minor) : "*");

			if (fieldCount > 2)
				sb.Append('.')
					.Append(m_Build != null ? (Numbers.IsInt(m_Build) ? Numbers.ParseInt(m_Build).ToString(formatInfo) : m_Build) : "*");

			if (fieldCount > 3)
				sb.Append('.')
					.Append(m_Revision != null ? (Numbers.IsInt(m_Revision) ? Numbers.ParseInt(m_Revision).ToString(formatInfo) : m_Revision) : "*");

			return sb.ToString();

		}

		#endregion

		#region operator ==, !=, <, <=, >, >=

		/// <summary>The equality operator for the version.</summary>
		/// <param name="v1">Left version.</param>
		/// <param name="v2">Right version.</param>
		/// <returns>True if versions are the same</returns>
		public static bool operator ==(WildcardVersion v1, WildcardVersion v2)
		{
			// The cast to object avoids calling this operator again and recursing.
			if ((object) v1 == null)
			{
				return (object) v2 == null;
			}

			return v1.Equals(v2);
		}

		/// <summary>The inequality operator for the version.</summary>
		/// <param name="v1">Left version.</param>
		/// <param name="v2">Right version.</param>
		/// <returns>True if versions are not the same</returns>
		public static bool operator !=(WildcardVersion v1, WildcardVersion v2)
		{
			return !(v1 == v2);
		}

		/// <summary>The smaller then operator for the version.
		/// 2.3.3.4 &lt; 2.3.3.*
		/// </summary>
		/// <param name="v1">Left version.</param>
		/// <param name="v2">Right version.</param>
		/// <exception cref="System.ArgumentNullException">Thrown if left version is null</exception>
		/// <returns>Evaluates the operator and returns true or false.</returns>
		public static bool operator <(WildcardVersion v1, WildcardVersion v2)
		{
			// Only the left side is checked. A null right side reaches CompareTo, which returns 1,
			// so the result is false.
			if ((object) v1 == null)
			{
				throw new System.ArgumentNullException(nameof(v1));
			}

			return v1.CompareTo(v2) < 0;
		}

		/// <summary>The smaller then or equal operator for the version.
		/// 2.3.3.4 &lt;= 2.3.3.*
		/// </summary>
		/// <param name="v1">Left version.</param>
		/// <param name="v2">Right version.</param>
		/// <exception cref="System.ArgumentNullException">Thrown if left version is null</exception>
		/// <returns>Evaluates the operator and returns true or false.</returns>
		public static bool operator <=(WildcardVersion v1, WildcardVersion v2)
		{
			if ((object) v1 == null)
			{
				throw new System.ArgumentNullException(nameof(v1));
			}

			return v1.CompareTo(v2) <= 0;
		}

		/// <summary>The larger then operator for the version.
		/// 2.3.3.4 > 2.3.* StableVersion
		/// </summary>
		/// <param name="v1">Left version.</param>
		/// <param name="v2">Right version.</param>
		/// <returns>Evaluates the operator and returns true or false.</returns>
		public static bool operator >(WildcardVersion v1, WildcardVersion v2)
		{
			// The operands are swapped, so here it is a null v2 that throws.
			return v2 < v1;
		}

		/// <summary>The larger then or equal operator for the version.
		/// 2.3.3.4 >= 2.3.3.*
		/// </summary>
		/// <param name="v1">Left version.</param>
		/// <param name="v2">Right version.</param>
		/// <returns>Evaluates the operator and returns true or false.</returns>
		public static bool operator >=(WildcardVersion v1, WildcardVersion v2)
		{
			// The operands are swapped, so here it is a null v2 that throws.
			return v2 <= v1;
		}

		#endregion

		#region Casts

		/// <summary>
		/// Implicit cast between System.Version and WildcardVersion class
		/// </summary>
		/// <param name="v">Instance of System.Version class</param>
		/// <returns>Instance of WildcardVersion or null if System.Version instance is null</returns>
		public static implicit operator WildcardVersion(System.Version v)
		{
			if (v == null)
			{
				return null;
			}

			// Version.ToString() has only digits and dots, so it matches rxVer.
			return Parse(v.ToString());
		}

		/// <summary>
		/// Implicit cast between System.String and WildcardVersion class
		/// </summary>
		/// <param name="v">Instance of System.String</param>
		/// <returns>Instance of WildcardVersion or null if System.String instance is null</returns>
		public static implicit operator WildcardVersion(string v)
		{
			if (v == null)
			{
				return null;
			}

			// A non-null string that does not parse makes this implicit conversion throw.
			return Parse(v);
		}

		/// <summary>
		/// Implicit cast between string and WildcardVersion class
		/// </summary>
		/// <param name="v">Instance of WildcardVersion class</param>
		/// <returns>Instance of System.String or null if WildcardVersion instance is null</returns>
		public static implicit operator string(WildcardVersion v)
		{
			if (v == null)
			{
				return null;
			}

			return v.ToString();
		}

		#endregion
	}
}
