/*
 * Assigns a performance class to a lift result from fixed tables keyed by sex, division,
 * bodyweight and exercise. The public GetPerformanceClass first reads the raw flag. It then
 * compares the given day with m_20180101 to choose one of two private table sets. The newer set
 * passes both the lifted weight and the lifted points to GetPerformanceByLimit, which tests a
 * points limit and a weight limit. The older set passes four weight thresholds to the inherited
 * GetPerformanceClass overload. GetPerformanceClassName turns the two limit classes into short
 * labels, and the only shared state is the static cutoff field.
 */
using System;
using Powerlifter.Types;

namespace Powerlifter.Rules.Performance
{
	/// <summary>
	/// The table set plugs into PerformanceTables through two overrides. All limits are literals
	/// inside the branch chains below. Changing one means editing the matching row in the right
	/// era, raw or equipped block, sex, division category and exercise branch.
	/// </summary>
	public class SAFKST : PerformanceTables
	{
		public SAFKST()
		{
		}

		/// <summary>
		/// This is the cutoff between the two table sets. A day equal to it already uses the newer
		/// tables, because the test in GetPerformanceClass is &gt;=. The field is static readonly,
		/// so it is created once per type and never changes.
		/// </summary>
		private static readonly DateTime m_20180101 = new DateTime(2018, 1, 1);

		/// <summary>
		/// Only flags and today affect which table set is used. Division, bodyWeight, sex and
		/// exercise pick the row inside that set. The result is null when no row applies, when a
		/// Masters subdivision is out of range, or when no limit is reached.
		/// </summary>
		public override PerformanceClass? GetPerformanceClass(
			Division division,
			decimal bodyWeight,
			Sex sex,
			Exercise? exercise,
			decimal liftedWeight,
			decimal liftedPoints,
			CompetitionFlags? flags,
			DateTime? today)
		{
			// When flags is null, the lifted & operator yields null and the comparison with Raw is
			// false, so a missing flag set counts as equipped. Comparing against Raw rather than
			// against zero keeps the test true when other flags are set alongside Raw.
			var isRaw = (flags & CompetitionFlags.Raw) == CompetitionFlags.Raw;

			// A null day selects the newer tables, so callers that pass no date get those rules. A
			// day one tick before m_20180101 goes to the older tables, while the cutoff day itself
			// goes to the newer ones.
			if (today == null || today >= m_20180101)
			{
				// Named arguments keep the three decimal inputs (bodyWeight, liftedWeight and
				// liftedPoints) from being swapped silently if the parameter order changes.
				return GetPerformanceClass_20180101(
					division: division,
					bodyWeight: bodyWeight,
					sex: sex,
					exercise: exercise,
					liftedWeight: liftedWeight,
					liftedPoints: liftedPoints,
					isRaw: isRaw
				);
			}

			// The older table set has no points parameter. On this path liftedPoints is dropped
			// and only the lifted weight is compared.
			return GetPerformanceClass_20110101(
				division: division,
				bodyWeight: bodyWeight,
				sex: sex,
				exercise: exercise,
				liftedWeight: liftedWeight,
				isRaw: isRaw
			);
		}

		/// <summary>
		/// Each branch tests sex, division category and exercise, and the first branch that matches
		/// always returns. Order therefore matters: the SubJuniors, Juniors and Masters branches
		/// must stay above the sex-and-exercise catch-all, which takes every other division,
		/// including a null one. Inside a branch, the bodyweight tests are inclusive upper bounds
		/// read from lightest to heaviest. The last return covers everything heavier. Every row
		/// passes a points limit and a weight limit, or null, to GetPerformanceByLimit.
		/// </summary>
		private PerformanceClass? GetPerformanceClass_20180101(
			Division division,
			decimal bodyWeight,
			Sex sex,
			Exercise? exercise,
			decimal liftedWeight,
			decimal liftedPoints,
			bool isRaw)
		{
			// A null exercise is treated as the full three-lift event. Any exercise other than
			// Powerlifting or Benchpress matches no branch and reaches the final return null.
			var is_exercise_3lift = exercise == null || exercise == Exercise.Powerlifting;

			// Raw and equipped results use two copies of the same branch sequence, each with its
			// own limit literals. Keep both copies in step when adding a category or a weight row.
			if (isRaw)
			{
				// Checking division != null before Category keeps a null division from throwing
				// here. Such a result then drops through to the male three-lift catch-all further
				// down.
				if (sex == Sex.Male && division != null && division.Category == DivisionCategory.SubJuniors && is_exercise_3lift)
				{
					// A bodyWeight of exactly 53.0 takes this row because the test is <=, and
					// 53.01 moves to the next row. The 360 points limit is the same in every row
					// of this branch; only the weight limit changes with bodyweight.
					if (bodyWeight <= 53.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 130.00);
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 170.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 185.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 210.00);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 240.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 265.00);
					if (bodyWeight <= 105.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 285.00);
					// Anything above 105 lands here with no upper bound. Any heavier bodyweight,
					// however large, gets this top row's weight limit.
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 310.00);
				}

				// This branch has the same shape as the sub-junior one but different literals. A
				// sub-junior division never reaches it, because the branch above always returns.
				if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Juniors && is_exercise_3lift)
				{
					if (bodyWeight <= 53.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, 160.00);
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, 220.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, 310.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, 335.00);
					// Half-kilogram limits such as 372.5 are passed as doubles.
					// GetPerformanceByLimit compares them with the decimal lifted weight after
					// casting it to double.
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, 372.5);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, 425.00);
					if (bodyWeight <= 105.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, 460.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, 487.5);
				}

				// Masters rows are chosen by SubDivision, not by bodyweight. They pass null as the
				// weight limit, so only the points limit can produce a class here.
				if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && is_exercise_3lift)
				{
					// The >= test folds every subdivision from 4 upward into one row. For example,
					// SubDivision 6 gets the 260 points limit, the same as SubDivision 4.
					if (division.SubDivision >= 4)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 260.00, null);
					if (division.SubDivision == 3)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 300.00, null);
					if (division.SubDivision == 2)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 340.00, null);
					if (division.SubDivision == 1)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 380.00, null);

					// A Masters division with SubDivision 0 or below gets no class. It does not
					// fall through to the catch-all, because this return ends the method.
					return null;
				}

				// This is the catch-all for male three-lift results whose division is null or any
				// category not handled above. The table starts at 59, so lighter lifters share the
				// 59 row. Example: raw, bodyWeight 80, liftedWeight 410, liftedPoints 300 selects
				// the 83 row. The points fall short of 440 but the weight reaches 400, so the
				// result is Limit1.
				if (sex == Sex.Male && is_exercise_3lift)
				{
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 310.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 335.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 355.00);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 400.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 440.00);
					if (bodyWeight <= 105.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 530.00);
					if (bodyWeight <= 120.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 567.5);
					// Above 120 the weight limit becomes 595. The points limit stays at 440 for
					// every bodyweight in this branch.
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 595.00);
				}

				// The bench-press branches follow the same pattern as the three-lift ones:
				// category tables first, then Masters by subdivision, then a catch-all. This
				// sub-junior bench table has no 105 row, so everything over 93 shares the last
				// limit.
				if (sex == Sex.Male && division != (Division)null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 53.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, 32.5);
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, 40.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, 50.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, 57.5);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, 65.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, 72.5);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, 80.00);
				}

				// The junior bench table also ends its bodyweight tests at 93. Juniors heavier
				// than that all compare against the 95 weight limit.
				if (sex == Sex.Male && division != (Division)null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 53.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 40.00);
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 47.5);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 57.5);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 65.00);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 80.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 87.5);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 95.00);
				}

				// Example: SubDivision 2 with liftedPoints 95 passes the 90 limit and gets Limit2.
				// With 85 points the result is null, because there is no weight limit to fall back
				// on.
				if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && exercise == Exercise.Benchpress)
				{
					if (division.SubDivision >= 4)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 60.00, null);
					if (division.SubDivision == 3)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 70.00, null);
					if (division.SubDivision == 2)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, null);
					if (division.SubDivision == 1)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, null);

					return null;
				}

				// 59.0, 66.0, 74.0, 83.0, 93.0, 105, 120+ 
				if (sex == Sex.Male && exercise == Exercise.Benchpress)
				{
					// This is the male bench catch-all for a null division or any category not
					// handled above. Example: bodyWeight 100 and liftedWeight 130 select the 105
					// row and meet its 130 limit, giving Limit1 unless the points reach 120 first.
					if (bodyWeight <= 59.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 87.5);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 95.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 105.00);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 112.5);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 120.00);
					if (bodyWeight <= 105.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 130.00);
					// Every male bench lifter over 105 falls in this single row, so there is no
					// separate 120 split for bench.
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 145.00);
				}

				// The female tables use their own bodyweight bounds, starting at 43. This
				// sub-junior three-lift table stops at 72, so anything heavier takes the 195
				// weight limit.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.SubJuniors && is_exercise_3lift)
				{
					if (bodyWeight <= 43.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 330.00, 87.5);
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 330.00, 105.00);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 330.00, 115.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 330.00, 125.00);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 330.00, 132.5);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 330.00, 177.5);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 330.00, 195.00);
				}

				// The female junior three-lift table adds an 84 row. Lifters above 84 share the
				// last row.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Juniors && is_exercise_3lift)
				{
					if (bodyWeight <= 43.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 350.00, 240.00);
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 350.00, 247.5);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 350.00, 265.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 350.00, 280.00);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 350.00, 320.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 350.00, 327.5);
					if (bodyWeight <= 84.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 350.00, 360.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 350.00, 367.5);
				}

				// Masters rows work as in the male branch but with lower points limits.
				// SubDivision 0 or below again returns null instead of reaching the female
				// catch-all.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Masters && is_exercise_3lift)
				{
					if (division.SubDivision >= 4)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 200.00, null);
					if (division.SubDivision == 3)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 250.00, null);
					if (division.SubDivision == 2)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 300.00, null);
					if (division.SubDivision == 1)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 330.00, null);

					return null;
				}

				// 47.0, 52.0, 57.0, 63.0, 72.0, 84.0, 84.0+
				if (sex == Sex.Female && is_exercise_3lift)
				{
					// This is the female three-lift catch-all for a null division or any other
					// category. Lighter lifters share the 47 row. Example: bodyWeight 60,
					// liftedWeight 380, liftedPoints 400 selects the 63 row; the weight passes
					// 375, giving Limit1.
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 290.00);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 320.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 330.00);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 375.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 380.00);
					if (bodyWeight <= 84.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 410.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 425.00);
				}

				// This table's first bound is 52, so every sub-junior bench lifter at or below 52,
				// even at 43, compares against the 25 weight limit.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 60.00, 25.0);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 60.00, 27.5);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 60.00, 30.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 60.00, 32.5);
					if (bodyWeight <= 84.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 60.00, 35.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 60.00, 37.5);
				}

				// The junior bench table runs from 43 to 72. Everything heavier, including the 84
				// class used by the three-lift tables, shares the 40 limit.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 43.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 25.0);
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 27.5);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 30.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 32.5);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 35.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 37.5);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 40.00);
				}

				// Points decide alone here as well. With SubDivision 3 a lift needs 40 points, and
				// any weight without those points gives null.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Masters && exercise == Exercise.Benchpress)
				{
					if (division.SubDivision >= 4)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 30.00, null);
					if (division.SubDivision == 3)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 40.00, null);
					if (division.SubDivision == 2)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 60.00, null);
					if (division.SubDivision == 1)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 70.00, null);

					return null;
				}

				// 47.0, 52.0, 57.0, 63.0, 72.0, 72+
				if (sex == Sex.Female && exercise == Exercise.Benchpress)
				{
					// This is the female bench catch-all. Bodyweights over 72 share the 40 weight
					// limit, and the points limit is 100 in every row.
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 27.5);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 30.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 32.5);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 35.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 37.5);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 40.00);
				}
			}
			else
			{
				// Equipped results come here, including calls whose flags were null. The branch
				// order below repeats the raw block, so the same ordering rules apply.
				if (sex == Sex.Male && division != null && division.Category == DivisionCategory.SubJuniors && is_exercise_3lift)
				{
					if (bodyWeight <= 53.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 380.00, 150.00);
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 380.00, 190.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 380.00, 210.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 380.00, 240.00);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 380.00, 270.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 380.00, 300.00);
					if (bodyWeight <= 105.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 380.00, 320.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 380.00, 350.00);
				}

				// The equipped junior three-lift limits are reached only when the division is
				// Juniors. Sub-juniors were already handled by the branch above.
				if (sex == Sex.Male && division != (Division)null && division.Category == DivisionCategory.Juniors && is_exercise_3lift)
				{
					if (bodyWeight <= 53.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 450.00, 180.00);
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 450.00, 250.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 450.00, 350.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 450.00, 380.00);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 450.00, 420.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 450.00, 480.00);
					if (bodyWeight <= 105.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 450.00, 520.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 450.00, 550.00);
				}

				// Equipped Masters limits rise from 300 points at SubDivision 4 and above to 440
				// at SubDivision 1. Unmatched subdivisions return null.
				if (sex == Sex.Male && division != (Division)null && division.Category == DivisionCategory.Masters && is_exercise_3lift)
				{
					if (division.SubDivision >= 4)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 300.00, null);
					if (division.SubDivision == 3)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 320.00, null);
					if (division.SubDivision == 2)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, null);
					if (division.SubDivision == 1)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, null);

					return null;
				}

				// This is the equipped male three-lift catch-all. Example: bodyWeight 110,
				// liftedWeight 620, liftedPoints 500 selects the 120 row. The points miss 515 and
				// the weight misses 640, so the result is null.
				if (sex == Sex.Male && is_exercise_3lift)
				{
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 515.00, 350.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 515.00, 380.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 515.00, 400.00);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 515.00, 450.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 515.00, 500.00);
					if (bodyWeight <= 105.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 515.00, 600.00);
					if (bodyWeight <= 120.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 515.00, 640.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 515.00, 670.00);
				}

				// The equipped sub-junior bench table mirrors the raw one: there is no 105 row,
				// and everything over 93 uses the 100 limit.
				if (sex == Sex.Male && division != (Division)null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 53.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 40.0);
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 50.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 60.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 70.0);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 80.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 90.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, 100.00);
				}

				// Everything over 93 uses the 120 weight limit in this junior bench table.
				if (sex == Sex.Male && division != (Division)null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 53.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 130.00, 50.00);
					if (bodyWeight <= 59.00m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 130.00, 60.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 130.00, 70.0);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 130.00, 80.00);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 130.00, 100.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 130.00, 110.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 130.00, 120.00);
				}

				// The equipped Masters bench points limits for SubDivision 1 to 4 and above are
				// 125, 110, 90 and 70.
				if (sex == Sex.Male && division != (Division)null && division.Category == DivisionCategory.Masters && exercise == Exercise.Benchpress)
				{
					if (division.SubDivision >= 4)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 70.00, null);
					if (division.SubDivision == 3)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, null);
					if (division.SubDivision == 2)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 110.00, null);
					if (division.SubDivision == 1)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 125.00, null);

					return null;
				}
				// This is the equipped male bench catch-all. Example: bodyWeight 93.0 takes the 93
				// row with a 150 weight limit, while 93.5 moves to the 105 row and needs 160.
				if (sex == Sex.Male && exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 59.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 150.00, 110.00);
					if (bodyWeight <= 66.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 150.00, 120.00);
					if (bodyWeight <= 74.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 150.00, 130.00);
					if (bodyWeight <= 83.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 150.00, 140.00);
					if (bodyWeight <= 93.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 150.00, 150.00);
					if (bodyWeight <= 105.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 150.00, 160.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 150.00, 180.00);
				}

				// The equipped female sub-junior three-lift table has no 84 row. Every lifter over
				// 72 compares against 220.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.SubJuniors && is_exercise_3lift)
				{
					if (bodyWeight <= 43.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 100.0);
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 120.00);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 130.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 140.00);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 150.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 200.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 360.00, 220.00);
				}

				// Rows run from 43 to 84, with lifters over 84 sharing the 415 limit. The points
				// limit is 410 in every row.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Juniors && is_exercise_3lift)
				{
					if (bodyWeight <= 43.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 410.00, 270.00);
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 410.00, 280.00);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 410.00, 300.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 410.00, 320.00);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 410.00, 360.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 410.00, 370.00);
					if (bodyWeight <= 84.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 410.00, 405.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 410.00, 415.00);
				}

				// The equipped female Masters points limits are 400, 340, 300 and 250, from
				// SubDivision 1 to 4 and above.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Masters && is_exercise_3lift)
				{
					if (division.SubDivision >= 4)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 250.00, null);
					if (division.SubDivision == 3)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 300.00, null);
					if (division.SubDivision == 2)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 340.00, null);
					if (division.SubDivision == 1)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 400.00, null);

					return null;
				}

				// This is the equipped female three-lift catch-all. Its rows and limits match the
				// raw catch-all literal for literal, so a change to one block does not carry over
				// to the other.
				if (sex == Sex.Female && is_exercise_3lift)
				{
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 290.00);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 320.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 330.00);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 375.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 380.00);
					if (bodyWeight <= 84.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 410.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 440.00, 425.00);
				}

				// Unlike the raw sub-junior bench table, this one starts at 43 and includes an 84
				// row.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 43.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 25.0);
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 27.5);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 30.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 32.5);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 35.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 40.00);
					if (bodyWeight <= 84.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 42.5);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, 45.00);
				}

				// This equipped junior bench table has no 84 row. Lifters over 72 share the 50
				// weight limit.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 43.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 30.00);
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 32.5);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 35.00);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 37.5);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 40.00);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 45.00);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 100.00, 50.00);
				}

				// The equipped female Masters bench table is chosen by subdivision only. Points
				// must reach 90, 80, 60 or 40 depending on SubDivision.
				if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Masters && exercise == Exercise.Benchpress)
				{
					if (division.SubDivision >= 4)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 40.00, null);
					if (division.SubDivision == 3)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 60.00, null);
					if (division.SubDivision == 2)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 80.00, null);
					if (division.SubDivision == 1)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 90.00, null);

					return null;
				}

				// 47.0, 52.0, 57.0, 63.0, 72.0, 72+
				if (sex == Sex.Female && exercise == Exercise.Benchpress)
				{
					// This is the equipped female bench catch-all, with a 120 points limit in
					// every row. Lifters over 72 share the 50 weight limit.
					if (bodyWeight <= 47.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 35.0);
					if (bodyWeight <= 52.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 37.5);
					if (bodyWeight <= 57.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 40.00);
					if (bodyWeight <= 63.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 42.5);
					if (bodyWeight <= 72.0m)
						return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 47.5);
					return GetPerformanceByLimit(liftedWeight, liftedPoints, 120.00, 50.00);
				}
			}

			// This line is reached only when no branch matched. That happens for a sex value other
			// than Male or Female, or an exercise other than null, Powerlifting or Benchpress.
			return null;
		}

		/// <summary>
		/// These are the older tables. Each row passes the lifted weight, a null second argument
		/// and four weight thresholds, listed from highest to lowest, to the inherited
		/// GetPerformanceClass overload. PerformanceTables decides how those thresholds map to
		/// classes, and liftedPoints plays no part.
		/// </summary>
		private PerformanceClass? GetPerformanceClass_20110101(
			Division division,
			decimal bodyWeight,
			Sex sex,
			Exercise? exercise,
			decimal liftedWeight,
			bool isRaw)
		{
			// Raw results on this path always get null, whatever the lifted weight, because the
			// older tables hold equipped limits only.
			if (isRaw == true)
				return null;

			// As in the newer tables, a null exercise counts as three-lift. Unknown exercises
			// reach the final null.
			var is_exercise_3lift = exercise == null || exercise == Exercise.Powerlifting;

			// Unlike the newer set, these sub-junior tables go up to 120, with one more row above
			// that.
			if (sex == Sex.Male && division != null && division.Category == DivisionCategory.SubJuniors && is_exercise_3lift)
			{
				// Example: bodyWeight 50 and liftedWeight 300 select this row. The thresholds 350,
				// 330, 280 and 230 are then handed to the base overload together with the 300.
				if (bodyWeight <= 53.0m)
					return GetPerformanceClass(liftedWeight, null, 350, 330, 280, 230);
				if (bodyWeight <= 59.00m)
					return GetPerformanceClass(liftedWeight, null, 400, 380, 330, 270);
				if (bodyWeight <= 66.0m)
					return GetPerformanceClass(liftedWeight, null, 520, 490, 420, 360);
				if (bodyWeight <= 74.0m)
					return GetPerformanceClass(liftedWeight, null, 600, 565, 480, 390);
				if (bodyWeight <= 83.0m)
					return GetPerformanceClass(liftedWeight, null, 630, 570, 490, 400);
				if (bodyWeight <= 93.0m)
					return GetPerformanceClass(liftedWeight, null, 660, 600, 510, 420);
				if (bodyWeight <= 105.0m)
					return GetPerformanceClass(liftedWeight, null, 700, 620, 530, 450);
				if (bodyWeight <= 120.0m)
					return GetPerformanceClass(liftedWeight, null, 730, 650, 550, 500);
				return GetPerformanceClass(liftedWeight, null, 740, 660, 650, 510);
			}
			// A sub-junior division never reaches this branch, because the branch above always
			// returns for it.
			if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Juniors && is_exercise_3lift)
			{
				if (bodyWeight <= 53.0m)
					return GetPerformanceClass(liftedWeight, null, 400, 380, 325, 270);
				if (bodyWeight <= 59.00m)
					return GetPerformanceClass(liftedWeight, null, 450, 430, 380, 325);
				if (bodyWeight <= 66.0m)
					return GetPerformanceClass(liftedWeight, null, 580, 550, 480, 410);
				if (bodyWeight <= 74.0m)
					return GetPerformanceClass(liftedWeight, null, 660, 625, 540, 450);
				if (bodyWeight <= 83.0m)
					return GetPerformanceClass(liftedWeight, null, 690, 625, 600, 520);
				if (bodyWeight <= 93.0m)
					return GetPerformanceClass(liftedWeight, null, 720, 685, 600, 520);
				if (bodyWeight <= 105.0m)
					return GetPerformanceClass(liftedWeight, null, 740, 705, 630, 550);
				if (bodyWeight <= 120.0m)
					return GetPerformanceClass(liftedWeight, null, 780, 740, 655, 570);
				return GetPerformanceClass(liftedWeight, null, 790, 750, 665, 580);
			}
			// The catch-all here requires a null or Open division. A Masters division, or any
			// other category, matches no male branch and ends at the final null.
			if (sex == Sex.Male && (division == null || division.Category == DivisionCategory.Open) && is_exercise_3lift)
			{
				if (bodyWeight <= 59.00m)
					return GetPerformanceClass(liftedWeight, null, 530, 505, 440, 380);
				if (bodyWeight <= 66.0m)
					return GetPerformanceClass(liftedWeight, null, 630, 600, 530, 460);
				if (bodyWeight <= 74.0m)
					return GetPerformanceClass(liftedWeight, null, 720, 685, 600, 510);
				if (bodyWeight <= 83.0m)
					return GetPerformanceClass(liftedWeight, null, 750, 715, 640, 570);
				if (bodyWeight <= 93.0m)
					return GetPerformanceClass(liftedWeight, null, 795, 755, 680, 600);
				if (bodyWeight <= 105.0m)
					return GetPerformanceClass(liftedWeight, null, 850, 800, 710, 620);
				if (bodyWeight <= 120.0m)
					return GetPerformanceClass(liftedWeight, null, 900, 855, 760, 670);
				return GetPerformanceClass(liftedWeight, null, 910, 865, 770, 680);
			}
			// The older male bench tables keep nine rows, up to 120 and above, unlike the
			// seven-row tables of the newer set.
			if (sex == Sex.Male && division != null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
			{
				if (bodyWeight <= 53.0m)
					return GetPerformanceClass(liftedWeight, null, 90, 80, 70, 60);
				if (bodyWeight <= 59.00m)
					return GetPerformanceClass(liftedWeight, null, 105, 90, 80, 70);
				if (bodyWeight <= 66.0m)
					return GetPerformanceClass(liftedWeight, null, 125, 105, 90, 80);
				if (bodyWeight <= 74.0m)
					return GetPerformanceClass(liftedWeight, null, 140, 120, 105, 90);
				if (bodyWeight <= 83.0m)
					return GetPerformanceClass(liftedWeight, null, 160, 140, 120, 100);
				if (bodyWeight <= 93.0m)
					return GetPerformanceClass(liftedWeight, null, 175, 160, 140, 120);
				if (bodyWeight <= 105.0m)
					return GetPerformanceClass(liftedWeight, null, 185, 170, 150, 130);
				if (bodyWeight <= 120.0m)
					return GetPerformanceClass(liftedWeight, null, 195, 180, 160, 140);
				return GetPerformanceClass(liftedWeight, null, 200, 190, 170, 150);
			}
			if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
			{
				if (bodyWeight <= 53.0m)
					return GetPerformanceClass(liftedWeight, null, 105, 95, 85, 80);
				if (bodyWeight <= 59.00m)
					return GetPerformanceClass(liftedWeight, null, 120, 110, 100, 90);
				if (bodyWeight <= 66.0m)
					return GetPerformanceClass(liftedWeight, null, 145, 135, 125, 110);
				if (bodyWeight <= 74.0m)
					return GetPerformanceClass(liftedWeight, null, 160, 145, 130, 120);
				if (bodyWeight <= 83.0m)
					return GetPerformanceClass(liftedWeight, null, 175, 155, 140, 130);
				if (bodyWeight <= 93.0m)
					return GetPerformanceClass(liftedWeight, null, 190, 175, 150, 140);
				if (bodyWeight <= 105.0m)
					return GetPerformanceClass(liftedWeight, null, 200, 180, 160, 150);
				if (bodyWeight <= 120.0m)
					return GetPerformanceClass(liftedWeight, null, 210, 190, 170, 160);
				return GetPerformanceClass(liftedWeight, null, 215, 200, 185, 170);
			}
			// Half-kilogram thresholds such as 132.5 and 222.5 are passed directly to the base
			// overload alongside whole numbers.
			if (sex == Sex.Male && (division == null || division.Category == DivisionCategory.Open) && exercise == Exercise.Benchpress)
			{
				if (bodyWeight <= 59.00m)
					return GetPerformanceClass(liftedWeight, null, 140, 132.5, 115, 100);
				if (bodyWeight <= 66.0m)
					return GetPerformanceClass(liftedWeight, null, 160, 152.5, 135, 120);
				if (bodyWeight <= 74.0m)
					return GetPerformanceClass(liftedWeight, null, 180, 170, 150, 130);
				if (bodyWeight <= 83.0m)
					return GetPerformanceClass(liftedWeight, null, 200, 190, 165, 140);
				if (bodyWeight <= 93.0m)
					return GetPerformanceClass(liftedWeight, null, 210, 200, 175, 150);
				if (bodyWeight <= 105.0m)
					return GetPerformanceClass(liftedWeight, null, 220, 210, 185, 160);
				if (bodyWeight <= 120.0m)
					return GetPerformanceClass(liftedWeight, null, 235, 222.5, 210, 200);
				return GetPerformanceClass(liftedWeight, null, 245, 232.5, 220, 210);
			}

			// The female tables run from 43 to 84 and above. The division must be non-null and
			// SubJuniors, otherwise the tests continue below.
			if (sex == Sex.Female && division != null && division.Category == DivisionCategory.SubJuniors && is_exercise_3lift)
			{
				if (bodyWeight <= 43.0m)
					return GetPerformanceClass(liftedWeight, null, 230, 210, 190, 170);
				if (bodyWeight <= 47.0m)
					return GetPerformanceClass(liftedWeight, null, 240, 220, 200, 180);
				if (bodyWeight <= 52.0m)
					return GetPerformanceClass(liftedWeight, null, 250, 230, 210, 190);
				if (bodyWeight <= 57.0m)
					return GetPerformanceClass(liftedWeight, null, 270, 250, 230, 200);
				if (bodyWeight <= 63.0m)
					return GetPerformanceClass(liftedWeight, null, 300, 270, 250, 220);
				if (bodyWeight <= 72.0m)
					return GetPerformanceClass(liftedWeight, null, 320, 280, 260, 230);
				if (bodyWeight <= 84.0m)
					return GetPerformanceClass(liftedWeight, null, 330, 290, 270, 250);
				return GetPerformanceClass(liftedWeight, null, 340, 300, 270, 250);
			}
			// The female junior three-lift table uses the same bodyweight bounds as the sub-junior
			// one, from 43 through 84 and above.
			if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Juniors && is_exercise_3lift)
			{
				if (bodyWeight <= 43.0m)
					return GetPerformanceClass(liftedWeight, null, 280, 265, 230, 200);
				if (bodyWeight <= 47.0m)
					return GetPerformanceClass(liftedWeight, null, 290, 275, 240, 210);
				if (bodyWeight <= 52.0m)
					return GetPerformanceClass(liftedWeight, null, 310, 295, 260, 220);
				if (bodyWeight <= 57.0m)
					return GetPerformanceClass(liftedWeight, null, 330, 315, 280, 240);
				if (bodyWeight <= 63.0m)
					return GetPerformanceClass(liftedWeight, null, 375, 355, 310, 260);
				if (bodyWeight <= 72.0m)
					return GetPerformanceClass(liftedWeight, null, 380, 360, 315, 270);
				if (bodyWeight <= 84.0m)
					return GetPerformanceClass(liftedWeight, null, 410, 390, 340, 290);
				return GetPerformanceClass(liftedWeight, null, 430, 410, 360, 305);
			}
			// As with the male tables, only a null or Open division reaches this branch. Lighter
			// lifters share the 47 row.
			if (sex == Sex.Female && (division == null || division.Category == DivisionCategory.Open) && is_exercise_3lift)
			{
				if (bodyWeight <= 47.0m)
					return GetPerformanceClass(liftedWeight, null, 295, 280, 245, 210);
				if (bodyWeight <= 52.0m)
					return GetPerformanceClass(liftedWeight, null, 345, 330, 275, 220);
				if (bodyWeight <= 57.0m)
					return GetPerformanceClass(liftedWeight, null, 375, 350, 295, 240);
				if (bodyWeight <= 63.0m)
					return GetPerformanceClass(liftedWeight, null, 430, 410, 330, 260);
				if (bodyWeight <= 72.0m)
					return GetPerformanceClass(liftedWeight, null, 450, 430, 350, 270);
				if (bodyWeight <= 84.0m)
					return GetPerformanceClass(liftedWeight, null, 460, 440, 365, 290);
				return GetPerformanceClass(liftedWeight, null, 470, 450, 380, 310);
			}

			// The female sub-junior bench table uses the same eight bodyweight rows as the
			// three-lift tables.
			if (sex == Sex.Female && division != null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
			{
				if (bodyWeight <= 43.0m)
					return GetPerformanceClass(liftedWeight, null, 50, 45, 40, 30);
				if (bodyWeight <= 47.0m)
					return GetPerformanceClass(liftedWeight, null, 60, 55, 42.5, 32.5);
				if (bodyWeight <= 52.0m)
					return GetPerformanceClass(liftedWeight, null, 65, 57.5, 45, 35);
				if (bodyWeight <= 57.0m)
					return GetPerformanceClass(liftedWeight, null, 70, 60, 50, 40);
				if (bodyWeight <= 63.0m)
					return GetPerformanceClass(liftedWeight, null, 80, 70, 55, 45);
				if (bodyWeight <= 72.0m)
					return GetPerformanceClass(liftedWeight, null, 85, 75, 60, 50);
				if (bodyWeight <= 84.0m)
					return GetPerformanceClass(liftedWeight, null, 90, 80, 65, 55);
				return GetPerformanceClass(liftedWeight, null, 95, 85, 70, 60);
			}
			// The female junior bench table also uses eight rows. Lifters above 84 get the last
			// threshold set.
			if (sex == Sex.Female && division != (Division)null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
			{
				if (bodyWeight <= 43.0m)
					return GetPerformanceClass(liftedWeight, null, 60, 55, 50, 35);
				if (bodyWeight <= 47.0m)
					return GetPerformanceClass(liftedWeight, null, 70, 60, 50, 37.5);
				if (bodyWeight <= 52.0m)
					return GetPerformanceClass(liftedWeight, null, 75, 65, 52.5, 40);
				if (bodyWeight <= 57.0m)
					return GetPerformanceClass(liftedWeight, null, 80, 70, 57.5, 45);
				if (bodyWeight <= 63.0m)
					return GetPerformanceClass(liftedWeight, null, 90, 80, 60, 50);
				if (bodyWeight <= 72.0m)
					return GetPerformanceClass(liftedWeight, null, 95, 85, 70, 55);

				if (bodyWeight <= 84.0m)
					return GetPerformanceClass(liftedWeight, null, 100, 90, 75, 60);
				return GetPerformanceClass(liftedWeight, null, 110, 100, 85, 70);
			}

			// This is the female bench table for a null or Open division. Its lightest row covers
			// every bodyweight up to 47.
			if (sex == Sex.Female && (division == null || division.Category == DivisionCategory.Open) && exercise == Exercise.Benchpress)
			{
				if (bodyWeight <= 47.0m)
					return GetPerformanceClass(liftedWeight, null, 75, 70, 55, 40);
				if (bodyWeight <= 52.0m)
					return GetPerformanceClass(liftedWeight, null, 80, 70, 55, 40);
				if (bodyWeight <= 57.0m)
					return GetPerformanceClass(liftedWeight, null, 85, 80, 65, 50);
				if (bodyWeight <= 63.0m)
					return GetPerformanceClass(liftedWeight, null, 100, 95, 75, 55);
				if (bodyWeight <= 72.0m)
					return GetPerformanceClass(liftedWeight, null, 105, 100, 80, 60);
				if (bodyWeight <= 84.0m)
					return GetPerformanceClass(liftedWeight, null, 115, 110, 90, 70);
				return GetPerformanceClass(liftedWeight, null, 125, 120, 100, 80);
			}

			// This null is returned for a Masters or other non-Open category, a sex other than
			// Male or Female, or an exercise other than null, Powerlifting or Benchpress.
			return null;
		}

		/// <summary>
		/// The points limit is checked first, so a result that passes both limits gets Limit2
		/// rather than Limit1. A null limit is skipped, which is how Masters rows test points only.
		/// The decimal inputs are cast to double for comparison. Example: with limits 440 and 400,
		/// liftedPoints 445 gives Limit2; 430 points with 405 kg gives Limit1; anything lower gives
		/// null.
		/// </summary>
		private PerformanceClass? GetPerformanceByLimit(decimal liftedWeight, decimal liftedPoints, double? repreLimit, double? nationalLimit)
		{
			if (repreLimit != null && (double)liftedPoints >= repreLimit)
				return PerformanceClass.Limit2;
			// The weight limit is reached only when the points test did not return, so Limit1
			// always means the points limit was missed or absent.
			if (nationalLimit != null && (double)liftedWeight >= nationalLimit)
				return PerformanceClass.Limit1;
			return null;
		}

		/// <summary>
		/// Gives the short label for the two classes that GetPerformanceByLimit can return. Both
		/// labels are fixed strings, not derived from the enum.
		/// </summary>
		public override string GetPerformanceClassName(PerformanceClass pc)
		{
			if (pc == PerformanceClass.Limit1)
				return "M-SR";
			if (pc == PerformanceClass.Limit2)
				return "REPR";

			// Any other PerformanceClass value falls back to its enum member name through
			// ToString.
			return pc.ToString();
		}
	}
}
