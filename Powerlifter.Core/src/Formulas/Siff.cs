/*
 * Computes points as the lift divided by the coefficient A - B * bodyWeight^C, times 100. The
 * power is evaluated in double and converted back to decimal before rounding. Sex, variant and
 * date do not affect the result.
 */
using System;

namespace Powerlifter.Formulas
{
	public class Siff : FormulaImpl
	{
		private static readonly decimal A = 1270.4m;
		private static readonly decimal B = 172970m;
		private static readonly decimal C = -1.3925m;

		public override MeasureUnit? Unit
		{
			get { return MeasureUnit.Kilogram; }
		}

		public override int CoefficientDecimals
		{
			get { return 4; }
		}

		public override int PointsDecimals
		{
			get { return 4; }
		}

		public override decimal GetPrecision(string variant, DateTime today)
		{
			return 0.1m;
		}

		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
		{
			return 40.0m;
		}

		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
		{
			return 205.0m;
		}

		public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
		{
			// At 100 kg, 100^-1.3925 is about 0.00164, so c is about 1270.4 - 283.8 = 986.6. The
			// coefficient falls to zero near 34 kg, below the 40 kg minimum. A body weight of 0
			// makes Math.Pow return infinity, and the decimal cast then throws OverflowException.
			return Round(A - B * (decimal)Math.Pow((double)bodyWeight, (double)C), decimals, rounding);
		}

		public override decimal GetPoints(decimal liftedWeight, decimal bodyWeight, Sex sex, int? coefficientDecimals, RoundingMode coefficientRounding, int? pointsDecimals, RoundingMode pointsRounding, string variant, DateTime today)
		{
			decimal c = GetCoefficient(bodyWeight, sex, coefficientDecimals, coefficientRounding, variant, today);
			// Points divide by the already rounded coefficient; for example, 500 over c 986.6
			// gives about 50.68.
			return Round((liftedWeight / c) * 100m, pointsDecimals, pointsRounding);
		}
	}
}
