/*
 * Computes the Glossbrenner coefficient in kilograms for bodyweights from 40 up to a cap that
 * depends on sex, with six coefficient decimals and a 0.005 precision. Each per-sex method asks
 * fresh SchwartzMalone and Wilks calculators for their coefficients and averages the two.
 */
using System;

namespace Powerlifter.Formulas
{
	public partial class Glossbrenner : FormulaImpl
	{
		public override MeasureUnit? Unit => MeasureUnit.Kilogram;

		public override int CoefficientDecimals => 6;

		public override decimal GetPrecision(string variant, DateTime today) => 0.005M;

		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today) => 40;

		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
		{
			// Only Female gets the 168.95 cap; every other Sex value gets 230.95.
			return sex == Sex.Female ? 168.95M : 230.95M;
		}

		// Glossbrenner is the mean of the Schwartz/Malone and the Wilks coefficients; above 153.05 kg (men)
		// and 106.3 kg (women) the Wilks part is replaced by its published linear fit.
		private static decimal GetCoefficient_Men(decimal bodyWeight)
		{
			// RoundingMode.None keeps both parts unrounded, so the average is taken from
			// full-precision values.
			decimal schwartz = new SchwartzMalone().GetCoefficient(bodyWeight, Sex.Male, null, RoundingMode.None, null, DateTime.Today);
			// The comparison is strict, so at exactly 153.05 the linear fit is used rather than
			// Wilks.
			decimal wilks = bodyWeight < 153.05M
				? new Wilks().GetCoefficient(bodyWeight, Sex.Male, null, RoundingMode.None, null, DateTime.Today)
				: -0.000821668402557M * bodyWeight + 0.676940740094416M;
			return (schwartz + wilks) / 2;
		}

		private static decimal GetCoefficient_Women(decimal bodyWeight)
		{
			decimal malone = new SchwartzMalone().GetCoefficient(bodyWeight, Sex.Female, null, RoundingMode.None, null, DateTime.Today);
			// Likewise, a bodyweight of exactly 106.3 already takes the linear fit.
			decimal wilks = bodyWeight < 106.3M
				? new Wilks().GetCoefficient(bodyWeight, Sex.Female, null, RoundingMode.None, null, DateTime.Today)
				: -0.000313738002024M * bodyWeight + 0.852664892884785M;
			return (malone + wilks) / 2;
		}
	}
}
