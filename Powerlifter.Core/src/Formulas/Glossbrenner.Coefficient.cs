/*
 * Picks the women's or men's Glossbrenner formula by sex, applies it to body weight, then rounds
 * the result to the requested decimals and mode.
 */
using System;

namespace Powerlifter.Formulas
{
    public partial class Glossbrenner : FormulaImpl
    {
        public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
        {
            decimal coef;

            // Every sex value other than Female takes the men's formula.
            if (sex == Sex.Female)
            {
                coef = GetCoefficient_Women(bodyWeight);
            }
            else
            {
                coef = GetCoefficient_Men(bodyWeight);
            }

            return Round(coef, decimals, rounding);
        }
    }
}
