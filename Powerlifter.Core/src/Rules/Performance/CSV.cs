/*
 * Decides whether a lifted weight reaches a performance limit. It picks a dated limit table from
 * the competition date, then a group by division and sex, then a band by body weight, and compares
 * the weight with that band's limit. GetPerformanceClass picks one of the two dated table methods.
 * Each returns null unless the exercise is Weightlifting, tests its groups in order and takes the
 * first body-weight ceiling that fits. GetPerformanceByLimit turns that limit into a class, and
 * GetPerformanceClassName gives each class its label. The only shared state is the two read-only
 * cutoff dates.
 */
using System;
using Powerlifter.Types;

namespace Powerlifter.Rules.Performance
{
	public class CSV : PerformanceTables
	{
		/// <summary>
		/// Competitions on or after this date use the newer tables.
		/// </summary>
		private static readonly DateTime m_20170101 = new DateTime (2017, 1, 1);
		/// <summary>
		/// Lower bound for the older tables; earlier dates have no table at all.
		/// </summary>
		private static readonly DateTime m_20150101 = new DateTime (2015, 1, 1);

		public CSV ()
			: base ()
		{
		}

		/// <summary>
		/// A null date counts as current and gets the newest tables. Example: today = 2016-06-01
		/// fails the first test, passes the second and uses the 2015 tables. Any date before
		/// 2015-01-01 returns null. Only division, body weight, sex, exercise and lifted weight
		/// reach the table lookups.
		/// </summary>
		public override PerformanceClass? GetPerformanceClass (Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight, decimal liftedPoints, CompetitionFlags? flags, DateTime? today)
		{
			if (today == null || today >= m_20170101)
				return GetPerformanceClass_20170101 (division, bodyWeight, sex, exercise, liftedWeight);
			if (today >= m_20150101)
				return GetPerformanceClass_20150101 (division, bodyWeight, sex, exercise, liftedWeight);
			return null;
		}

		private PerformanceClass? GetPerformanceClass_20170101 (Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight)
		{
			// Every other exercise, including a null one, falls through to the null at the end.
			if (exercise == Exercise.Weightlifting) {
				// This group is tested before any sex check, so it applies to both sexes. The
				// null-conditional access makes a null division fail the test, and
				// short-circuiting keeps division.SubDivision from being read on null.
				if (division?.Category == DivisionCategory.SubJuniors && division.SubDivision == 2) {
					// Each ceiling is inclusive and the first match wins, so the tests must stay
					// in ascending order. Example: bodyWeight 50.5 passes 45 and 50, matches 56
					// and gets limit 90. A lift of 92 then yields Limit1, and a lift of 85 yields
					// null.
					if (bodyWeight <= 45)
						return GetPerformanceByLimit (liftedWeight, null, 75);
					if (bodyWeight <= 50)
						return GetPerformanceByLimit (liftedWeight, null, 82);
					if (bodyWeight <= 56)
						return GetPerformanceByLimit (liftedWeight, null, 90);
					if (bodyWeight <= 62)
						return GetPerformanceByLimit (liftedWeight, null, 97);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 104);
					if (bodyWeight <= 77)
						return GetPerformanceByLimit (liftedWeight, null, 110);
					if (bodyWeight <= 85)
						return GetPerformanceByLimit (liftedWeight, null, 116);
					return GetPerformanceByLimit (liftedWeight, null, 120);
				}
				// A null SubDivision compares unequal to 1 and also fails the >= 2 test below, so
				// such a male Juniors entry matches no male group.
				if (sex == Sex.Male && division?.Category == DivisionCategory.Juniors && division.SubDivision == 1) {
					if (bodyWeight <= 50)
						return GetPerformanceByLimit (liftedWeight, null, 122);
					if (bodyWeight <= 56)
						return GetPerformanceByLimit (liftedWeight, null, 135);
					if (bodyWeight <= 62)
						return GetPerformanceByLimit (liftedWeight, null, 145);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 155);
					if (bodyWeight <= 77)
						return GetPerformanceByLimit (liftedWeight, null, 165);
					if (bodyWeight <= 85)
						return GetPerformanceByLimit (liftedWeight, null, 175);
					if (bodyWeight <= 94)
						return GetPerformanceByLimit (liftedWeight, null, 183);
					return GetPerformanceByLimit (liftedWeight, null, 190);
				}
				// Any subdivision from 2 upward lands here, including 3.
				if (sex == Sex.Male && division?.Category == DivisionCategory.Juniors && division.SubDivision >= 2) {
					if (bodyWeight <= 56)
						return GetPerformanceByLimit (liftedWeight, null, 162);
					if (bodyWeight <= 62)
						return GetPerformanceByLimit (liftedWeight, null, 175);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 187);
					if (bodyWeight <= 77)
						return GetPerformanceByLimit (liftedWeight, null, 200);
					if (bodyWeight <= 85)
						return GetPerformanceByLimit (liftedWeight, null, 210);
					if (bodyWeight <= 94)
						return GetPerformanceByLimit (liftedWeight, null, 220);
					if (bodyWeight <= 105)
						return GetPerformanceByLimit (liftedWeight, null, 230);
					return GetPerformanceByLimit (liftedWeight, null, 235);
				}
				// A missing division is treated as Open for men.
				if (sex == Sex.Male && (division == null || division.Category == DivisionCategory.Open)) {
					if (bodyWeight <= 56)
						return GetPerformanceByLimit (liftedWeight, null, 195);
					if (bodyWeight <= 62)
						return GetPerformanceByLimit (liftedWeight, null, 210);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 225);
					if (bodyWeight <= 77)
						return GetPerformanceByLimit (liftedWeight, null, 240);
					if (bodyWeight <= 85)
						return GetPerformanceByLimit (liftedWeight, null, 252);
					if (bodyWeight <= 94)
						return GetPerformanceByLimit (liftedWeight, null, 265);
					if (bodyWeight <= 105)
						return GetPerformanceByLimit (liftedWeight, null, 275);
					return GetPerformanceByLimit (liftedWeight, null, 285);
				}
				// CompareTo on a null SubDivision gives null, and null <= 0 is false, so only a
				// set subdivision of 2 or below qualifies. Juniors subdivision 3 therefore skips
				// this group and reaches the Open table below, which is why this test comes first.
				if (sex == Sex.Female && division?.Category == DivisionCategory.Juniors && division.SubDivision?.CompareTo (2) <= 0) {
					if (bodyWeight <= 44)
						return GetPerformanceByLimit (liftedWeight, null, 62);
					if (bodyWeight <= 48)
						return GetPerformanceByLimit (liftedWeight, null, 67);
					if (bodyWeight <= 53)
						return GetPerformanceByLimit (liftedWeight, null, 72);
					if (bodyWeight <= 58)
						return GetPerformanceByLimit (liftedWeight, null, 76);
					if (bodyWeight <= 63)
						return GetPerformanceByLimit (liftedWeight, null, 80);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 84);
					if (bodyWeight <= 75)
						return GetPerformanceByLimit (liftedWeight, null, 88);
					// By this point bodyWeight is above 75, so the second clause sends every
					// heavier subdivision-1 lifter to limit 95. Example: at 95 kg, subdivision 1
					// gets 95 and subdivision 2 gets 100.
					if (bodyWeight <= 90 || (bodyWeight >= 75 && division.SubDivision == 1))
						return GetPerformanceByLimit (liftedWeight, null, 95);
					return GetPerformanceByLimit (liftedWeight, null, 100);
				}
				// Women with no division, an Open division or Juniors subdivision 3 share this
				// table.
				if (sex == Sex.Female &&
					(division == null || division.Category == DivisionCategory.Open ||
						(division.Category == DivisionCategory.Juniors && division.SubDivision == 3))) {
					if (bodyWeight <= 48)
						return GetPerformanceByLimit (liftedWeight, null, 95);
					if (bodyWeight <= 53)
						return GetPerformanceByLimit (liftedWeight, null, 102);
					if (bodyWeight <= 58)
						return GetPerformanceByLimit (liftedWeight, null, 108);
					if (bodyWeight <= 63)
						return GetPerformanceByLimit (liftedWeight, null, 114);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 120);
					if (bodyWeight <= 75)
						return GetPerformanceByLimit (liftedWeight, null, 125);
					if (bodyWeight <= 90)
						return GetPerformanceByLimit (liftedWeight, null, 135);
					return GetPerformanceByLimit (liftedWeight, null, 140);
				}
			}
			// Reached when no group matches. Examples are a SubJuniors division other than
			// subdivision 2, a male Juniors entry without a subdivision, or a Sex value other than
			// Male or Female outside SubJuniors 2.
			return null;
		}

		/// <summary>
		/// Same group order and matching rules as the newer tables, with different values. The
		/// SubJuniors table adds a 40 kg band and its top band covers everything above 77. The
		/// women's Open table has no 90 kg band, so everything above 75 gets 125.
		/// </summary>
		private PerformanceClass? GetPerformanceClass_20150101 (Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight)
		{
			if (exercise == Exercise.Weightlifting) {
				if (division?.Category == DivisionCategory.SubJuniors && division.SubDivision == 2) {
					if (bodyWeight <= 40)
						return GetPerformanceByLimit (liftedWeight, null, 65);
					if (bodyWeight <= 45)
						return GetPerformanceByLimit (liftedWeight, null, 75);
					if (bodyWeight <= 50)
						return GetPerformanceByLimit (liftedWeight, null, 80);
					if (bodyWeight <= 56)
						return GetPerformanceByLimit (liftedWeight, null, 90);
					if (bodyWeight <= 62)
						return GetPerformanceByLimit (liftedWeight, null, 97);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 105);
					if (bodyWeight <= 77)
						return GetPerformanceByLimit (liftedWeight, null, 110);
					return GetPerformanceByLimit (liftedWeight, null, 117);
				}
				if (sex == Sex.Male && division?.Category == DivisionCategory.Juniors && division.SubDivision == 1) {
					if (bodyWeight <= 50)
						return GetPerformanceByLimit (liftedWeight, null, 122);
					if (bodyWeight <= 56)
						return GetPerformanceByLimit (liftedWeight, null, 135);
					if (bodyWeight <= 62)
						return GetPerformanceByLimit (liftedWeight, null, 145);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 155);
					if (bodyWeight <= 77)
						return GetPerformanceByLimit (liftedWeight, null, 165);
					if (bodyWeight <= 85)
						return GetPerformanceByLimit (liftedWeight, null, 175);
					if (bodyWeight <= 94)
						return GetPerformanceByLimit (liftedWeight, null, 185);
					return GetPerformanceByLimit (liftedWeight, null, 192);
				}
				if (sex == Sex.Male && division?.Category == DivisionCategory.Juniors && division.SubDivision >= 2) {
					if (bodyWeight <= 56)
						return GetPerformanceByLimit (liftedWeight, null, 153);
					if (bodyWeight <= 62)
						return GetPerformanceByLimit (liftedWeight, null, 170);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 182);
					if (bodyWeight <= 77)
						return GetPerformanceByLimit (liftedWeight, null, 195);
					if (bodyWeight <= 85)
						return GetPerformanceByLimit (liftedWeight, null, 205);
					if (bodyWeight <= 94)
						return GetPerformanceByLimit (liftedWeight, null, 215);
					if (bodyWeight <= 105)
						return GetPerformanceByLimit (liftedWeight, null, 225);
					return GetPerformanceByLimit (liftedWeight, null, 230);
				}
				if (sex == Sex.Male && (division == null || division.Category == DivisionCategory.Open)) {
					if (bodyWeight <= 56)
						return GetPerformanceByLimit (liftedWeight, null, 192);
					if (bodyWeight <= 62)
						return GetPerformanceByLimit (liftedWeight, null, 207);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 223);
					if (bodyWeight <= 77)
						return GetPerformanceByLimit (liftedWeight, null, 238);
					if (bodyWeight <= 85)
						return GetPerformanceByLimit (liftedWeight, null, 250);
					if (bodyWeight <= 94)
						return GetPerformanceByLimit (liftedWeight, null, 262);
					if (bodyWeight <= 105)
						return GetPerformanceByLimit (liftedWeight, null, 275);
					return GetPerformanceByLimit (liftedWeight, null, 285);
				}
				// Only a set subdivision of 2 or below matches, for the same null reason as in the
				// newer tables.
				if (sex == Sex.Female && division?.Category == DivisionCategory.Juniors && division.SubDivision?.CompareTo (2) <= 0) {
					if (bodyWeight <= 44)
						return GetPerformanceByLimit (liftedWeight, null, 60);
					if (bodyWeight <= 48)
						return GetPerformanceByLimit (liftedWeight, null, 65);
					if (bodyWeight <= 53)
						return GetPerformanceByLimit (liftedWeight, null, 70);
					if (bodyWeight <= 58)
						return GetPerformanceByLimit (liftedWeight, null, 75);
					if (bodyWeight <= 63)
						return GetPerformanceByLimit (liftedWeight, null, 80);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 84);
					// Here bodyWeight is already above 69, so subdivision 1 gets 88 at any heavier
					// weight. Other subdivisions get 88 up to 75 and 93 above it.
					if (bodyWeight <= 75 || (bodyWeight >= 69 && division.SubDivision == 1))
						return GetPerformanceByLimit (liftedWeight, null, 88);
					return GetPerformanceByLimit (liftedWeight, null, 93);
				}
				if (sex == Sex.Female &&
					(division == null || division.Category == DivisionCategory.Open ||
						(division.Category == DivisionCategory.Juniors && division.SubDivision == 3))) {
					if (bodyWeight <= 48)
						return GetPerformanceByLimit (liftedWeight, null, 85);
					if (bodyWeight <= 53)
						return GetPerformanceByLimit (liftedWeight, null, 92);
					if (bodyWeight <= 58)
						return GetPerformanceByLimit (liftedWeight, null, 100);
					if (bodyWeight <= 63)
						return GetPerformanceByLimit (liftedWeight, null, 105);
					if (bodyWeight <= 69)
						return GetPerformanceByLimit (liftedWeight, null, 110);
					if (bodyWeight <= 75)
						return GetPerformanceByLimit (liftedWeight, null, 117);
					return GetPerformanceByLimit (liftedWeight, null, 125);
				}
			}
			return null;
		}

		/// <summary>
		/// The decimal weight is cast to double before each comparison, and a limit that is exactly
		/// met counts as reached. Example: liftedWeight 95.0 against national 95 gives Limit1. The
		/// scm limit is tested first, so it outranks national when both are met. Every table in
		/// this class passes null for scm, so these tables only ever produce Limit1 or null.
		/// </summary>
		private PerformanceClass? GetPerformanceByLimit (decimal liftedWeight, double? scm, double? national)
		{
			if (scm != null && (double)liftedWeight >= scm)
				return PerformanceClass.Limit2;
			if (national != null && (double)liftedWeight >= national)
				return PerformanceClass.Limit1;
			return null;
		}

		/// <summary>
		/// Gives display labels for the two limit classes; any other value falls back to its enum
		/// name.
		/// </summary>
		public override string GetPerformanceClassName (PerformanceClass pc)
		{
			switch (pc) {
				case PerformanceClass.Limit1:
					return "MČR";
				case PerformanceClass.Limit2:
					return "SCM";
				default:
					return pc.ToString ();
			}
		}
	}
}
