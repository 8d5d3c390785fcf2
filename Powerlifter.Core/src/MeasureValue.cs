/*
 * Holds a decimal amount with its unit, and converts, rounds, parses and formats it. Conversion
 * looks up a factor in a from/to table for the units' group and multiplies by it, so it only works
 * within one group. The instance Convert is virtual, and the overloads that take a target unit
 * reach the value through it, so a subclass override changes them all. FormatTime is a separate
 * static path that renders a time amount as a clock-style string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Powerlifter
{
	public class MeasureValue
	{
		// ====================================================================
		#region Constants
		// ====================================================================

		private static readonly decimal[][] Weight_Conversion = new decimal[2][]
		{
			new decimal[2]
			{
				1.0m,
				2.204622621848776m,
			},
			new decimal[2]
			{
				45359237m * 0.00000001m,
				1.0m,
			}
		};

		/// <summary>
		/// Rows are the source unit and columns the target, in the order Milimeter, Centimeter,
		/// Decimeter, Meter, Kilometer. For example, row 3 (Meter), column 1 (Centimeter) holds
		/// 100, so 2 m becomes 200 cm.
		/// </summary>
		private static readonly decimal[][] Metric_Conversion = new decimal[5][]
		{
			new decimal[5]
			{
				1.0m,
				0.1m,
				0.01m,
				0.001m,
				0.000001m,
			},
			new decimal[5]
			{
				10.0m,
				1.0m,
				0.1m,
				0.01m,
				0.00001m,

			},
			new decimal[5]
			{
				100.0m,
				10.0m,
				1.0m,
				0.1m,
				0.0001m,

			},
			new decimal[5]
			{
				1000.0m,
				100.0m,
				10.0m,
				1.0m,
				0.001m,

			},
			new decimal[5]
			{
				1000000.0m,
				100000.0m,
				10000.0m,
				1000.0m,
				1.0m,
			}
		};

		/// <summary>
		/// Uses the same from/to layout in the order Milisecond, Second, Minute, Hour. Entries such
		/// as 1m/60m are decimal quotients rounded in their last digit.
		/// </summary>
		private static readonly decimal[][] Time_Conversion = new decimal[4][]
		{
			new decimal[4]
			{
				1.0m,//Milisecond to Milisecond
				0.001m,//Milisecond to Second
				1m/60000m,//Milisecond to Minute
				1m/3600000m,//Milisecond to Hour
			},
			new decimal[4]
			{
				1000.0m,
				1.0m,
				1m/60m,
				1m/3600m,
			},
			new decimal[4]
			{
				60000.0m,
				60.0m,
				1.0m,
				1m/60m,
			},
			new decimal[4]
			{
				3600000.0m,
				3600.0m,
				60.0m,
				1.0m,
			}
		};
		#endregion
		// ====================================================================

		// ====================================================================
		#region Properties
		// ====================================================================
		protected decimal m_Value;

		/// <summary>
		/// These fields are protected so that StandardWeightValue can set the amount and the unit
		/// together. The public setters change each one alone and do not convert.
		/// </summary>
		protected MeasureUnit m_Unit;


		public MeasureUnit Unit
		{
			get
			{
				return m_Unit;
			}
			set
			{
				m_Unit = value;
			}
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public decimal Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}
		#endregion
		// ====================================================================

		public MeasureValue(decimal value,MeasureUnit unit)
		{
			m_Value = value;
			m_Unit = unit;
		}

		// ====================================================================
		#region Conversion
		// ====================================================================

		/// <summary>
		/// Converts to the specified unit.
		/// </summary>
		/// <param name="to">To.</param>
		/// <returns></returns>
		public virtual decimal Convert(MeasureUnit to)
		{
			// Virtual, so StandardWeightValue can replace the conversion for every overload that
			// calls this method.
			return Convert(m_Value, m_Unit, to);
		}

		/// <summary>
		/// Converts first, then rounds to a multiple of roundingKoef in Math mode. For example,
		/// 101.3 with a step of 2.5 gives 102.5.
		/// </summary>
		public decimal Convert(MeasureUnit to,decimal roundingKoef)
		{
			return Round(Convert(to), roundingKoef);
		}

		public decimal Convert(MeasureUnit to, decimal roundingKoef, RoundingMode roundingMode)
		{
			return Round(Convert(to), roundingKoef, roundingMode);
		}

		public static bool IsWeight(MeasureUnit unit)
		{
			return GetGroup(unit) == MeasureGroup.Weight;
		}

		/// <summary>
		/// Tests the unit list directly instead of calling GetGroup. Unlike IsWeight and IsTime, it
		/// returns false rather than throwing for a unit outside the three groups.
		/// </summary>
		public static bool IsMetric(MeasureUnit unit)
		{
			return unit == MeasureUnit.Milimeter ||
				unit == MeasureUnit.Centimeter ||
				unit == MeasureUnit.Decimeter ||
				unit == MeasureUnit.Meter ||
				unit == MeasureUnit.Kilometer;
		}

		public static bool IsTime(MeasureUnit unit)
		{
			return GetGroup(unit) == MeasureGroup.Time;
		}

		/// <summary>
		/// Throws for any unit not listed, so IsWeight, IsTime and IsSameGroup throw on such a unit
		/// too.
		/// </summary>
		public static MeasureGroup GetGroup(MeasureUnit unit)
		{
			if (unit == MeasureUnit.Kilogram ||
				unit == MeasureUnit.Pound)
			{
				return MeasureGroup.Weight;
			}

			if (unit == MeasureUnit.Milimeter ||
				unit == MeasureUnit.Centimeter ||
				unit == MeasureUnit.Decimeter ||
				unit == MeasureUnit.Meter ||
				unit == MeasureUnit.Kilometer)
			{
				return MeasureGroup.Distance;
			}

			if (unit == MeasureUnit.Milisecond ||
				unit == MeasureUnit.Second ||
				unit == MeasureUnit.Minute ||
				unit == MeasureUnit.Hour)
			{
				return MeasureGroup.Time;
			}

			throw new NotSupportedException("Unit " + unit.ToString() + " is not supported!");
		}

		public static bool IsSameGroup(MeasureUnit unit1,MeasureUnit unit2)
		{
			var g1 = GetGroup(unit1);
			var g2 = GetGroup(unit2);

			return g1 == g2;
		}

		/// <summary>
		/// Zero, and input already in the target unit, are returned unchanged before any group
		/// check. Otherwise the table is indexed by the unit's numeric value minus an offset: 1 for
		/// weight, 3 for distance and 8 for time. This relies on each group's enum values being
		/// consecutive and in table order. Two different groups give 0, and a unit outside every
		/// group throws from IsWeight.
		/// </summary>
		public static decimal Convert(decimal value,MeasureUnit from,MeasureUnit to)
		{
			if (value == 0 || from == to)
			{
				return value;
			}

			if (IsWeight(from) && IsWeight(to))
			{
				// Index 0 is Kilogram and index 1 is Pound, so 10 kg times [0][1] gives
				// 22.04622621848776 lb.
				var idx1 = ((int)from) - 1;
				var idx2 = ((int)to) - 1;

				var koef = Weight_Conversion[idx1][idx2];

				return value * koef;
			}

			if (IsMetric(from) && IsMetric(to))
			{
				var idx1 = ((int)from) - 3;
				var idx2 = ((int)to) - 3;

				var koef = Metric_Conversion[idx1][idx2];

				return value * koef;
			}

			if (IsTime(from) && IsTime(to))
			{
				var idx1 = ((int)from) - 8;
				var idx2 = ((int)to) - 8;

				var koef = Time_Conversion[idx1][idx2];

				return value * koef;
			}

			return 0;
		}
		#endregion
		// ====================================================================

		public static MeasureValue Parse(string value)
		{
			return Parse(value, null);
		}

		/// <summary>
		/// Letters anywhere in the text form the unit, and digits, '.' and ',' form the number.
		/// Every other character is dropped, including spaces and '-', so "-12.5 kg" yields the
		/// number 12.5 and the unit text kg. The result is null when no unit can be found, even
		/// with defaultUnit, or when the number fails to parse.
		/// </summary>
		public static MeasureValue Parse(string value, MeasureUnit? defaultUnit)
		{
			if (value.IsEmpty())
			{
				return null;
			}

			var number = String.Empty;
			var unit = String.Empty;

			foreach (var ch in value)
			{
				if (Char.IsLetter(ch))
				{
					unit += ch.ToString();
				}
				else if (Char.IsDigit(ch) || ch == '.' || ch == ',')
				{
					number += ch.ToString();
				}
			}
			
			var u = MeasureHelper.ParseUnit(unit) ?? defaultUnit;

			if (u == null)
			{
				return null;
			}

			var v = number.ParseNullableDecimal();

			if (v == null)
			{
				return null;
			}

			return new MeasureValue(v.Value, u.Value);
		}

		// ====================================================================
		#region Rounding
		// ====================================================================

		public static decimal Round(decimal value,decimal koef)
		{
			// Math mode uses Math.Round's default midpoint rule, which rounds halves to even. So
			// 12.5 with a step of 5 gives 10, not 15.
			return Round(value,koef,RoundingMode.Math);
		}

		/// <summary>
		/// Scales down by koef, applies Floor, Ceiling or Round, and scales back. With 47.3 and a
		/// step of 5, Down gives 45, Up gives 50 and Math gives 45. A koef of 1 skips the division.
		/// A koef of 0 throws on division in every mode except None.
		/// </summary>
		public static decimal Round(decimal value, decimal koef,RoundingMode mode)
		{
			switch(mode)
			{
				case RoundingMode.None:
				{
					return value;
				}
				case RoundingMode.Down:
				{
					if (koef == 1)
					{
						return Math.Floor(value);
					}
					else
					{
						return Math.Floor(value/koef)*koef;
					}
				}
				case RoundingMode.Up:
				{
					if (koef == 1)
					{
						return Math.Ceiling(value);
					}
					else
					{
						return Math.Ceiling(value/koef)*koef;
					}
				}
				default:
				{
					if (koef == 1)
					{
						return Math.Round(value);
					}
					else
					{
						return Math.Round(value/koef)*koef;
					}
				}
			}
		}
		#endregion
		// ====================================================================

		// ====================================================================
		#region Formatting
		// ====================================================================


		public string FormatValue(MeasureUnit targetUnit)
		{
			return FormatValue(targetUnit, 0, 28);
		}

		public string FormatValue(MeasureUnit targetUnit, byte maxScale)
		{
			return FormatValue(targetUnit, 0, maxScale);
		}

		public string FormatValue(MeasureUnit targetUnit, byte minScale, byte maxScale)
		{
			// Goes through the virtual Convert, so a subclass's conversion shows in the text.
			return Convert(targetUnit).FormatNumber(minScale, maxScale);
		}

		public string FormatValue()
		{
			return m_Value.FormatNumber(0, 28);
		}

		public string FormatValue(byte maxScale)
		{
			return m_Value.FormatNumber(0, maxScale);
		}

		public string FormatValue(byte minScale,byte maxScale)
		{
			return m_Value.FormatNumber(minScale, maxScale);
		}

		public string Format(MeasureUnit targetUnit)
		{
			return Format(targetUnit, 0, 28);
		}

		public string Format(MeasureUnit targetUnit, byte maxScale)
		{
			return Format(targetUnit, 0, maxScale);
		}

		public string Format(MeasureUnit targetUnit,byte minScale,byte maxScale)
		{
			return Format(Convert(targetUnit), targetUnit, minScale, maxScale);
		}

		public string Format()
		{
			return Format(m_Value, m_Unit, 0, 28);
		}

		public string Format(byte maxScale)
		{
			return Format(m_Value, m_Unit, 0, maxScale);
		}

		public string Format(byte minScale, byte maxScale)
		{
			return Format(m_Value, m_Unit, minScale, maxScale);
		}

		public static string Format(decimal value,MeasureUnit? unit)
		{
			return Format(value,unit,0,28);
		}

		public static string Format(decimal value, MeasureUnit? unit, byte maxScale)
		{
			return Format(value, unit, 0, maxScale);
		}

		/// <summary>
		/// Appends the short symbol from FormatUnit after one space; a null unit gives the bare
		/// number.
		/// </summary>
		public static string Format(decimal value, MeasureUnit? unit, byte minScale, byte maxScale)
		{
			var s = value.FormatNumber(minScale, maxScale);

			if (unit != null)
			{
				s += " " + unit.Value.FormatUnit();
			}

			return s;
		}

		/// <summary>
		/// value is measured in unit, which must be a time unit. precision is a rounding step
		/// applied to value. It is also compared with second-based thresholds of 1, 60 and 3600 to
		/// choose which fields print. For example, 75.5 s with precision 0.1 gives "1:15.5".
		/// </summary>
		public static string FormatTime(decimal value, MeasureUnit unit = MeasureUnit.Second, decimal precision = 0.01m, bool includeUnit = false, bool includeHigherPrecision = false, decimal? includedLowerPrecision = null)
		{
			var minuteSeconds = 60;
			var hourSeconds = 3600;

			if (IsTime(unit) == false)
			{
				throw new ArgumentException("Invalid unit (unit from time group is required)!", "unit");
			}

			var round = true;

			// Picks the coarsest step among 1, 0.1, 0.01 and 0.001 that is no coarser than
			// precision and already divides value exactly. That step replaces precision, and
			// rounding is skipped. For example, with precision 1 and 12.5 s, step 1 would change
			// the value but 0.1 does not, so the output is 12.5 instead of 13.
			if (includeHigherPrecision && precision > 0.001m)
			{
				var lst = new decimal[]
				{
					1,
					0.1m,
					0.01m,
					0.001m,
				};

				foreach (var p in lst)
				{
					if (p <= precision)
					{
						var r = Round(value, p, RoundingMode.Up);

						if (r == value)//It is value with higher precision.
						{
							precision = p;
							round = false;

							break;
						}
					}
				}
			}

			// A lower-precision hint that is no coarser than the working precision adds nothing,
			// so it is dropped.
			if (includedLowerPrecision != null &&
				includedLowerPrecision <= precision)
			{
				includedLowerPrecision = null;
			}

			if (round)
			{
				// Rounding is always upward, so 12.341 s at precision 0.01 becomes 12.35.
				value = Round(value, precision, RoundingMode.Up);
			}

			// The sign is removed here and put back at the end, so all field arithmetic works on a
			// positive span.
			var negative = value < 0;

			if (negative)
			{
				value = Math.Abs(value);
			}

			var ts = TimeSpan.Zero;

			switch (unit)
			{
				case MeasureUnit.Milisecond:
				{
					// Below one millisecond, the span is built from ticks (10,000 per millisecond)
					// so that sub-millisecond digits survive.
					if (precision < 0.001m)
					{
						ts = TimeSpan.FromTicks((long)(value * 10000));
					}
					else
					{
						ts = TimeSpan.FromMilliseconds((double)value);
					}

					break;
				}
				case MeasureUnit.Second:
				{
					if (precision < 0.001m)
					{
						ts = TimeSpan.FromTicks((long)(value * 10000000));
					}
					else
					{
						ts = TimeSpan.FromSeconds((double)value);
					}

					break;
				}
				case MeasureUnit.Minute:
				{
					if (precision < 0.001m)
					{
						ts = TimeSpan.FromTicks((long)(value * 10000000 * 60));
					}
					else
					{
						ts = TimeSpan.FromMinutes((double)value);
					}

					break;
				}
				case MeasureUnit.Hour:
				{
					if (precision < 0.001m)
					{
						ts = TimeSpan.FromTicks((long)(value * 10000000 * 60 * 60));
					}
					else
					{
						ts = TimeSpan.FromHours((double)value);
					}

					break;
				}
			}

			// Digits use invariant formatting, while the decimal separator below comes from the
			// current culture.
			var c = NumberFormatInfo.InvariantInfo;
			var sb = new StringBuilder(12);

			//Hours
			if (ts.TotalHours >= 1 || unit == MeasureUnit.Hour || precision >= 60
				|| (includedLowerPrecision != null && includedLowerPrecision > minuteSeconds))
			{
				// TimeSpan.Hours is only the hour component, from 0 to 23.
				sb.Append(ts.Hours.ToString(c));

				if (precision < hourSeconds || (includedLowerPrecision != null && includedLowerPrecision < hourSeconds))
				{
					sb.Append(':');
				}
			}
			//Minutes
			if (ts.TotalMinutes >= 1 || unit == MeasureUnit.Minute || precision >= 1
				|| (includedLowerPrecision != null && includedLowerPrecision > 1))
			{
				if (sb.Length > 0)
				{
					// Minutes that follow hours are padded to two digits and leading minutes are
					// not, so 75.5 s starts with "1:".
					sb.Append(ts.Minutes.ToString("00", c));
				}
				else
				{
					sb.Append(ts.Minutes.ToString(c));
				}

				if (precision < minuteSeconds || (includedLowerPrecision != null && includedLowerPrecision < minuteSeconds))
				{
					sb.Append(':');
				}
			}
			//Seconds
			if (ts.TotalSeconds >= 1 || unit == MeasureUnit.Second)
			{
				if (precision < 60)
				{
					if (sb.Length > 0)
					{
						sb.Append(ts.Seconds.ToString("00", c));
					}
					else
					{
						sb.Append(ts.Seconds.ToString(c));
					}
				}
			}
			//Fractions
			if (unit == MeasureUnit.Milisecond || precision < 1)
			{
				// With a millisecond unit and a precision of 1 or more, the raw milliseconds are
				// written. Below 0.001, the fractional seconds are counted in precision steps and
				// padded to four to six digits. Otherwise the milliseconds are counted in
				// precision steps and rounded up, so 350 ms at 0.01 gives "35".
				sb.Append(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

				if (precision >= 1)
				{
					sb.Append(ts.Milliseconds.ToString(c));
				}
				else if (precision < 0.001m)
				{
					var ts_Total = (decimal)ts.TotalSeconds;
					var num = (long)((ts_Total - Math.Truncate(ts_Total)) / precision);
					var format = precision < 0.00001m ? "000000" : precision < 0.0001m ? "00000" : "0000";

					sb.Append(num.ToString(format, c));
				}
				else
				{
					var num = (int)Math.Ceiling((decimal)ts.Milliseconds / (precision * 1000));
					var format = precision <= 0.001m ? "000" : precision >= 0.1m ? "0" : "00";

					sb.Append(num.ToString(format, c));
				}
			}

			if (includeUnit)
			{
				sb.Append(" ").Append(unit.FormatUnit());
			}

			if (negative && c.NegativeSign.IsEmpty() == false)
			{
				sb.Insert(0, c.NegativeSign);
			}

			return sb.ToString();
		}
		#endregion
		// ====================================================================
	}
}
