/*
 * Describes how a rule set applies its scoring formula. It covers the formula type, whether age
 * adjustment or bonification applies, and optional decimal counts for coefficients and points,
 * each paired with its own rounding mode.
 */
using Powerlifter.Formulas;
using System;

namespace Powerlifter.Rules
{
    public interface IRulesFormula
    {
        FormulaType Type { get; }
        Boolean HasAgeAdjustment { get; }

        Boolean HasAgeAdjustmentNoBonification { get; }
        Boolean HasBonification { get; }

        Nullable<Int32> CoefficientDecimals { get; }
        RoundingMode CoefficientRounding { get; }

        Nullable<Int32> PointsDecimals { get; }
        RoundingMode PointsRounding { get; }

    }
}
