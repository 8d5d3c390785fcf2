/*
 * A weight value whose kilogram/pound conversion snaps to common weights instead of using exact
 * factors. Known amounts map through fixed pairs. Other weights are converted exactly and then
 * rounded to 0.25, or to 5 for kilograms above 2 going to pounds. Because the instance Convert is
 * overridden, the inherited rounding, Format and FormatValue overloads that take a target unit all
 * use this conversion.
 */
using System;
using System.Linq;
using System.Text;

namespace Powerlifter
{
	public sealed class StandardWeightValue : MeasureValue
	{
		/// <summary>
		/// Reading converts through the table below; writing replaces both the amount and the unit,
		/// with no conversion.
		/// </summary>
		public decimal Kilograms
		{
			get
			{
				return Convert(MeasureUnit.Kilogram);
			}

			set
			{
				m_Value = value;
				m_Unit = MeasureUnit.Kilogram;
			}
		}

		public decimal Pounds
		{
			get
			{
				return Convert(MeasureUnit.Pound);
			}

			set
			{
				m_Value = value;
				m_Unit = MeasureUnit.Pound;
			}
		}

		public StandardWeightValue(decimal value,MeasureUnit unit)
			: base(value,unit)
		{
		}

		/// <summary>
		/// Inside this class the unqualified static Convert resolves to the standard-weight version
		/// below, not to MeasureValue's.
		/// </summary>
		public override decimal Convert(MeasureUnit to)
		{
			return Convert(m_Value, m_Unit, to);
		}

		/// <summary>
		/// Converts weight from specified unit to other units with standard weight values.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <returns>Converted value.</returns>
		public static decimal Convert(decimal value, MeasureUnit from, MeasureUnit to)
		{
			if (value == 0 || from == to)
			{
				return value;
			}

			if (IsWeight(from) && IsWeight(to))
			{
				// The default step is 0.25. Kilogram values over 2 that miss the table round to 5
				// instead, so 100 kg gives 220.46… and then 220 lb.
				var roundingKoef = 0.25m;

				if (from == MeasureUnit.Kilogram && to == MeasureUnit.Pound)
				{
					if (value == 0.25m)
					{
						return 0.5m;
					}
					else if (value == 0.5m)
					{
						return 1;
					}
					else if (value == 1)
					{
						return 1.25m;
					}
					else if (value == 1.25m)
					{
						return 2.5m;
					}
					else if (value == 1.5m)
					{
						return 2.5m;
					}
					else if (value == 2)
					{
						return 5;
					}
					else if (value == 2.5m)
					{
						return 5;
					}
					else if (value == 5)
					{
						return 10;
					}
					else if (value == 10)
					{
						return 25;
					}
					else if (value == 15)
					{
						return 35;
					}
					else if (value == 20)
					{
						return 45;
					}
					else if (value == 25)
					{
						return 55;
					}
					else if (value == 30)
					{
						return 65;
					}
					else if (value == 35)
					{
						return 75;
					}
					else if (value == 45)
					{
						return 100;
					}
					else if (value == 50)
					{
						return 110;
					}
					else
					{
						if (value > 2)
						{
							roundingKoef = 5;
						}
					}
				}
				else if (from == MeasureUnit.Pound && to == MeasureUnit.Kilogram)
				{
					// Pound values not in this list fall through to exact conversion rounded to
					// 0.25. For example, 135 lb gives 61.23497 and then 61.25 kg.
					if (value == 0.5m)
					{
						return 0.25m;
					}
					else if (value == 1)
					{
						return 0.5m;
					}
					else if (value == 1.25m)
					{
						return 1;
					}
					else if (value == 2.5m)
					{
						return 1.25m;
					}
					else if (value == 5)
					{
						return 2.5m;
					}
					else if (value == 10)
					{
						return 5;
					}
					else if (value == 25)
					{
						return 10;
					}
					else if (value == 35)
					{
						return 15;
					}
					else if (value == 45)
					{
						return 20;
					}
					else if (value == 55)
					{
						return 25;
					}
					else if (value == 65)
					{
						return 30;
					}
					else if (value == 75)
					{
						return 35;
					}
					else if (value == 100)
					{
						return 45;
					}
					else if (value == 110)
					{
						return 50;
					}
				}

				return Round(MeasureValue.Convert(value, from, to), roundingKoef);
			}

			// All other unit pairs use the plain base conversion.
			return MeasureValue.Convert(value, from, to);
		}

		public static new StandardWeightValue Parse(string value)
		{
			return Parse(value, null);
		}

		/// <summary>
		/// Hides the base Parse so the result has this type. The text is parsed by
		/// MeasureValue.Parse and copied into a new StandardWeightValue, and a null result stays
		/// null.
		/// </summary>
		public static new StandardWeightValue Parse(string value, MeasureUnit? defaultUnit)
		{
			var bv = MeasureValue.Parse(value, defaultUnit);

			return bv == null ? null : new StandardWeightValue(bv.Value, bv.Unit);
		}
	}
}
