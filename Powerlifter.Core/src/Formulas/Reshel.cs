/*
 * Supplies Reshel coefficients by body weight in kilograms, in two variants keyed "10" and "25".
 * Precision, maximal weight and coefficient replace an empty variant with the date-based default,
 * then compare it to "10" ignoring case.
 */
using System;

namespace Powerlifter.Formulas
{
	public partial class Reshel: FormulaImpl
	{
		private static readonly DateTime m_20160101 = new DateTime(2016, 1, 1);

		public override MeasureUnit? Unit { get { return MeasureUnit.Kilogram; } }
		public override int CoefficientDecimals { get { return 4; } }

		public Reshel()
		{ }

		public override FormulaVariant[] GetVariants()
		{
			// Labels use the current culture's N2 format, e.g. "0.10" where the decimal separator
			// is a dot.
			return new[] {
				new FormulaVariant("10", (0.1m).ToString("N2")),
				new FormulaVariant("25", (0.25m).ToString("N2")),
			};
		}

		public override string GetDefaultVariant(Exercise? ex = null, CompetitionFlags? flags = null, DateTime? today = null)
		{
			// A null date makes the lifted comparison false, so it yields "25"; the cutoff day
			// itself yields "10".
			return today >= m_20160101 ? "10" : "25";
		}

		public override decimal GetPrecision(string variant, DateTime today)
		{
			if (Strings.IsEmpty(variant))
				variant = GetDefaultVariant(today: today);
			// Any variant other than "10", including unknown ones, gets 0.25 precision.
			return String.Compare(variant, "10", StringComparison.OrdinalIgnoreCase) == 0 ? 0.1m : 0.25m;
		}

		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
		{
			return sex == Sex.Female ? 40 : 50;
		}

		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
		{
			if (Strings.IsEmpty(variant))
				variant = GetDefaultVariant(today: today);
			if (String.Compare(variant, "10", StringComparison.OrdinalIgnoreCase) == 0)
				return sex == Sex.Female ? 160.0m : 174.9m;
			if (String.Compare(variant, "25", StringComparison.OrdinalIgnoreCase) == 0)
				return sex == Sex.Female ? 118.75m : 174.75m;
			// Unlike precision and coefficient, an unrecognised variant here is rejected rather
			// than treated as "25".
			throw new NotSupportedException();
		}

		public override decimal GetCoefficient(decimal bodyWeight, Sex sex,
			int? decimals, RoundingMode rounding, string variant, DateTime today)
		{
			if (Strings.IsEmpty(variant))
				variant = GetDefaultVariant(today: today);
			decimal res;
			// Any variant other than "10" uses the 0.25 kg table.
			if (String.Compare(variant, "10", StringComparison.OrdinalIgnoreCase) == 0)
				res = GetCoefficient_10(bodyWeight, sex);
			else
				res = GetCoefficient_25(bodyWeight, sex);
			return Round(res, decimals, rounding);
		}

		// The 0.1 kg table (in force since 2016) is not held by this library.
		private decimal GetCoefficient_10(decimal bodyWeight, Sex sex)
		{
			throw new NotSupportedException("Reshel coefficients by 0.1 kg are not available.");
		}
	}
}
