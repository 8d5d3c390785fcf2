/*
 * Static entry point for score formulas: GetFormula maps the low bits of a FormulaType to one
 * cached IFormula instance, and most other members forward to it. GetCoefficient and GetPoints
 * combine that instance's result with a factor from the age-adjustment bits, built by
 * GetAgeCoefficient, plus an optional fixed bonus from GetBonification, and round last through
 * Round. Overloads without precision arguments take the instance's default decimals and rounding
 * and use today's date. GetShortcut and GetName turn the same bit layout into short and long
 * labels, and GetVariantName maps a variant ID to its display name.
 */
using System;
using System.Collections.Generic;

namespace Powerlifter.Formulas
{
	public static class Formula
	{
		/// <summary>
		/// Cutoff used only by the Foster table: from this day on, ages 13 and under get their own
		/// larger factor.
		/// </summary>
		static readonly DateTime m_20160101 = new DateTime(2016, 1, 1);
		/// <summary>
		/// Keyed by base formula only, so Wilks with or without age bits shares one instance; every
		/// read and write happens under m_RegisteredLock.
		/// </summary>
		static readonly Dictionary<FormulaType, IFormula> m_Registered;
		static readonly object m_RegisteredLock = new object();

		static Formula()
		{
			m_Registered = new Dictionary<FormulaType, IFormula>();
		}

		public static IFormula GetFormula(FormulaType formula)
		{
			// Age bits are stripped before lookup; a value with no base bits, such as Foster alone
			// (16 & 15 = 0), is rejected here.
			var bf = formula & FormulaType.BaseMask;
			if(bf == FormulaType.None)
				throw new ArgumentException("Base formula is not specified!", "formula");
			// Lookup and insertion share one lock, so two threads asking for a new formula cannot
			// both reach Add, which throws on a duplicate key.
			lock(m_RegisteredLock) {
				IFormula f;
				if(m_Registered.TryGetValue(bf, out f))
					return f;
				// Base values map one-to-one to classes, for example 7 to Sinclair and 14 to IPF;
				// the new instance is cached before returning, so later calls skip creation.
				switch(bf) {
					case FormulaType.IPF: f = new IPF(); break;
					case FormulaType.Wilks: f = new Wilks(); break;
					case FormulaType.Peidi: f = new Peidi(); break;
					case FormulaType.Reshel: f = new Reshel(); break;
					case FormulaType.Glossbrenner: f = new Glossbrenner(); break;
					case FormulaType.SchwartzMalone: f = new SchwartzMalone(); break;
					case FormulaType.AH: f = new AH(); break;
					case FormulaType.Sinclair: f = new Sinclair(); break;
					case FormulaType.Difference: f = new Difference(); break;
					case FormulaType.Relative: f = new Relative(); break;
					case FormulaType.Ratio: f = new Ratio(); break;
					case FormulaType.Allometry: f = new Allometry(); break;
					case FormulaType.Siff: f = new Siff(); break;
					case FormulaType.NASA: f = new NASA(); break;
				}
				m_Registered.Add(bf, f);
				return f;
			}
		}
		/// <summary>
		/// These wrappers resolve the cached instance and forward to it; each throws
		/// ArgumentException when the base bits are zero, and the short overloads pass a null
		/// variant and today's date.
		/// </summary>
		public static MeasureUnit? GetUnit(FormulaType formula)
		{
			return GetFormula(formula).Unit;
		}
		public static decimal GetPrecision(FormulaType formula, string variant, DateTime today)
		{
			return GetFormula(formula).GetPrecision(variant, today);
		}
		public static decimal GetPrecision(FormulaType formula)
		{
			return Formula.GetPrecision(formula, null, DateTime.Today);
		}
		public static int GetCoefficientDecimals(FormulaType formula)
		{
			return GetFormula(formula).CoefficientDecimals;
		}
		public static int GetPointsDecimals(FormulaType formula)
		{
			return GetFormula(formula).PointsDecimals;
		}
		public static FormulaVariant[] GetVariants(FormulaType formula)
		{
			return GetFormula(formula).GetVariants();
		}
		public static string GetDefaultVariant(FormulaType formula, Exercise? ex = null, CompetitionFlags? flags = null, DateTime? today = null)
		{
			return GetFormula(formula).GetDefaultVariant(ex, flags, today);
		}
		public static decimal GetMinimalWeight(FormulaType formula, Sex sex, string variant, DateTime today)
		{
			return GetFormula(formula).GetMinimalWeight(sex, variant, today);
		}
		public static decimal GetMinimalWeight(FormulaType formula, Sex sex)
		{
			return Formula.GetMinimalWeight(formula, sex, null, DateTime.Today);
		}
		public static decimal GetMaximalWeight(FormulaType formula, Sex sex, string variant, DateTime today)
		{
			return GetFormula(formula).GetMaximalWeight(sex, variant, today);
		}
		public static decimal GetMaximalWeight(FormulaType formula, Sex sex)
		{
			return Formula.GetMaximalWeight(formula, sex, null, DateTime.Today);
		}

		/// <summary>
		/// Starting from 1.00 lets a pure age formula work on its own: Foster alone at age 15 gives
		/// 1.00 × 1.18 = 1.18. The base coefficient arrives already rounded with the same decimals
		/// and is rounded again after the age factor.
		/// </summary>
		public static decimal GetCoefficient(FormulaType formula, decimal bodyWeight, int? age, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
		{
			decimal r = 1.00m;
			FormulaType bf = formula & FormulaType.BaseMask;
			if(bf != FormulaType.None)
				r = GetFormula(bf).GetCoefficient(bodyWeight, sex, decimals, rounding, variant, today);
			// A null age skips the factor entirely, while an age outside every table multiplies by
			// 1.00; both leave the value unchanged.
			if(age != null)
				r *= GetAgeCoefficient(age.Value, formula, today);
			return Round(r, decimals, rounding);
		}
		public static decimal GetCoefficient(FormulaType formula, decimal bodyWeight, int? age, Sex sex)
		{
			// GetFormula would throw for a value with no base bits, so a pure age formula skips it
			// and gets no default rounding.
			if((formula & FormulaType.BaseMask) == FormulaType.None)
				return GetCoefficient(formula, bodyWeight, age, sex, null, RoundingMode.None, null, DateTime.Today);
			var _formula = GetFormula(formula);
			return GetCoefficient(formula, bodyWeight, age, sex, _formula.CoefficientDecimals, _formula.CoefficientRounding, null, DateTime.Today);
		}

		public static decimal GetPoints(FormulaType formula, decimal liftedWeight, decimal bodyWeight, int? age, Sex sex, int? coefficientDecimals, RoundingMode coefficientRounding, int? pointsDecimals, RoundingMode pointsRounding, string variant, DateTime today)
		{
			// Starting from the lifted weight means a pure age formula scales the lift itself:
			// Foster with Bonification, 100 lifted at age 16, gives 100 × 1.13 + 30 = 143 before
			// rounding.
			decimal r = liftedWeight;
			FormulaType bf = formula & FormulaType.BaseMask;
			// For Difference the age factor is applied to the lifted weight before the base
			// formula sees it; for every other base it multiplies the base result. With Foster at
			// age 15 and 100 lifted, Difference receives 118.
			if(bf == FormulaType.Difference) {
				if(age != null)
					r *= GetAgeCoefficient(age.Value, formula, today);
				// Points decimals go in as null with RoundingMode.None, so the base result stays
				// unrounded and only the final Round applies points precision; coefficient
				// precision is still passed through.
				r = GetFormula(bf).GetPoints(r, bodyWeight, sex, coefficientDecimals, coefficientRounding, null, RoundingMode.None, variant, today);
			} else {
				if(bf != FormulaType.None)
					r = GetFormula(bf).GetPoints(liftedWeight, bodyWeight, sex, coefficientDecimals, coefficientRounding, null, RoundingMode.None, variant, today);
				if(age != null)
					r *= GetAgeCoefficient(age.Value, formula, today);
			}
			// The bonus is added after the age factor and only when an age is supplied; without an
			// age the Bonification bit has no effect.
			if(age != null && (formula & FormulaType.Bonification) == FormulaType.Bonification)
				r += GetBonification(age.Value);
			return Round(r, pointsDecimals, pointsRounding);
		}
		/// <summary>
		/// Both short overloads read precision and rounding from the formula instance; a pure age
		/// formula has none, so it falls back to unrounded values.
		/// </summary>
		public static decimal GetPoints(FormulaType formula, string variant, decimal liftedWeight, decimal bodyWeight, int? age, Sex sex)
		{
			if((formula & FormulaType.BaseMask) == FormulaType.None)
				return GetPoints(formula, liftedWeight, bodyWeight, age, sex, null, RoundingMode.None, null, RoundingMode.None, variant, DateTime.Today);
			var _formula = GetFormula(formula);
			return GetPoints(formula, liftedWeight, bodyWeight, age, sex, _formula.CoefficientDecimals, _formula.CoefficientRounding, _formula.PointsDecimals, _formula.PointsRounding, variant, DateTime.Today);
		}
		public static decimal GetPoints(FormulaType formula, decimal liftedWeight, decimal bodyWeight, int? age, Sex sex)
		{
			if((formula & FormulaType.BaseMask) == FormulaType.None)
				return GetPoints(formula, liftedWeight, bodyWeight, age, sex, null, RoundingMode.None, null, RoundingMode.None, null, DateTime.Today);
			var _formula = GetFormula(formula);
			return GetPoints(formula, liftedWeight, bodyWeight, age, sex, _formula.CoefficientDecimals, _formula.CoefficientRounding, _formula.PointsDecimals, _formula.PointsRounding, null, DateTime.Today);
		}

		public static decimal GetAgeCoefficient(int age, FormulaType formula)
		{
			return GetAgeCoefficient(age, formula, DateTime.Today);
		}
		/// <summary>
		/// Each age-adjustment bit is tested on its own, so several set bits multiply:
		/// SchwartzMasters with MeltzerFaber at age 41 gives 1.003 × 1.149 = 1.152447. Ages outside
		/// a table leave its factor at 1, and a value with no age bits returns 1.00.
		/// </summary>
		public static decimal GetAgeCoefficient(int age, FormulaType formula, DateTime today)
		{
			decimal r = 1.00m;

			if((formula & FormulaType.Foster) == FormulaType.Foster) {
				// Before the cutoff a 13-year-old fails this test and takes the 1.23 of the next
				// branch; ages 23 and over are unchanged.
				if(age <= 13 && today >= m_20160101)
					r *= 1.28m;
				else if(age <= 14)
					r *= 1.23m;
				else if(age == 15)
					r *= 1.18m;
				else if(age == 16)
					r *= 1.13m;
				else if(age == 17)
					r *= 1.08m;
				else if(age == 18)
					r *= 1.06m;
				else if(age == 19)
					r *= 1.04m;
				else if(age == 20)
					r *= 1.03m;
				else if(age == 21)
					r *= 1.02m;
				else if(age == 22)
					r *= 1.01m;
			}
			// Ages 41 to 79 each have a factor; 80 and over share the last one, 2.1, so age 85
			// also gives 2.1.
			if((formula & FormulaType.McCullochOriginal) == FormulaType.McCullochOriginal) {
				if(age == 41)
					r *= 1.005m;
				else if(age == 42)
					r *= 1.014m;
				else if(age == 43)
					r *= 1.028m;
				else if(age == 44)
					r *= 1.044m;
				else if(age == 45)
					r *= 1.06m;
				else if(age == 46)
					r *= 1.078m;
				else if(age == 47)
					r *= 1.096m;
				else if(age == 48)
					r *= 1.114m;
				else if(age == 49)
					r *= 1.132m;
				else if(age == 50)
					r *= 1.15m;
				else if(age == 51)
					r *= 1.168m;
				else if(age == 52)
					r *= 1.187m;
				else if(age == 53)
					r *= 1.207m;
				else if(age == 54)
					r *= 1.228m;
				else if(age == 55)
					r *= 1.25m;
				else if(age == 56)
					r *= 1.273m;
				else if(age == 57)
					r *= 1.297m;
				else if(age == 58)
					r *= 1.322m;
				else if(age == 59)
					r *= 1.35m;
				else if(age == 60)
					r *= 1.38m;
				else if(age == 61)
					r *= 1.41m;
				else if(age == 62)
					r *= 1.44m;
				else if(age == 63)
					r *= 1.47m;
				else if(age == 64)
					r *= 1.501m;
				else if(age == 65)
					r *= 1.533m;
				else if(age == 66)
					r *= 1.565m;
				else if(age == 67)
					r *= 1.597m;
				else if(age == 68)
					r *= 1.63m;
				else if(age == 69)
					r *= 1.664m;
				else if(age == 70)
					r *= 1.7m;
				else if(age == 71)
					r *= 1.74m;
				else if(age == 72)
					r *= 1.78m;
				else if(age == 73)
					r *= 1.82m;
				else if(age == 74)
					r *= 1.86m;
				else if(age == 75)
					r *= 1.9m;
				else if(age == 76)
					r *= 1.94m;
				else if(age == 77)
					r *= 1.98m;
				else if(age == 78)
					r *= 2.02m;
				else if(age == 79)
					r *= 2.06m;
				else if(age >= 80)
					r *= 2.1m;
			}
			// Ages 41 to 89, with 90 and over held at 2.549.
			if((formula & FormulaType.McCullochRevised) == FormulaType.McCullochRevised) {
				if(age == 41)
					r *= 1.01m;
				else if(age == 42)
					r *= 1.02m;
				else if(age == 43)
					r *= 1.031m;
				else if(age == 44)
					r *= 1.043m;
				else if(age == 45)
					r *= 1.055m;
				else if(age == 46)
					r *= 1.068m;
				else if(age == 47)
					r *= 1.082m;
				else if(age == 48)
					r *= 1.097m;
				else if(age == 49)
					r *= 1.113m;
				else if(age == 50)
					r *= 1.13m;
				else if(age == 51)
					r *= 1.147m;
				else if(age == 52)
					r *= 1.165m;
				else if(age == 53)
					r *= 1.184m;
				else if(age == 54)
					r *= 1.204m;
				else if(age == 55)
					r *= 1.225m;
				else if(age == 56)
					r *= 1.246m;
				else if(age == 57)
					r *= 1.268m;
				else if(age == 58)
					r *= 1.291m;
				else if(age == 59)
					r *= 1.315m;
				else if(age == 60)
					r *= 1.34m;
				else if(age == 61)
					r *= 1.366m;
				else if(age == 62)
					r *= 1.393m;
				else if(age == 63)
					r *= 1.421m;
				else if(age == 64)
					r *= 1.45m;
				else if(age == 65)
					r *= 1.48m;
				else if(age == 66)
					r *= 1.511m;
				else if(age == 67)
					r *= 1.543m;
				else if(age == 68)
					r *= 1.576m;
				else if(age == 69)
					r *= 1.61m;
				else if(age == 70)
					r *= 1.645m;
				else if(age == 71)
					r *= 1.681m;
				else if(age == 72)
					r *= 1.718m;
				else if(age == 73)
					r *= 1.756m;
				else if(age == 74)
					r *= 1.795m;
				else if(age == 75)
					r *= 1.835m;
				else if(age == 76)
					r *= 1.876m;
				else if(age == 77)
					r *= 1.918m;
				else if(age == 78)
					r *= 1.961m;
				else if(age == 79)
					r *= 2.005m;
				else if(age == 80)
					r *= 2.05m;
				else if(age == 81)
					r *= 2.096m;
				else if(age == 82)
					r *= 2.143m;
				else if(age == 83)
					r *= 2.19m;
				else if(age == 84)
					r *= 2.238m;
				else if(age == 85)
					r *= 2.287m;
				else if(age == 86)
					r *= 2.337m;
				else if(age == 87)
					r *= 2.388m;
				else if(age == 88)
					r *= 2.44m;
				else if(age == 89)
					r *= 2.494m;
				else if(age >= 90)
					r *= 2.549m;
			}
			// Ages 41 to 79, with 80 and over held at 2.088.
			if((formula & FormulaType.SchwartzMasters) == FormulaType.SchwartzMasters) {
				if(age == 41)
					r *= 1.003m;
				else if(age == 42)
					r *= 1.009m;
				else if(age == 43)
					r *= 1.018m;
				else if(age == 44)
					r *= 1.031m;
				else if(age == 45)
					r *= 1.048m;
				else if(age == 46)
					r *= 1.069m;
				else if(age == 47)
					r *= 1.092m;
				else if(age == 48)
					r *= 1.117m;
				else if(age == 49)
					r *= 1.144m;
				else if(age == 50)
					r *= 1.173m;
				else if(age == 51)
					r *= 1.204m;
				else if(age == 52)
					r *= 1.239m;
				else if(age == 53)
					r *= 1.281m;
				else if(age == 54)
					r *= 1.33m;
				else if(age == 55)
					r *= 1.38m;
				else if(age == 56)
					r *= 1.43m;
				else if(age == 57)
					r *= 1.48m;
				else if(age == 58)
					r *= 1.535m;
				else if(age == 59)
					r *= 1.59m;
				else if(age == 60)
					r *= 1.645m;
				else if(age == 61)
					r *= 1.7m;
				else if(age == 62)
					r *= 1.755m;
				else if(age == 63)
					r *= 1.81m;
				else if(age == 64)
					r *= 1.865m;
				else if(age == 65)
					r *= 1.92m;
				else if(age == 66)
					r *= 1.97m;
				else if(age == 67)
					r *= 2.01m;
				else if(age == 68)
					r *= 2.03m;
				else if(age == 69)
					r *= 2.048m;
				else if(age == 70)
					r *= 2.062m;
				else if(age == 71)
					r *= 2.07m;
				else if(age == 72)
					r *= 2.076m;
				else if(age == 73)
					r *= 2.08m;
				else if(age == 74)
					r *= 2.082m;
				else if(age == 75)
					r *= 2.083m;
				else if(age == 76)
					r *= 2.084m;
				else if(age == 77)
					r *= 2.085m;
				else if(age == 78)
					r *= 2.086m;
				else if(age == 79)
					r *= 2.087m;
				else if(age >= 80)
					r *= 2.088m;
			}
			// Starts at age 30, where the factor is exactly 1.000, so ages under 30 are
			// unaffected; 90 and over share 3.571.
			if((formula & FormulaType.MaloneMeltzer) == FormulaType.MaloneMeltzer) {
				if(age == 30)
					r *= 1.000m;
				else if(age == 31)
					r *= 1.014m;
				else if(age == 32)
					r *= 1.028m;
				else if(age == 33)
					r *= 1.043m;
				else if(age == 34)
					r *= 1.058m;
				else if(age == 35)
					r *= 1.072m;
				else if(age == 36)
					r *= 1.087m;
				else if(age == 37)
					r *= 1.100m;
				else if(age == 38)
					r *= 1.113m;
				else if(age == 39)
					r *= 1.125m;
				else if(age == 40)
					r *= 1.136m;
				else if(age == 41)
					r *= 1.147m;
				else if(age == 42)
					r *= 1.158m;
				else if(age == 43)
					r *= 1.170m;
				else if(age == 44)
					r *= 1.183m;
				else if(age == 45)
					r *= 1.195m;
				else if(age == 46)
					r *= 1.207m;
				else if(age == 47)
					r *= 1.217m;
				else if(age == 48)
					r *= 1.226m;
				else if(age == 49)
					r *= 1.234m;
				else if(age == 50)
					r *= 1.243m;
				else if(age == 51)
					r *= 1.255m;
				else if(age == 52)
					r *= 1.271m;
				else if(age == 53)
					r *= 1.293m;
				else if(age == 54)
					r *= 1.319m;
				else if(age == 55)
					r *= 1.350m;
				else if(age == 56)
					r *= 1.384m;
				else if(age == 57)
					r *= 1.417m;
				else if(age == 58)
					r *= 1.449m;
				else if(age == 59)
					r *= 1.480m;
				else if(age == 60)
					r *= 1.509m;
				else if(age == 61)
					r *= 1.536m;
				else if(age == 62)
					r *= 1.561m;
				else if(age == 63)
					r *= 1.584m;
				else if(age == 64)
					r *= 1.608m;
				else if(age == 65)
					r *= 1.636m;
				else if(age == 66)
					r *= 1.671m;
				else if(age == 67)
					r *= 1.719m;
				else if(age == 68)
					r *= 1.782m;
				else if(age == 69)
					r *= 1.856m;
				else if(age == 70)
					r *= 1.933m;
				else if(age == 71)
					r *= 2.002m;
				else if(age == 72)
					r *= 2.053m;
				else if(age == 73)
					r *= 2.087m;
				else if(age == 74)
					r *= 2.113m;
				else if(age == 75)
					r *= 2.142m;
				else if(age == 76)
					r *= 2.184m;
				else if(age == 77)
					r *= 2.251m;
				else if(age == 78)
					r *= 2.358m;
				else if(age == 79)
					r *= 2.500m;
				else if(age == 80)
					r *= 2.669m;
				else if(age == 81)
					r *= 2.849m;
				else if(age == 82)
					r *= 3.018m;
				else if(age == 83)
					r *= 3.166m;
				else if(age == 84)
					r *= 3.288m;
				else if(age == 85)
					r *= 3.386m;
				else if(age == 86)
					r *= 3.458m;
				else if(age == 87)
					r *= 3.508m;
				else if(age == 88)
					r *= 3.540m;
				else if(age == 89)
					r *= 3.559m;
				else if(age >= 90)
					r *= 3.571m;
			}
			// Same 30 to 89 span as Malone/Meltzer with its own factors; 90 and over share 4.493.
			if((formula & FormulaType.MeltzerFaber) == FormulaType.MeltzerFaber) {
				if(age == 30)
					r *= 1.000m;
				else if(age == 31)
					r *= 1.016m;
				else if(age == 32)
					r *= 1.031m;
				else if(age == 33)
					r *= 1.046m;
				else if(age == 34)
					r *= 1.059m;
				else if(age == 35)
					r *= 1.072m;
				else if(age == 36)
					r *= 1.083m;
				else if(age == 37)
					r *= 1.096m;
				else if(age == 38)
					r *= 1.109m;
				else if(age == 39)
					r *= 1.122m;
				else if(age == 40)
					r *= 1.135m;
				else if(age == 41)
					r *= 1.149m;
				else if(age == 42)
					r *= 1.162m;
				else if(age == 43)
					r *= 1.176m;
				else if(age == 44)
					r *= 1.189m;
				else if(age == 45)
					r *= 1.203m;
				else if(age == 46)
					r *= 1.218m;
				else if(age == 47)
					r *= 1.233m;
				else if(age == 48)
					r *= 1.248m;
				else if(age == 49)
					r *= 1.263m;
				else if(age == 50)
					r *= 1.279m;
				else if(age == 51)
					r *= 1.297m;
				else if(age == 52)
					r *= 1.316m;
				else if(age == 53)
					r *= 1.338m;
				else if(age == 54)
					r *= 1.361m;
				else if(age == 55)
					r *= 1.385m;
				else if(age == 56)
					r *= 1.411m;
				else if(age == 57)
					r *= 1.437m;
				else if(age == 58)
					r *= 1.462m;
				else if(age == 59)
					r *= 1.488m;
				else if(age == 60)
					r *= 1.514m;
				else if(age == 61)
					r *= 1.541m;
				else if(age == 62)
					r *= 1.568m;
				else if(age == 63)
					r *= 1.598m;
				else if(age == 64)
					r *= 1.629m;
				else if(age == 65)
					r *= 1.663m;
				else if(age == 66)
					r *= 1.699m;
				else if(age == 67)
					r *= 1.738m;
				else if(age == 68)
					r *= 1.779m;
				else if(age == 69)
					r *= 1.823m;
				else if(age == 70)
					r *= 1.867m;
				else if(age == 71)
					r *= 1.910m;
				else if(age == 72)
					r *= 1.953m;
				else if(age == 73)
					r *= 2.004m;
				else if(age == 74)
					r *= 2.060m;
				else if(age == 75)
					r *= 2.117m;
				else if(age == 76)
					r *= 2.181m;
				else if(age == 77)
					r *= 2.255m;
				else if(age == 78)
					r *= 2.336m;
				else if(age == 79)
					r *= 2.419m;
				else if(age == 80)
					r *= 2.504m;
				else if(age == 81)
					r *= 2.597m;
				else if(age == 82)
					r *= 2.702m;
				else if(age == 83)
					r *= 2.831m;
				else if(age == 84)
					r *= 2.981m;
				else if(age == 85)
					r *= 3.153m;
				else if(age == 86)
					r *= 3.352m;
				else if(age == 87)
					r *= 3.580m;
				else if(age == 88)
					r *= 3.843m;
				else if(age == 89)
					r *= 4.145m;
				else if(age >= 90)
					r *= 4.493m;
			}
			// Math.Round on a decimal with a digit count rounds midpoints to even; the example
			// above, 1.152447, becomes 1.1524.
			return Math.Round(r, 4);
		}
		/// <summary>
		/// Fixed bonus points by age band: 17 and under get 30, 18 to 20 get 20, older get 0.
		/// </summary>
		public static decimal GetBonification(int age)
		{
			if(age <= 17)
				return 30;
			if(age <= 20)
				return 20;
			return 0;
		}
		/// <summary>
		/// The meaning of decimals and rounding mode lives in FormulaImpl.Round; GetCoefficient and
		/// GetPoints call this as their last step.
		/// </summary>
		public static decimal Round(decimal value, int? decimals, RoundingMode rounding)
		{
			return FormulaImpl.Round(value, decimals, rounding);
		}

		public static string GetShortcut(FormulaType formula)
		{
			return GetShortcut(formula, "");
		}
		/// <summary>
		/// When age bits are set and no delimiter is given, label and age part share one line, so
		/// several bases switch to compact forms such as W for Wilks; a non-empty delimiter keeps
		/// the longer names. A null delimiter counts as empty.
		/// </summary>
		public static string GetShortcut(FormulaType formula, string ageAdjustmentLineDelimiter)
		{
			string r = "";
			if(ageAdjustmentLineDelimiter == null)
				ageAdjustmentLineDelimiter = "";
			// Any bit above the low four counts as an age adjustment, Bonification included.
			bool hasAgeFormula = (formula & FormulaType.AgeMask) != FormulaType.None;

			switch(formula & FormulaType.BaseMask) {
				case FormulaType.IPF: r = "IPF"; break;
				case FormulaType.Wilks: r = hasAgeFormula && ageAdjustmentLineDelimiter.Length == 0 ? "W" : "Wilks"; break;
				case FormulaType.Peidi: r = hasAgeFormula && ageAdjustmentLineDelimiter.Length == 0 ? "PS" : "Peidi"; break;
				case FormulaType.Reshel: r = hasAgeFormula && ageAdjustmentLineDelimiter.Length == 0 ? "R" : "Reshel"; break;
				case FormulaType.Glossbrenner: r = "GB"; break;
				case FormulaType.SchwartzMalone: r = hasAgeFormula && ageAdjustmentLineDelimiter.Length == 0 ? "S/M" : "Sch/Mal"; break;
				case FormulaType.Difference: r = Properties.Messages.Difference; break;
				case FormulaType.AH: r = hasAgeFormula && ageAdjustmentLineDelimiter.Length == 0 ? "AH" : "A.H."; break;
				case FormulaType.Sinclair: r = hasAgeFormula && ageAdjustmentLineDelimiter.Length == 0 ? "Sin" : "Sinclair"; break;
				case FormulaType.Relative: r = "Rela"; break;
				case FormulaType.Ratio: r = Properties.Messages.Ratio; break;
				case FormulaType.Allometry: r = hasAgeFormula && ageAdjustmentLineDelimiter.Length == 0 ? "AS" : "Allometry"; break;
				case FormulaType.Siff: r = "Siff"; break;
				case FormulaType.NASA: r = "NASA"; break;
			}

			string sAge = "";
			// The first age flag joins a non-empty base label with the delimiter plus "+", later
			// ones join with "/", and Bonification again takes the delimiter plus "+": Wilks,
			// Foster, McCullochOriginal and Bonification with no delimiter give W+F/MC+B, and
			// Foster with McCullochOriginal and no base give F/MC.
			if(hasAgeFormula) {
				if((formula & FormulaType.Foster) == FormulaType.Foster)
					sAge = sAge + (r.Length > 0 ? ageAdjustmentLineDelimiter + "+" : "") + "F";
				if((formula & FormulaType.McCullochOriginal) == FormulaType.McCullochOriginal)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + "+" : "" : "/") + "MC";
				if((formula & FormulaType.McCullochRevised) == FormulaType.McCullochRevised)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + "+" : "" : "/") + "MCr";
				if((formula & FormulaType.SchwartzMasters) == FormulaType.SchwartzMasters)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + "+" : "" : "/") + "SM";
				if((formula & FormulaType.MaloneMeltzer) == FormulaType.MaloneMeltzer)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + "+" : "" : "/") + "MM";
				if((formula & FormulaType.MeltzerFaber) == FormulaType.MeltzerFaber)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + "+" : "" : "/") + "MF";

				if((formula & FormulaType.Bonification) == FormulaType.Bonification)
					sAge = sAge + (r.Length > 0 ? ageAdjustmentLineDelimiter + "+" : "") + "B";
			}

			return r + sAge;
		}
		/// <summary>
		/// GetName gives long names only; GetNameEx adds the explanations for Difference, Relative
		/// and Ratio.
		/// </summary>
		public static string GetName(FormulaType formula)
		{
			return GetName(formula, false, false, "");
		}
		public static string GetNameEx(FormulaType formula)
		{
			return GetName(formula, true, false, "");
		}
		public static string GetName(FormulaType formula, bool ageAdjustmentAsShortcut, string ageAdjustmentLineDelimiter)
		{
			return GetName(formula, false, ageAdjustmentAsShortcut, ageAdjustmentLineDelimiter);
		}
		/// <summary>
		/// Builds the same structure as GetShortcut but with " + " around the join, full names
		/// unless ageAdjustmentAsShortcut is set, and an explanation after Difference, Relative and
		/// Ratio when includeOtherInfo is set. Wilks with Foster and defaults gives "Wilks +
		/// Foster".
		/// </summary>
		public static string GetName(FormulaType formula, bool includeOtherInfo, bool ageAdjustmentAsShortcut, string ageAdjustmentLineDelimiter)
		{
			string r = "";
			if(ageAdjustmentLineDelimiter == null)
				ageAdjustmentLineDelimiter = "";
			bool hasAgeFormula = (formula & FormulaType.AgeMask) != FormulaType.None;

			switch(formula & FormulaType.BaseMask) {
				case FormulaType.IPF: r = "IPF Formula"; break;
				case FormulaType.Wilks: r = "Wilks"; break;
				case FormulaType.Peidi: r = "Peidi Score"; break;
				case FormulaType.Reshel: r = "Reshel"; break;
				case FormulaType.Glossbrenner: r = "Glossbrenner"; break;
				case FormulaType.SchwartzMalone: r = "Schwartz/Malone"; break;
				case FormulaType.Difference:
					// Difference and Ratio labels and their explanations come from
					// Properties.Messages rather than literals.
					r = Properties.Messages.Difference;
					if(includeOtherInfo)
						r += " (" + Properties.Messages.Lifted + " - " + Properties.Messages.BWDotted + ")";
					break;
				case FormulaType.AH: r = "A.H."; break;
				case FormulaType.Sinclair: r = "Sinclair"; break;
				case FormulaType.Relative:
					r = "Relative";
					if(includeOtherInfo)
						r += " (RELA)";
					break;
				case FormulaType.Ratio:
					r = Properties.Messages.Ratio;
					if(includeOtherInfo)
						r += " (" + Properties.Messages.Lifted + " / " + Properties.Messages.BWDotted + ")";
					break;
				case FormulaType.Allometry: r = "Allometry Scaling"; break;
				case FormulaType.Siff: r = "Siff"; break;
				case FormulaType.NASA: r = "NASA"; break;
			}

			string sAge = "";
			if(hasAgeFormula) {
				if((formula & FormulaType.Foster) == FormulaType.Foster)
					sAge = sAge + (r.Length > 0 ? ageAdjustmentLineDelimiter + " + " : "") + (ageAdjustmentAsShortcut ? "F" : "Foster");
				if((formula & FormulaType.McCullochOriginal) == FormulaType.McCullochOriginal)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + " + " : "" : "/") + (ageAdjustmentAsShortcut ? "MC" : "Mc'Culloch original");
				if((formula & FormulaType.McCullochRevised) == FormulaType.McCullochRevised)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + " + " : "" : "/") + (ageAdjustmentAsShortcut ? "MCr" : "Mc'Culloch revised");
				if((formula & FormulaType.SchwartzMasters) == FormulaType.SchwartzMasters)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + " + " : "" : "/") + (ageAdjustmentAsShortcut ? "SM" : "Schwartz Masters");
				if((formula & FormulaType.MaloneMeltzer) == FormulaType.MaloneMeltzer)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + " + " : "" : "/") + (ageAdjustmentAsShortcut ? "MM" : "Malone/Meltzer");
				if((formula & FormulaType.MeltzerFaber) == FormulaType.MeltzerFaber)
					sAge = sAge + (sAge.Length == 0 ? r.Length > 0 ? ageAdjustmentLineDelimiter + " + " : "" : "/") + (ageAdjustmentAsShortcut ? "MF" : "Meltzer/Faber");

				if((formula & FormulaType.Bonification) == FormulaType.Bonification)
					sAge = sAge + (r.Length > 0 ? ageAdjustmentLineDelimiter + " + " : "") + (ageAdjustmentAsShortcut ? "B" : "Bonifikace");
			}

			return r + sAge;
		}

		/// <summary>
		/// Matches variant IDs case-insensitively and returns the given variant unchanged when none
		/// matches; a value without base bits throws from GetFormula.
		/// </summary>
		public static string GetVariantName(FormulaType formula, string variant)
		{
			foreach(var v in GetVariants(formula)) {
				if(string.Compare(v.ID, variant, StringComparison.OrdinalIgnoreCase) == 0)
					return v.Name;
			}
			return variant;
		}
	}
}
