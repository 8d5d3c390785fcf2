/*
 * Scores a lift as the lifted weight minus a coefficient derived from body weight, in kilograms.
 * GetCoefficient rounds the body weight to whole kilograms and maps it through a per-sex piecewise
 * table of fixed values and linear steps, then rounds the mapped value. GetPoints subtracts that
 * coefficient from the lift and clamps the result at zero. The variant and date arguments are
 * ignored throughout.
 */
using System;

namespace Powerlifter.Formulas
{
	public sealed class Relative : FormulaImpl
	{
		public override MeasureUnit? Unit
		{
			get { return MeasureUnit.Kilogram; }
		}

		public override int CoefficientDecimals
		{
			get { return 1; }
		}

		public override int PointsDecimals
		{
			get { return 1; }
		}

		public override decimal GetPrecision(string variant, DateTime today)
		{
			return 0.1m;
		}

		/// <summary>
		/// The minimal and maximal weights are the same for both sexes. GetCoefficient does not
		/// enforce them, and its table extends below 31 kg and above 160 kg.
		/// </summary>
		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
		{
			return 31.0m;
		}

		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
		{
			return 160.0m;
		}

		public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
		{
			// b is the whole-kilogram weight that every table branch reads. The unrounded
			// bodyWeight survives only when the male pass-through below applies.
			decimal b = Round(bodyWeight, 0, rounding);
			switch (sex)
			{
				case Sex.Male:
					// Male weights that round, to one decimal, into 79.1–95.5 skip the table, so
					// the coefficient equals the body weight itself: 85.3 gives 85.3.
					decimal b150 = Round(bodyWeight, 1, rounding);
					if ((b150 >= 79.1m) && (b150 <= 95.5m))
						break;

					// Male table examples: b 40 gives 22.5 + 0.5 * 9 = 27.0, b 60 gives 40 + 2 * 5
					// = 50.0, b 70 gives 56 + 1.5 * 7 = 66.5, b 98 gives 95.5 + 0.5 * 2 = 96.5 and
					// b 120 gives 105 + 0.5 * 5 = 107.5.
					if (b <= 31)
						bodyWeight = 22.5m;
					else if (b == 32)
						bodyWeight = 22.5m;
					else if (b <= 48)
						bodyWeight = 22.5m + 0.5m * (b - 31);
					else if (b == 49)
						bodyWeight = 32.0m;
					else if (b == 50)
						bodyWeight = 33.0m;
					else if (b == 51)
						bodyWeight = 34.5m;
					else if (b == 52)
						bodyWeight = 36.0m;
					else if (b == 53)
						bodyWeight = 37.0m;
					else if (b == 54)
						bodyWeight = 38.5m;
					else if (b == 55)
						bodyWeight = 40.0m;
					else if (b <= 63)
						bodyWeight = 40 + 2.0m * (b - 55);
					else if (b <= 72)
						bodyWeight = 56.0m + 1.5m * (b - 63);
					else if (b == 73)
						bodyWeight = 70.5m;
					else if (b == 74)
						bodyWeight = 71.5m;
					else if (b == 75)
						bodyWeight = 72.5m;
					else if (b == 76)
						bodyWeight = 74.0m;
					else if (b == 77)
						bodyWeight = 75.5m;
					else if (b == 78)
						bodyWeight = 77.0m;
					else if (b == 79)
						bodyWeight = 78.0m;
					else if (b <= 100)
						bodyWeight = 95.5m + 0.5m * (b - 96);
					else if (b == 101)
						bodyWeight = 98.5m;
					else if (b == 102)
						bodyWeight = 99.5m;
					else if (b == 103)
						bodyWeight = 100.5m;
					else if (b == 104)
						bodyWeight = 101.0m;
					else if (b == 105)
						bodyWeight = 102.0m;
					else if (b == 106)
						bodyWeight = 103.0m;
					else if (b == 107)
						bodyWeight = 103.5m;
					else if (b == 108)
						bodyWeight = 103.5m;
					else if (b == 109)
						bodyWeight = 104.0m;
					else if (b == 110)
						bodyWeight = 104.0m;
					else if (b == 111)
						bodyWeight = 104.0m;
					else if (b == 112)
						bodyWeight = 104.5m;
					else if (b == 113)
						bodyWeight = 104.5m;
					else if (b == 114)
						bodyWeight = 105.0m;
					else if (b == 115)
						bodyWeight = 105.0m;
					else if (b > 115)
						bodyWeight = 105.0m + 0.5m * (b - 115);
					break;

				case Sex.Female:
					// Because b is decimal, (b - 39) / 2 can be fractional, and Math.Truncate
					// makes the value step every two kilograms, so b 43 and b 44 both give 12.5 +
					// 0.5 * 2 = 13.5. Further examples: b 56 gives 18.5 + 2 = 20.5, b 70 gives 31
					// + 5 = 36.0, b 80 gives 39 + 3.5 = 42.5 and b 110 gives 50.5 + 0.5 * 4 =
					// 52.5.
					if (b <= 39)
						bodyWeight = 12.5m;
					else if (b <= 46)
						bodyWeight = 12.5m + 0.5m * Math.Truncate((b - 39) / 2);
					else if (b <= 53)
						bodyWeight = 14.0m + 0.5m * (b - 46);
					else if (b <= 59)
						bodyWeight = 18.5m + (b - 54);
					else if (b == 60)
						bodyWeight = 25.0m;
					else if (b == 61)
						bodyWeight = 26.5m;
					else if (b == 62)
						bodyWeight = 27.5m;
					else if (b == 63)
						bodyWeight = 28.5m;
					else if (b == 64)
						bodyWeight = 29.5m;
					else if (b == 65)
						bodyWeight = 31.0m;
					else if (b <= 73)
						bodyWeight = 31.0m + (b - 65);
					else if (b <= 84)
						bodyWeight = 39.0m + 0.5m * (b - 73);
					else if (b == 85)
						bodyWeight = 44.5m;
					else if (b == 86)
						bodyWeight = 45.0m;
					else if (b == 87)
						bodyWeight = 45.5m;
					else if (b == 88)
						bodyWeight = 46.0m;
					else if (b == 89)
						bodyWeight = 46.0m;
					else if (b == 90)
						bodyWeight = 46.5m;
					else if (b == 91)
						bodyWeight = 47.0m;
					else if (b == 92)
						bodyWeight = 47.5m;
					else if (b == 93)
						bodyWeight = 47.5m;
					else if (b == 94)
						bodyWeight = 48.0m;
					else if (b == 95)
						bodyWeight = 48.5m;
					else if (b == 96)
						bodyWeight = 48.5m;
					else if (b == 97)
						bodyWeight = 49.0m;
					else if (b == 98)
						bodyWeight = 49.5m;
					else if (b == 99)
						bodyWeight = 49.5m;
					else if (b == 100)
						bodyWeight = 50.0m;
					else if (b == 101)
						bodyWeight = 50.5m;
					else if (b <= 120)
						bodyWeight = 50.5m + 0.5m * Math.Truncate((b - 101) / 2);
					else if (b == 121)
						bodyWeight = 55.5m;
					else if (b > 121)
						bodyWeight = 55.5m + 0.5m * Math.Truncate((b - 121) / 2);
					break;
			}

			// Rounding applies to the mapped or passed-through value, not to the original body
			// weight.
			return Round(bodyWeight, decimals, rounding);
		}

		public override decimal GetPoints(decimal liftedWeight, decimal bodyWeight, Sex sex, int? coefficientDecimals, RoundingMode coefficientRounding, int? pointsDecimals, RoundingMode pointsRounding, string variant, DateTime today)
		{
			decimal c = GetCoefficient(bodyWeight, sex, coefficientDecimals, coefficientRounding, variant, today);
			// Example: a 60 kg male lifting 100 gets 100 - 50.0 = 50.0 points.
			decimal result = (liftedWeight - c);
			// A lift below the coefficient scores 0 rather than a negative value, and that 0 is
			// returned without the points rounding.
			if (result < 0)
				return 0;
			return Round(result, pointsDecimals, pointsRounding);
		}
	}
}
