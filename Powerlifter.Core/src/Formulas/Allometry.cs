/*
 * Scores a lift by allometric scaling. GetPoints divides the lifted weight by body weight raised
 * to two thirds, and GetWeight inverts that to find the lift needed for a given score. No weight
 * range or precision is defined, so those members throw. The coefficient is a constant 1 and takes
 * no part in the points.
 */
using System;


namespace Powerlifter.Formulas
{
	public sealed class Allometry : FormulaImpl
	{
		#region Properties
		public override MeasureUnit? Unit
		{
			get { return null; }
		}


		public override int CoefficientDecimals
		{
			get { return 0; }
		}


		public override int PointsDecimals
		{
			get { return 4; }
		}
		#endregion

		#region Construction
		public Allometry() : base()
		{
		}
		#endregion

		#region Methods
		public override decimal GetPrecision(string variant, DateTime today)
		{
			throw new NotSupportedException();
		}


		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
		{
			throw new NotSupportedException();
		}


		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
		{
			throw new NotSupportedException();
		}


		public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
		{
			return 1.0M;
		}


		public override decimal GetPoints(decimal liftedWeight, decimal bodyWeight, Sex sex, int? coefficientDecimals, RoundingMode coefficientRounding, int? pointsDecimals, RoundingMode pointsRounding, string variant, DateTime today)
		{
			// The power is computed in double and cast back to decimal. For example, lifting 200
			// at body weight 64 gives 64^(-2/3) = 1/16, so the result is 12.5 points before
			// rounding.
			decimal v = liftedWeight * (decimal) Math.Pow((double) bodyWeight, -(2.0/3.0));

			return Round(v, pointsDecimals, pointsRounding);
		}


		public decimal GetWeight(decimal scaling, decimal bodyWeight)
		{
			// Dividing by the negative power is the same as multiplying by bodyWeight^(2/3). A
			// scaling of 12.5 at body weight 64 therefore gives 200 back, with no rounding
			// applied.
			decimal v = scaling / (decimal) Math.Pow((double) bodyWeight, -(2.0/3.0));

			return v;
		}
		#endregion
	}
}
