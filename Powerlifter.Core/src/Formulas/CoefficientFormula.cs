/*
 * Contract for one scoring formula: its unit, default decimals and rounding for coefficient and
 * points, named variants, body-weight limits, and the coefficient and points themselves, each
 * chosen by variant and date.
 */
namespace Powerlifter.Formulas
{
	public interface IFormula
	{
		System.Nullable<MeasureUnit> Unit { get; }

		int CoefficientDecimals { get; }
		RoundingMode CoefficientRounding { get; }

		int PointsDecimals { get; }
		RoundingMode PointsRounding { get; }

		FormulaVariant[] GetVariants();
		string GetDefaultVariant(System.Nullable<Exercise> ex = null,
		                         System.Nullable<CompetitionFlags> flags = null,
		                         System.Nullable<System.DateTime> today = null);

		decimal GetPrecision(string variant, System.DateTime today);

		decimal GetMinimalWeight(Sex sex, string variant, System.DateTime today);
		decimal GetMaximalWeight(Sex sex, string variant, System.DateTime today);

		decimal GetCoefficient(decimal bodyWeight, Sex sex, string variant, System.DateTime today);
		decimal GetCoefficient(
			decimal bodyWeight, Sex sex,
			int? decimals, RoundingMode rounding,
			string variant, System.DateTime today);

		decimal GetPoints(
			decimal liftedWeight, decimal bodyWeight, Sex sex,
			string variant, System.DateTime today);
		/// <summary>
		/// Formula.GetPoints calls this overload with null points decimals and RoundingMode.None,
		/// then rounds the points itself after its age adjustments.
		/// </summary>
		decimal GetPoints(
			decimal liftedWeight, decimal bodyWeight, Sex sex,
			int? coefficientDecimals, RoundingMode coefficientRounding,
			int? pointsDecimals, RoundingMode pointsRounding,
			string variant, System.DateTime today);
	}
}
