/*
 * Maps a lift to a performance class by choosing a standards table by date, then a row by sex,
 * division and bodyweight. The public override reduces the competition flags to a single raw flag
 * and compares the given day against a chain of cutoff fields, newest first, calling the first
 * dated table method whose cutoff the day reaches. The newest dated method holds its own rows for
 * raw full powerlifting and hands equipped lifts, single exercises and some masters groups to the
 * next older table method. Each row ends in a call to the shared GetPerformanceClass helper with
 * the lifted weight and five descending thresholds.
 */
using System;
using Powerlifter.Types;

namespace Powerlifter.Rules.Performance
{
	public partial class CSST : PerformanceTables
	{
		public CSST ()
		{
		}

		/// <summary>
		/// Reduces the flags to one raw flag, then picks a dated table method from the day given.
		/// The chosen method's result, which may be null, is returned unchanged.
		/// </summary>
		public override PerformanceClass? GetPerformanceClass (Division division, decimal bodyWeight,
			Sex sex, Exercise? exercise, decimal liftedWeight, decimal liftedPoints,
			CompetitionFlags? flags, DateTime? today)
		{
			// Flags is nullable, so the HasValue test treats a missing value as not raw. The mask
			// test is true only when the Raw bit is set, whatever other bits are also present.
			bool isRaw = flags.HasValue
				&& (flags & CompetitionFlags.Raw) == CompetitionFlags.Raw;

			// A missing day always selects the newest table. The checks run from the newest cutoff
			// to the oldest, so the first cutoff the day reaches wins. Reordering them would send
			// a recent day to an older table, because a recent day also passes every older cutoff.
			if (!today.HasValue || today >= m_20170101) {
				return GetPerformanceClass_20170101 (division, bodyWeight, sex, exercise, liftedWeight, isRaw);
			}

			// From here on today has a value, since a null day has already returned above.
			if (today >= m_20140101) {
				return GetPerformanceClass_20140101 (division, bodyWeight, sex, exercise, liftedWeight, isRaw);
			}

			if (today >= m_20130101) {
				return GetPerformanceClass_20130101 (division, bodyWeight, sex, exercise, liftedWeight, isRaw);
			}

			if (today >= m_20110101) {
				return GetPerformanceClass_20110101 (division, bodyWeight, sex, exercise, liftedWeight, isRaw);
			}

			// A day earlier than every cutoff falls through to the oldest table.
			return GetPerformanceClass_20050101 (division, bodyWeight, sex, exercise, liftedWeight, isRaw);
		}

		/// <summary>
		/// Holds the newest rows for raw full powerlifting and delegates every other lift to the
		/// next older table method, so those lifts keep the older standards.
		/// </summary>
		PerformanceClass? GetPerformanceClass_20170101 (Division division, decimal bodyWeight,
			Sex sex, Exercise? exercise, decimal liftedWeight, bool isRaw)
		{
			// A missing exercise counts as full powerlifting, so callers that pass no exercise
			// still reach the rows below.
			bool isPowerlifting = !exercise.HasValue || exercise == Exercise.Powerlifting;
			// Equipped lifts and single exercises skip every branch inside and go to the older
			// table at the end. Inside, branches match on sex, division category and, for masters,
			// subdivision; the first matching branch returns.
			if (isRaw && isPowerlifting) {
				if (sex == Sex.Male
					&& division != null
					&& division.Category == DivisionCategory.SubJuniors
					&& isPowerlifting) {
					// Each row compares bodyweight with an inclusive upper bound, in ascending
					// order, so the first bound at or above the bodyweight wins: exactly 53 uses
					// this row, 53.1 the next. Sub-junior rows pass null as the first threshold,
					// leaving four values.
					if (bodyWeight <= 53)
						return GetPerformanceClass (liftedWeight, null, 395, 342.5, 290, 240);
					if (bodyWeight <= 59)
						return GetPerformanceClass (liftedWeight, null, 437.5, 380, 322.5, 265);
					if (bodyWeight <= 66)
						return GetPerformanceClass (liftedWeight, null, 485, 420, 357.5, 292.5);
					if (bodyWeight <= 74)
						return GetPerformanceClass (liftedWeight, null, 527.5, 460, 390, 320);
					if (bodyWeight <= 83)
						return GetPerformanceClass (liftedWeight, null, 570, 495, 420, 345);
					if (bodyWeight <= 93)
						return GetPerformanceClass (liftedWeight, null, 605, 525, 445, 367.5);
					if (bodyWeight <= 105)
						return GetPerformanceClass (liftedWeight, null, 635, 552.5, 470, 385);
					if (bodyWeight <= 120)
						return GetPerformanceClass (liftedWeight, null, 660, 575, 487.5, 400);
					// Any bodyweight above the last bound, here over 120, takes this final row,
					// which has no upper limit.
					return GetPerformanceClass (liftedWeight, null, 677.5, 587.5, 497.5, 410);
				}
				// Male junior rows have the same bounds as sub-juniors but fill all five
				// thresholds.
				if (sex == Sex.Male
					&& division != null
					&& division.Category == DivisionCategory.Juniors
					&& isPowerlifting) {
					if (bodyWeight <= 53)
						return GetPerformanceClass (liftedWeight, 475, 422.5, 370, 320, 267.5);
					if (bodyWeight <= 59)
						return GetPerformanceClass (liftedWeight, 527.5, 470, 412.5, 355, 297.5);
					if (bodyWeight <= 66)
						return GetPerformanceClass (liftedWeight, 582.5, 517.5, 455, 390, 327.5);
					if (bodyWeight <= 74)
						return GetPerformanceClass (liftedWeight, 635, 565, 497.5, 427.5, 357.5);
					if (bodyWeight <= 83)
						return GetPerformanceClass (liftedWeight, 685, 610, 535, 460, 385);
					if (bodyWeight <= 93)
						return GetPerformanceClass (liftedWeight, 727.5, 647.5, 567.5, 490, 410);
					if (bodyWeight <= 105)
						return GetPerformanceClass (liftedWeight, 765, 682.5, 597.5, 515, 430);
					if (bodyWeight <= 120)
						return GetPerformanceClass (liftedWeight, 795, 707.5, 620, 535, 447.5);
					return GetPerformanceClass (liftedWeight, 812.5, 725, 635, 547.5, 457.5);
				}
				// A missing division is treated as open. Example: a male open lifter weighing 80
				// fails the 59, 66 and 74 bounds, stops at 83, and is classed against 715, 640,
				// 565, 490 and 415.
				if (sex == Sex.Male
					&& (division == null || division.Category == DivisionCategory.Open)
					&& isPowerlifting) {
					if (bodyWeight <= 59)
						return GetPerformanceClass (liftedWeight, 550, 492.5, 435, 377.5, 320);
					if (bodyWeight <= 66)
						return GetPerformanceClass (liftedWeight, 607.5, 545, 480, 417.5, 352.5);
					if (bodyWeight <= 74)
						return GetPerformanceClass (liftedWeight, 662.5, 595, 525, 455, 385);
					if (bodyWeight <= 83)
						return GetPerformanceClass (liftedWeight, 715, 640, 565, 490, 415);
					if (bodyWeight <= 93)
						return GetPerformanceClass (liftedWeight, 760, 680, 600, 520, 440);
					if (bodyWeight <= 105)
						return GetPerformanceClass (liftedWeight, 800, 715, 630, 547.5, 465);
					if (bodyWeight <= 120)
						return GetPerformanceClass (liftedWeight, 830, 742.5, 655, 570, 482.5);
					return GetPerformanceClass (liftedWeight, 850, 760, 670, 582.5, 492.5);
				}
				// Masters rows are chosen by SubDivision. For men only subdivisions 1 and 2 have
				// rows of their own here, each set lower than the open rows at the same bound.
				if (sex == Sex.Male
					&& division != null
					&& division.Category == DivisionCategory.Masters
					&& division.SubDivision == 1
					&& isPowerlifting) {
					if (bodyWeight <= 59)
						return GetPerformanceClass (liftedWeight, 530, 472.5, 415, 357.5, 300);
					if (bodyWeight <= 66)
						return GetPerformanceClass (liftedWeight, 585, 522.5, 457.5, 395, 330);
					if (bodyWeight <= 74)
						return GetPerformanceClass (liftedWeight, 640, 570, 500, 430, 362.5);
					if (bodyWeight <= 83)
						return GetPerformanceClass (liftedWeight, 690, 615, 540, 465, 390);
					if (bodyWeight <= 93)
						return GetPerformanceClass (liftedWeight, 732.5, 652.5, 572.5, 495, 412.5);
					if (bodyWeight <= 105)
						return GetPerformanceClass (liftedWeight, 770, 685, 602.5, 520, 435);
					if (bodyWeight <= 120)
						return GetPerformanceClass (liftedWeight, 800, 712.5, 625, 540, 452.5);
					return GetPerformanceClass (liftedWeight, 820, 730, 640, 552.5, 462.5);
				}
				if (sex == Sex.Male
					&& division != null
					&& division.Category == DivisionCategory.Masters
					&& division.SubDivision == 2
					&& isPowerlifting) {
					if (bodyWeight <= 59)
						return GetPerformanceClass (liftedWeight, 490, 435, 380, 327.5, 272.5);
					if (bodyWeight <= 66)
						return GetPerformanceClass (liftedWeight, 540, 480, 420, 362.5, 302.5);
					if (bodyWeight <= 74)
						return GetPerformanceClass (liftedWeight, 590, 525, 460, 395, 330);
					if (bodyWeight <= 83)
						return GetPerformanceClass (liftedWeight, 635, 565, 495, 425, 355);
					if (bodyWeight <= 93)
						return GetPerformanceClass (liftedWeight, 675, 600, 525, 452.5, 377.5);
					if (bodyWeight <= 105)
						return GetPerformanceClass (liftedWeight, 710, 630, 552.5, 475, 397.5);
					if (bodyWeight <= 120)
						return GetPerformanceClass (liftedWeight, 737.5, 655, 575, 495, 412.5);
					return GetPerformanceClass (liftedWeight, 755, 670, 587.5, 505, 422.5);
				}
				// Male masters at subdivision 3 are classed by the older table method rather than
				// by rows here.
				if (sex == Sex.Male
					&& division != null
					&& division.Category == DivisionCategory.Masters
					&& division.SubDivision == 3
					&& isPowerlifting) {
					return GetPerformanceClass_20140101 (division, bodyWeight, sex, exercise, liftedWeight, isRaw);
				}
				// Male masters from subdivision 4 up go to the older table method as well.
				if (sex == Sex.Male
					&& division != null
					&& division.Category == DivisionCategory.Masters
					&& division.SubDivision >= 4
					&& isPowerlifting) {
					return GetPerformanceClass_20140101 (division, bodyWeight, sex, exercise, liftedWeight, isRaw);
				}
				// Female sub-junior and junior rows start at a 43 bound, while open and masters
				// rows start at 47, so an open lifter weighing 45 falls into the 47 row.
				// Sub-juniors again pass null as the first threshold.
				if (sex == Sex.Female
					&& division != null
					&& division.Category == DivisionCategory.SubJuniors
					&& isPowerlifting) {
					if (bodyWeight <= 43)
						return GetPerformanceClass (liftedWeight, null, 217.5, 185, 150, 115);
					if (bodyWeight <= 47)
						return GetPerformanceClass (liftedWeight, null, 230, 195, 160, 122.5);
					if (bodyWeight <= 52)
						return GetPerformanceClass (liftedWeight, null, 250, 212.5, 172.5, 132.5);
					if (bodyWeight <= 57)
						return GetPerformanceClass (liftedWeight, null, 267.5, 227.5, 185, 142.5);
					if (bodyWeight <= 63)
						return GetPerformanceClass (liftedWeight, null, 290, 245, 200, 155);
					if (bodyWeight <= 72)
						return GetPerformanceClass (liftedWeight, null, 317.5, 270, 220, 170);
					if (bodyWeight <= 84)
						return GetPerformanceClass (liftedWeight, null, 347.5, 295, 240, 185);
					return GetPerformanceClass (liftedWeight, null, 352.5, 300, 245, 187.5);
				}
				if (sex == Sex.Female
					&& division != null
					&& division.Category == DivisionCategory.Juniors
					&& isPowerlifting) {
					if (bodyWeight <= 43)
						return GetPerformanceClass (liftedWeight, 265, 232.5, 197.5, 165, 130);
					if (bodyWeight <= 47)
						return GetPerformanceClass (liftedWeight, 282.5, 247.5, 210, 175, 140);
					if (bodyWeight <= 52)
						return GetPerformanceClass (liftedWeight, 305, 267.5, 227.5, 190, 150);
					if (bodyWeight <= 57)
						return GetPerformanceClass (liftedWeight, 327.5, 287.5, 245, 202.5, 162.5);
					if (bodyWeight <= 63)
						return GetPerformanceClass (liftedWeight, 355, 310, 265, 220, 175);
					if (bodyWeight <= 72)
						return GetPerformanceClass (liftedWeight, 390, 342.5, 290, 242.5, 192.5);
					if (bodyWeight <= 84)
						return GetPerformanceClass (liftedWeight, 427.5, 372.5, 317.5, 265, 210);
					return GetPerformanceClass (liftedWeight, 432.5, 377.5, 322.5, 267.5, 212.5);
				}
				// As for men, a missing division counts as open.
				if (sex == Sex.Female
					&& (division == null || division.Category == DivisionCategory.Open)
					&& isPowerlifting) {
					if (bodyWeight <= 47)
						return GetPerformanceClass (liftedWeight, 295, 260, 222.5, 187.5, 152.5);
					if (bodyWeight <= 52)
						return GetPerformanceClass (liftedWeight, 317.5, 280, 240, 202.5, 165);
					if (bodyWeight <= 57)
						return GetPerformanceClass (liftedWeight, 342.5, 300, 257.5, 217.5, 177.5);
					if (bodyWeight <= 63)
						return GetPerformanceClass (liftedWeight, 370, 325, 280, 235, 190);
					if (bodyWeight <= 72)
						return GetPerformanceClass (liftedWeight, 407.5, 357.5, 307.5, 257.5, 210);
					if (bodyWeight <= 84)
						return GetPerformanceClass (liftedWeight, 445, 392.5, 337.5, 282.5, 230);
					return GetPerformanceClass (liftedWeight, 450, 397.5, 340, 285, 232.5);
				}
				// Female masters subdivisions 1, 2 and 3 each have their own rows here, with
				// thresholds falling as the subdivision rises.
				if (sex == Sex.Female
					&& division != null
					&& division.Category == DivisionCategory.Masters
					&& division.SubDivision == 1
					&& isPowerlifting) {
					if (bodyWeight <= 47)
						return GetPerformanceClass (liftedWeight, 287.5, 250, 215, 180, 142.5);
					if (bodyWeight <= 52)
						return GetPerformanceClass (liftedWeight, 310, 270, 232.5, 192.5, 155);
					if (bodyWeight <= 57)
						return GetPerformanceClass (liftedWeight, 332.5, 290, 250, 207.5, 165);
					if (bodyWeight <= 63)
						return GetPerformanceClass (liftedWeight, 360, 315, 270, 225, 180);
					if (bodyWeight <= 72)
						return GetPerformanceClass (liftedWeight, 395, 345, 297.5, 247.5, 197.5);
					if (bodyWeight <= 84)
						return GetPerformanceClass (liftedWeight, 432.5, 377.5, 325, 270, 217.5);
					return GetPerformanceClass (liftedWeight, 437.5, 382.5, 330, 272.5, 220);
				}
				if (sex == Sex.Female
					&& division != null
					&& division.Category == DivisionCategory.Masters
					&& division.SubDivision == 2
					&& isPowerlifting) {
					if (bodyWeight <= 47)
						return GetPerformanceClass (liftedWeight, 255, 222.5, 192.5, 160, 127.5);
					if (bodyWeight <= 52)
						return GetPerformanceClass (liftedWeight, 275, 240, 207.5, 172.5, 137.5);
					if (bodyWeight <= 57)
						return GetPerformanceClass (liftedWeight, 295, 257.5, 222.5, 185, 147.5);
					if (bodyWeight <= 63)
						return GetPerformanceClass (liftedWeight, 320, 280, 240, 200, 160);
					if (bodyWeight <= 72)
						return GetPerformanceClass (liftedWeight, 352.5, 307.5, 265, 220, 175);
					if (bodyWeight <= 84)
						return GetPerformanceClass (liftedWeight, 385, 337.5, 290, 240, 192.5);
					return GetPerformanceClass (liftedWeight, 390, 340, 292.5, 245, 195);
				}
				if (sex == Sex.Female
					&& division != null
					&& division.Category == DivisionCategory.Masters
					&& division.SubDivision == 3
					&& isPowerlifting) {
					if (bodyWeight <= 47)
						return GetPerformanceClass (liftedWeight, 222.5, 195, 167.5, 140, 110);
					if (bodyWeight <= 52)
						return GetPerformanceClass (liftedWeight, 240, 210, 180, 150, 120);
					if (bodyWeight <= 57)
						return GetPerformanceClass (liftedWeight, 257.5, 225, 195, 162.5, 130);
					if (bodyWeight <= 63)
						return GetPerformanceClass (liftedWeight, 280, 245, 210, 175, 140);
					if (bodyWeight <= 72)
						return GetPerformanceClass (liftedWeight, 307.5, 270, 230, 192.5, 152.5);
					if (bodyWeight <= 84)
						return GetPerformanceClass (liftedWeight, 335, 295, 252.5, 210, 167.5);
					return GetPerformanceClass (liftedWeight, 340, 297.5, 255, 212.5, 170);
				}
				// Only female masters from subdivision 4 up go to the older table method;
				// subdivision 3 was handled by its own rows above.
				if (sex == Sex.Female
					&& division != null
					&& division.Category == DivisionCategory.Masters
					&& division.SubDivision >= 4
					&& isPowerlifting) {
					return GetPerformanceClass_20140101 (division, bodyWeight, sex, exercise, liftedWeight, isRaw);
				}
				// A raw full-powerlifting lift that matches no branch gets null. This covers a sex
				// other than male or female, any category not listed above, and a masters
				// subdivision that none of the branches accept.
				return null;
			}
			// Reached only when the lift is not raw or is not full powerlifting.
			return GetPerformanceClass_20140101 (division, bodyWeight, sex, exercise, liftedWeight, isRaw);
		}
	}
}
