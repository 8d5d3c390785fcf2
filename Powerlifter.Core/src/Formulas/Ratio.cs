using System;

namespace Powerlifter.Formulas
{
    /// <summary>
    /// This is the simplest formula where score is calculated as a ratio of lifted weight to body weight.
    /// </summary>
    public sealed class Ratio: FormulaImpl
    {
        public override MeasureUnit? Unit
        {
            get
            {
                // The ratio between lifted weight and body weight doesn't depend
                // on measure units.
                return null;
            }
        }

        /// <summary>
        /// The coefficient is the constant 1.0, so it needs no decimal places.
        /// </summary>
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

        /// <summary>
        /// A plain ratio has no precision or body weight bounds, and all three of these methods
        /// always throw.
        /// </summary>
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

        /// <summary>
        /// This always returns 1.0, whatever the inputs.
        /// </summary>
        public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
        {
            return 1.0m;
        }

        /// <summary>
        /// Coefficient settings, sex, variant and date are ignored here. A zero body weight throws
        /// DivideByZeroException. For example, 200 lifted at 80 body weight gives 2.5.
        /// </summary>
        public override decimal GetPoints(decimal liftedWeight, decimal bodyWeight, Sex sex, int? coefficientDecimals, RoundingMode coefficientRounding, int? pointsDecimals, RoundingMode pointsRounding, string variant, DateTime today)
        {
            return Round(liftedWeight / bodyWeight, pointsDecimals, pointsRounding);
        }
    }
}
