/*
 * Replaces an empty variant with the default for the given date, then leaves the point calculation
 * to the base formula.
 */
using System;


namespace Powerlifter.Formulas {
  public partial class Reshel: FormulaImpl {
    static readonly DateTime m_20160101 = new DateTime(2016, 1, 1);
    public override decimal GetPoints(decimal liftedWeight, decimal bodyWeight, Sex sex, int? coefficientDecimals, RoundingMode coefficientRounding, int? pointsDecimals, RoundingMode pointsRounding, string variant, DateTime today) {
      // A variant the caller supplies is passed to the base unchanged; only an empty one is
      // replaced.
      if (Strings.IsEmpty(variant))
        variant = GetDefaultVariant(null, null, today);
      return base.GetPoints(liftedWeight, bodyWeight, sex, coefficientDecimals, coefficientRounding, pointsDecimals, pointsRounding, variant, today);
    }
  }
}
