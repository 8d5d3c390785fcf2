/*
 * Scores a lift as lifted weight minus body weight, rounded to the requested points decimals. The
 * coefficient is fixed, and the formula supports no weight range or precision.
 */
using System;

namespace Powerlifter.Formulas
{
	/// <summary>
	/// Points as lifted weight minus body weight.
	/// </summary>
	public sealed class Difference : FormulaImpl
	{
		public override MeasureUnit? Unit => null;

		public override int CoefficientDecimals => 0;

		public override int PointsDecimals => 2;

		public Difference()
		{

		}

		/// <summary>
		/// Precision and both weight bounds throw NotSupportedException, so callers must not query
		/// them for this formula.
		/// </summary>
		public override decimal GetPrecision(string variant, DateTime today)
			=> throw new NotSupportedException();

		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
			=> throw new NotSupportedException();
		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
			=> throw new NotSupportedException();

		/// <summary>
		/// The coefficient is 1 whatever the inputs. GetPoints ignores it and both coefficient
		/// arguments.
		/// </summary>
		public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
			=> 1;

		/// <summary>
		/// For example, lifting 200 kg at 82.5 kg body weight gives 117.5 points. A lift lighter
		/// than body weight gives negative points.
		/// </summary>
		public override decimal GetPoints(decimal liftedWeight, decimal bodyWeight, Sex sex, int? coefficientDecimals, RoundingMode coefficientRounding, int? pointsDecimals, RoundingMode pointsRounding, string variant, DateTime today)
			=> Round(liftedWeight - bodyWeight, pointsDecimals, pointsRounding);
	}
}
