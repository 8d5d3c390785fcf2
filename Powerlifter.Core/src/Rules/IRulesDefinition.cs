/*
 * Declares the contract for one competition rule set. Read-only properties expose its configured
 * parts: formula, bars, discs, divisions, classifications, records and bonifications. Methods
 * derive an athlete's age, division, weight class and category label from birth date, sex, body
 * weight and unit. Several lookups come in pairs, where the longer overload adds a reference date,
 * flags or a further option.
 */
using Powerlifter.Formulas;
using Powerlifter.Types;
using System;

namespace Powerlifter.Rules
{
    public interface IRulesDefinition
    {
        CompetitionSystem System { get; }
        bool PreferBodyWeightBeforeLot { get; }
        CompetitorAge Age { get; }
        MeasureUnit WeightUnit { get; }
        RulesFormula Formula { get; }
        RulesBars Bars { get; }
        RulesDiscs Discs { get; }
        RulesDivisions Divisions { get; }
        RulesCategoryClassification CategoryClassification { get; }
        RulesContingents Contingents { get; }
        RulesTeamClassification TeamClassification { get; }
        RulesRecords Records { get; }

        bool SupportWeightClasses { get; }

        BonificationMode BonificationMode { get; }
        BonificationItem[] Bonifications { get; }

        /// <summary>
        /// The age is nullable, so callers must handle the case where no age is returned. The
        /// second overload takes an explicit reference date, which is itself nullable.
        /// </summary>
        Nullable<int> GetAge(SimpleDate birthDay);
        Nullable<int> GetAge(SimpleDate birthDay, Nullable<DateTime> today);

        string GetFlagsString(Nullable<CompetitionFlags> flags);

        /// <summary>
        /// The category overloads fall into two groups. Some start from a division and weight class
        /// that are already known. Others start from birth date and body weight, where neither the
        /// division nor the class is passed in. Every overload returns a display string.
        /// </summary>
        string GetCategory(Division division, DivisionUsage usage, Nullable<decimal> weightClass, Nullable<MeasureUnit> unit, Nullable<Sex> sex);
        string GetCategory(Division division, DivisionUsage usage, Nullable<decimal> weightClass, Nullable<MeasureUnit> unit, Nullable<Sex> sex, Nullable<CompetitionFlags> flags);
        string GetCategory(SimpleDate birthDay, Nullable<decimal> bodyWeight, Nullable<MeasureUnit> unit, Nullable<Sex> sex, DivisionUsage usage, Nullable<CompetitionLevel> level);
        string GetCategory(SimpleDate birthDay, Nullable<decimal> bodyWeight, Nullable<MeasureUnit> unit, Nullable<Sex> sex, DivisionUsage usage, Nullable<CompetitionLevel> level, Nullable<DateTime> today);
        string GetCategoryByDivision(Division division, DivisionUsage usage, Nullable<decimal> bodyWeight, Nullable<MeasureUnit> unit, Nullable<Sex> sex, Nullable<CompetitionLevel> level);
        string GetCategoryByWeightClass(SimpleDate birthDay, Nullable<decimal> weightClass, MeasureUnit? unit, Nullable<Sex> sex, DivisionUsage usage);
        string GetCategoryByWeightClass(SimpleDate birthDay, Nullable<decimal> weightClass, Nullable<MeasureUnit> unit, Nullable<Sex> sex, DivisionUsage usage, Nullable<DateTime> today);

        Division GetDivision(SimpleDate birthDay, Nullable<Sex> sex, DivisionUsage usage);
        Division GetDivision(SimpleDate birthDay, Nullable<Sex> sex, DivisionUsage usage, Nullable<DateTime> today);
        /// <summary>
        /// The overloads differ only by the allPossible flag. Each returns an array of weight-class
        /// values for the given unit, sex, division and level.
        /// </summary>
        decimal[] GetWeightClasses(MeasureUnit unit, Nullable<Sex> sex, Division division, Nullable<CompetitionLevel> level);
        decimal[] GetWeightClasses(MeasureUnit unit, Nullable<Sex> sex, Division division, Nullable<CompetitionLevel> level, bool allPossible);
        /// <summary>
        /// Both overloads return a nullable class. The first takes a division directly, and the
        /// second takes birth date, usage and reference date in its place.
        /// </summary>
        Nullable<decimal> GetWeightClass(Nullable<Sex> sex, Division division, Nullable<CompetitionLevel> level, decimal bodyWeight, MeasureUnit unit);
        Nullable<decimal> GetWeightClass(Nullable<Sex> sex, SimpleDate birthDay, DivisionUsage usage, Nullable<CompetitionLevel> level, decimal bodyWeight, MeasureUnit unit, Nullable<DateTime> today);

        IPerformanceTables GetPerformanceTables(string country);

        /// <summary>
        /// The weight-step queries each take a unit and a record flag. The nearest-weight pair also
        /// takes includeSelf, which decides whether the given weight itself may be returned.
        /// </summary>
        decimal GetWeightMultiple(MeasureUnit unit, bool forRecords);
        decimal GetNearestWeightUp(decimal weight, MeasureUnit unit, bool forRecord, bool includeSelf);
        decimal GetNearestWeightDown(decimal weight, MeasureUnit unit, bool forRecord, bool includeSelf);

        Nullable<decimal> GetBonification(int age, Sex sex);

        Nullable<decimal> GetMedicineBallWeight(int age, decimal bodyWeight);
    }
}
