/*
 * Scores a lift directly from lifted weight and body weight in pounds. Men use a linear equation
 * and women use a ratio equation. GetWeight solves the same equations backwards to give the lift
 * needed for a target score. Because the score comes straight from GetPoints, the coefficient is
 * fixed at 1.0, and the precision and weight-range methods throw NotSupportedException for any
 * input.
 */
using System;

namespace Powerlifter.Formulas
{
    /// <summary>
    /// Calculates points directly from lifted weight and body weight in pounds, using separate equations for men and women.
    /// The equations can be inverted to get the lifted weight needed for a given score.
    /// </summary>
    public class Peidi: FormulaImpl
    {
        /// <summary>
        /// Men: score = A × lift − B × body weight + C. For example, a 500-pound lift at 200 pounds
        /// gives 198.979 − 263.95 + 149.823 = 84.852.
        /// </summary>
        private const decimal m_Men_A = (decimal)0.397958m;
        private const decimal m_Men_B = (decimal)1.31975m;
        private const decimal m_Men_C = (decimal)149.823m;
        /// <summary>
        /// Women: score = A × lift / (body weight + B) − C. For example, a 300-pound lift at 150
        /// pounds gives 94833.3 / 405.911 − 150.865, about 82.77.
        /// </summary>
        private const decimal m_Women_A = (decimal)316.111m;
        private const decimal m_Women_B = (decimal)255.911m;
        private const decimal m_Women_C = (decimal)150.865m;

        public override MeasureUnit? Unit
        {
            get
            {
                return MeasureUnit.Pound;
            }
        }

        public override int CoefficientDecimals
        {
            get
            {
                return 0;
            }
        }

        public override int PointsDecimals
        {
            get
            {
                return 4;
            }
        }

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
            return 1.0m;
        }

        public override decimal GetPoints(decimal liftedWeight, decimal bodyWeight, Sex sex, int? coefficientDecimals, RoundingMode coefficientRounding, int? pointsDecimals, RoundingMode pointsRounding, string variant, DateTime today)
        {
            decimal score;

            // Any sex value other than Female takes the men's equation.
            if (sex == Sex.Female)
            {
                score = m_Women_A * liftedWeight / (bodyWeight + m_Women_B) - m_Women_C;
            }
            else
            {
                score = m_Men_A * liftedWeight - m_Men_B * bodyWeight + m_Men_C;
            }

            // Only the points arguments are used; the coefficient arguments, variant and today are
            // ignored.
            return Round(score, pointsDecimals, pointsRounding);
        }

        /// <summary>
        /// Inverts GetPoints without rounding. Feeding 84.852 back for the 200-pound man gives
        /// (263.95 − 149.823 + 84.852) / 0.397958 = 500.
        /// </summary>
        public decimal GetWeight(decimal score, decimal bodyWeight, Sex sex)
        {
            if (sex == Sex.Female)
            {
                return (score + m_Women_C) * (bodyWeight + m_Women_B) / m_Women_A;
            }

            return (m_Men_B * bodyWeight - m_Men_C + score ) / m_Men_A;
        }
    }
}
