/*
 * Derives a performance class for one lift from fixed weight-class tables. GetPerformanceClass
 * picks a 14-value row by sex, exercise and bodyweight, and GetLimitVT3 takes one value from that
 * row according to the division; that value becomes the lowest of five thresholds. When the Raw
 * flag is set, the base value is scaled down and the thresholds are spaced more closely. The five
 * thresholds, rounded to plate steps, go highest first to the six-argument GetPerformanceClass
 * overload, which compares them with the lifted weight. The reference date decides whether the
 * rows tied to the m_20160101 cutoff apply.
 */
using Powerlifter.Types;
using System;


namespace Powerlifter.Rules.Performance
{
	/// <summary>
	/// Keeps no state of its own; all table data lives in the literal rows inside
	/// GetPerformanceClass, so one instance can serve any number of calls.
	/// </summary>
	public class FCST : PerformanceTables
	{
		public FCST()
		{
		}

		/// <summary>
		/// Maps a division onto an index into the 14-value row. A null division, or any category
		/// other than SubJuniors, Juniors and Masters, reads index 0. SubJuniors use SubDivision 1
		/// to 3 as the index and fall back to 3 when it is null or out of range. Juniors read 4.
		/// Masters read 4 plus SubDivision 1 to 9, so indexes 5 to 13, and fall back to 13. For
		/// example, Masters with SubDivision 2 read limits[6]. Every caller passes exactly 14
		/// values, which index 13 needs.
		/// </summary>
		private double GetLimitVT3(Division division, params double[] limits)
		{
			if (division == null)
				return limits[0];

			// A null SubDivision fails the range checks below, so it lands on the fallback index
			// for its category.
			int? sd = division.SubDivision;
			switch (division.Category)
			{
				case DivisionCategory.SubJuniors:
					if (sd == null || sd < 1 || sd > 3) return limits[3]; else return limits[(int)sd];
				case DivisionCategory.Juniors: return limits[4];
				case DivisionCategory.Masters:
					if (sd == null || sd < 1 || sd > 9) return limits[13]; else return limits[4 + (int)sd];
				default: return limits[0];
			}
		}

		public override PerformanceClass? GetPerformanceClass(Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight, decimal liftedPoints, CompetitionFlags? flags, DateTime? today)
		{
			// Without a reference date the current date is used, so the rows tied to the cutoff
			// follow the clock.
			if (today == null) today = DateTime.Today;

			double lim = 0;
			// True only when the Raw bit is present in the flags; it selects the reduced base
			// value and the 0.125 spacing below.
			bool isBallistic = flags.HasValue && (flags.Value & CompetitionFlags.Raw) == CompetitionFlags.Raw;

			// Sex that is neither Male nor Female skips both tables and leaves lim at 0, so every
			// threshold is later clamped to 20.
			if (sex == Sex.Male)
			{
				// A null exercise is treated like the powerlifting total. Each branch below tests
				// bodyweight upper bounds in rising order, so the first bound not exceeded picks
				// the row, and anything above the last bound takes the else row.
				if (exercise == null || exercise == Exercise.Powerlifting)
				{
					// The 52 kg row applies only before the m_20160101 cutoff; from then on,
					// lighter lifters fall through to the 56 kg row.
					if (bodyWeight <= 52 && today < m_20160101)
					{
						lim = GetLimitVT3(division, 270, 225, 245, 255, 265, 265, 245, 225, 210, 190, 170, 150, 135, 125);
					}
					else if (bodyWeight <= 56)
					{
						lim = GetLimitVT3(division, 330, 275, 300, 315, 325, 325, 300, 280, 255, 230, 205, 185, 165, 150);
					}
					else if (bodyWeight <= 60)
					{
						lim = GetLimitVT3(division, 390, 325, 355, 370, 380, 385, 355, 330, 300, 270, 245, 220, 195, 175);
					}
					else if (bodyWeight <= 67.5m)
					{
						lim = GetLimitVT3(division, 430, 355, 390, 410, 420, 420, 390, 360, 330, 300, 270, 240, 215, 195);
					}
					else if (bodyWeight <= 75)
					{
						lim = GetLimitVT3(division, 480, 400, 435, 455, 470, 470, 440, 405, 370, 335, 300, 270, 240, 220);
					}
					else if (bodyWeight <= 82.5m)
					{
						lim = GetLimitVT3(division, 510, 425, 460, 485, 500, 500, 465, 430, 395, 355, 320, 285, 260, 230);
					}
					else if (bodyWeight <= 90)
					{
						lim = GetLimitVT3(division, 540, 450, 490, 515, 530, 530, 495, 455, 410, 375, 340, 305, 275, 245);
					}
					else if (bodyWeight <= 100)
					{
						lim = GetLimitVT3(division, 570, 475, 515, 545, 560, 560, 520, 480, 440, 395, 355, 320, 290, 260);
					}
					else if (bodyWeight <= 110)
					{
						lim = GetLimitVT3(division, 600, 500, 545, 570, 590, 590, 545, 505, 460, 415, 370, 335, 305, 275);
					}
					else if (bodyWeight <= 125)
					{
						lim = GetLimitVT3(division, 620, 515, 560, 590, 610, 610, 565, 520, 480, 430, 390, 350, 315, 280);
					}
					else if (bodyWeight <= 140)
					{
						lim = GetLimitVT3(division, 650, 540, 590, 620, 640, 640, 595, 545, 500, 450, 410, 365, 330, 295);
					}
					else
					{
						lim = GetLimitVT3(division, 670, 555, 605, 640, 655, 660, 610, 565, 515, 465, 420, 375, 340, 305);
					}
				}
				else if (exercise == Exercise.Benchpress)
				{
					// Same cutoff as for the total: lifters up to 52 kg use their own row only
					// before m_20160101.
					if (bodyWeight <= 52 && today < m_20160101)
					{
						lim = GetLimitVT3(division, 85, 70, 77.5, 80, 82.5, 82.5, 77.5, 72.5, 65, 60, 52.5, 47.5, 42.5, 37.5);
					}
					else if (bodyWeight <= 56)
					{
						lim = GetLimitVT3(division, 92.5, 77.5, 82.5, 87.5, 90, 90, 85, 77.5, 70, 65, 57.5, 52.5, 47.5, 42.5);
					}
					else if (bodyWeight <= 60)
					{
						lim = GetLimitVT3(division, 105, 87.5, 95, 100, 102.5, 102.5, 95, 87.5, 80, 72.5, 65, 60, 52.5, 47.5);
					}
					else if (bodyWeight <= 67.5m)
					{
						lim = GetLimitVT3(division, 115, 95, 105, 110, 112.5, 112.5, 105, 97.5, 87.5, 80, 72.5, 65, 57.5, 50);
					}
					else if (bodyWeight <= 75)
					{
						lim = GetLimitVT3(division, 130, 107.5, 117.5, 122.5, 127.5, 127.5, 117.5, 110, 100, 90, 82.5, 72.5, 65, 57.5);
					}
					else if (bodyWeight <= 82.5m)
					{
						lim = GetLimitVT3(division, 132.5, 110, 120, 125, 130, 130, 120, 112.5, 102.5, 92.5, 85, 75, 67.5, 60);
					}
					else if (bodyWeight <= 90)
					{
						lim = GetLimitVT3(division, 140, 117.5, 127.5, 132.5, 137.5, 137.5, 127.5, 117.5, 107.5, 97.5, 87.5, 77.5, 70, 62.5);
					}
					else if (bodyWeight <= 100)
					{
						lim = GetLimitVT3(division, 150, 125, 135, 142.5, 147.5, 147.5, 137.5, 127.5, 115, 105, 92.5, 85, 75, 67.5);
					}
					else if (bodyWeight <= 110)
					{
						lim = GetLimitVT3(division, 155, 127.5, 140, 147.5, 152.5, 152.5, 142.5, 130, 120, 107.5, 97.5, 87.5, 77.5, 70);
					}
					else if (bodyWeight <= 125)
					{
						lim = GetLimitVT3(division, 160, 132.5, 145, 152.5, 157.5, 157.5, 140, 135, 122.5, 110, 100, 90, 80, 72.5);
					}
					else if (bodyWeight <= 140)
					{
						lim = GetLimitVT3(division, 180, 150, 162.5, 172.5, 177.5, 177.5, 165, 152.5, 137.5, 125, 112.5, 100, 90, 82.5);
					}
					else
					{
						lim = GetLimitVT3(division, 190, 157.5, 172.5, 180, 187.5, 187.5, 172.5, 160, 147.5, 132.5, 120, 107.5, 95, 87.5);
					}
				}
				else if (exercise == Exercise.Deadlift)
				{
					// Same 52 kg cutoff as for the total and the bench press.
					if (bodyWeight <= 52 && today < m_20160101)
					{
						lim = GetLimitVT3(division, 110, 90, 100, 105, 107.5, 107.5, 100, 95, 85, 77.5, 67.5, 62.5, 55, 47.5);
					}
					else if (bodyWeight <= 56)
					{
						lim = GetLimitVT3(division, 120, 100, 107.5, 115, 117.5, 117.5, 110, 100, 92.5, 85, 75, 67.5, 62.5, 55);
					}
					else if (bodyWeight <= 60)
					{
						lim = GetLimitVT3(division, 137.5, 112.5, 122.5, 130, 132.5, 132.5, 122.5, 115, 105, 95, 85, 77.5, 70, 62.5);
					}
					else if (bodyWeight <= 67.5m)
					{
						lim = GetLimitVT3(division, 150, 125, 135, 142.5, 147.5, 147.5, 137.5, 127.5, 112.5, 105, 95, 85, 75, 65);
					}
					else if (bodyWeight <= 75)
					{
						lim = GetLimitVT3(division, 170, 140, 152.5, 160, 165, 165, 152.5, 142.5, 130, 117.5, 107.5, 95, 85, 75);
					}
					else if (bodyWeight <= 82.5m)
					{
						lim = GetLimitVT3(division, 172.5, 142.5, 157.5, 162.5, 170, 170, 155, 147.5, 135, 120, 110, 97.5, 87.5, 77.5);
					}
					else if (bodyWeight <= 90)
					{
						lim = GetLimitVT3(division, 182.5, 152.5, 165, 172.5, 177.5, 177.5, 165, 152.5, 140, 127.5, 112.5, 102.5, 92.5, 82.5);
					}
					else if (bodyWeight <= 100)
					{
						lim = GetLimitVT3(division, 195, 162.5, 175, 185, 192.5, 192.5, 177.5, 165, 150, 137.5, 120, 110, 97.5, 87.5);
					}
					else if (bodyWeight <= 110)
					{
						lim = GetLimitVT3(division, 202.5, 165, 180, 192.5, 197.5, 197.5, 185, 170, 155, 140, 127.5, 112.5, 100, 92.5);
					}
					else if (bodyWeight <= 125)
					{
						lim = GetLimitVT3(division, 207.5, 170, 187.5, 200, 205, 205, 195, 175, 160, 142.5, 130, 117.5, 105, 95);
					}
					else if (bodyWeight <= 140)
					{
						lim = GetLimitVT3(division, 235, 190, 210, 225, 230, 230, 215, 197.5, 177.5, 162.5, 147.5, 130, 117.5, 107.5);
					}
					else
					{
						lim = GetLimitVT3(division, 240, 200, 220, 232.5, 242.5, 242.5, 225, 207.5, 190, 172.5, 152.5, 140, 125, 112.5);
					}
				}
				else
				{
					// Exercises other than total, bench press and deadlift have no male table, so
					// no class is returned.
					return null;
				}
			}
			else if (sex == Sex.Female)
			{
				if (exercise == null || exercise == Exercise.Powerlifting)
				{
					// Female rows start at 44 kg and have no cutoff at the bottom; the cutoff
					// governs the top row instead.
					if (bodyWeight <= 44)
					{
						lim = GetLimitVT3(division, 190, 155, 170, 180, 185, 185, 175, 160, 145, 130, 120, 110, 95, 85);
					}
					else if (bodyWeight <= 48)
					{
						lim = GetLimitVT3(division, 200, 165, 180, 190, 195, 195, 185, 170, 155, 140, 125, 115, 100, 90);
					}
					else if (bodyWeight <= 52)
					{
						lim = GetLimitVT3(division, 215, 180, 195, 205, 210, 210, 195, 180, 165, 150, 135, 120, 110, 100);
					}
					else if (bodyWeight <= 56)
					{
						lim = GetLimitVT3(division, 230, 190, 210, 220, 225, 225, 210, 195, 175, 160, 145, 130, 115, 105);
					}
					else if (bodyWeight <= 60)
					{
						lim = GetLimitVT3(division, 240, 200, 215, 230, 235, 235, 220, 200, 185, 165, 150, 135, 120, 110);
					}
					else if (bodyWeight <= 67.5m)
					{
						lim = GetLimitVT3(division, 260, 215, 235, 250, 255, 255, 235, 220, 200, 180, 165, 145, 130, 120);
					}
					else if (bodyWeight <= 75)
					{
						lim = GetLimitVT3(division, 280, 230, 255, 265, 275, 275, 255, 235, 215, 195, 175, 155, 140, 125);
					}
					else if (bodyWeight <= 82.5m)
					{
						lim = GetLimitVT3(division, 300, 250, 270, 285, 295, 295, 275, 250, 230, 210, 190, 170, 150, 135);
					}
					else if (bodyWeight <= 90)
					{
						lim = GetLimitVT3(division, 310, 255, 280, 295, 305, 305, 280, 260, 240, 215, 195, 175, 155, 140);
					}
					else if (today < m_20160101)
					{
						lim = GetLimitVT3(division, 325, 270, 295, 310, 320, 320, 295, 275, 250, 225, 205, 185, 165, 150);
					}
					else
					{
						return null;
					}
				}
				else if (exercise == Exercise.Benchpress)
				{
					if (bodyWeight <= 44)
					{
						lim = GetLimitVT3(division, 42.5, 35, 37.5, 40, 42.5, 42.5, 40, 35, 32.5, 30, 25, 22.5, 22.5, 20);
					}
					else if (bodyWeight <= 48)
					{
						lim = GetLimitVT3(division, 45, 37.5, 40, 42.5, 45, 45, 42.5, 37.5, 35, 32.5, 27.5, 25, 22.5, 20);
					}
					else if (bodyWeight <= 52)
					{
						lim = GetLimitVT3(division, 50, 40, 45, 47.5, 50, 50, 45, 42.5, 37.5, 35, 30, 27.5, 25, 22.5);
					}
					else if (bodyWeight <= 56)
					{
						lim = GetLimitVT3(division, 52.5, 42.5, 47.5, 50, 52.5, 52.5, 47.5, 45, 40, 37.5, 32.5, 30, 27.5, 25);
					}
					else if (bodyWeight <= 60)
					{
						lim = GetLimitVT3(division, 55, 45, 50, 52.5, 55, 55, 50, 47.5, 42.5, 40, 35, 30, 30, 25);
					}
					else if (bodyWeight <= 67.5m)
					{
						lim = GetLimitVT3(division, 60, 50, 55, 57.5, 57.5, 60, 55, 50, 47.5, 42.5, 37.5, 32.5, 30, 27.5);
					}
					else if (bodyWeight <= 75)
					{
						lim = GetLimitVT3(division, 65, 52.5, 57.5, 62.5, 62.5, 65, 60, 55, 50, 45, 40, 35, 32.5, 30);
					}
					else if (bodyWeight <= 82.5m)
					{
						lim = GetLimitVT3(division, 67.5, 55, 60, 65, 65, 67.5, 62.5, 57.5, 52.5, 47.5, 42.5, 37.5, 35, 32.5);
					}
					else if (bodyWeight <= 90)
					{
						lim = GetLimitVT3(division, 70, 57.5, 62.5, 67.5, 67.5, 70, 65, 60, 55, 50, 45, 40, 35, 32.5);
					}
					else if (today < m_20160101)
					{
						// This over-90 kg row is reached only before the cutoff; otherwise the
						// next branch returns null.
						lim = GetLimitVT3(division, 75, 62.5, 67.5, 72.5, 72.5, 75, 70, 65, 57.5, 52.5, 47.5, 42.5, 37.5, 35);
					}
					else
					{
						return null;
					}
				}
				else if (exercise == Exercise.Deadlift)
				{
					if (bodyWeight <= 44)
					{
						lim = GetLimitVT3(division, 55, 45, 50, 52.5, 55, 55, 52.5, 45, 42.5, 40, 35, 30, 30, 27.5);
					}
					else if (bodyWeight <= 48)
					{
						lim = GetLimitVT3(division, 60, 47.5, 52.5, 55, 60, 60, 55, 50, 45, 42.5, 37.5, 32.5, 32.5, 30);
					}
					else if (bodyWeight <= 52)
					{
						lim = GetLimitVT3(division, 65, 52.5, 57.5, 62.5, 65, 65, 57.5, 52.5, 50, 47.5, 40, 35, 32.5, 32.5);
					}
					else if (bodyWeight <= 56)
					{
						lim = GetLimitVT3(division, 67.5, 55, 62.5, 65, 70, 70, 62.5, 60, 52.5, 50, 42.5, 37.5, 35, 32.5);
					}
					else if (bodyWeight <= 60)
					{
						lim = GetLimitVT3(division, 72.5, 60, 65, 67.5, 72.5, 72.5, 65, 62.5, 55, 52.5, 47.5, 40, 37.5, 32.5);
					}
					else if (bodyWeight <= 67.5m)
					{
						lim = GetLimitVT3(division, 77.5, 65, 72.5, 75, 77.5, 77.5, 72.5, 65, 62.5, 55, 50, 42.5, 40, 35);
					}
					else if (bodyWeight <= 75)
					{
						lim = GetLimitVT3(division, 85, 67.5, 75, 82.5, 82.5, 85, 77.5, 72.5, 65, 57.5, 52.5, 47.5, 42.5, 40);
					}
					else if (bodyWeight <= 82.5m)
					{
						lim = GetLimitVT3(division, 87.5, 72.5, 80, 85, 85, 87.5, 82.5, 75, 67.5, 62.5, 57.5, 50, 45, 42.5);
					}
					else if (bodyWeight <= 90)
					{
						lim = GetLimitVT3(division, 92.5, 77.5, 82.5, 87.5, 90, 92.5, 85, 80, 72.5, 65, 60, 52.5, 47.5, 45);
					}
					else if (today < m_20160101)
					{
						// This over-90 kg row is reached only before the cutoff; otherwise the
						// next branch returns null.
						lim = GetLimitVT3(division, 97.5, 82.5, 87.5, 95, 95, 97.5, 92.5, 85, 77.5, 70, 62.5, 55, 52.5, 47.5);
					}
					else
					{
						return null;
					}
				}
				else
				{
					// Other exercises have no female table and yield no class.
					return null;
				}
			}
			// The Raw reduction is applied to the base value before the thresholds are spread, so
			// all five shrink by the same factor. Example: a male 75 kg total with a null division
			// has a base of 480, which becomes 480 × 0.8333 = 399.984.
			if (isBallistic)
			{
				if (exercise == Exercise.Benchpress) lim *= 0.8;
				else if (exercise == Exercise.Deadlift) lim *= 0.9;
				else lim *= 0.8333;
			}

			// Builds five rising thresholds, with limits[0] as the base and each later one a
			// further step above it. With the 0.15 step, a base of 480 gives 480, 552, 624, 696
			// and 768 before rounding.
			double[] limits = new double[5];
			double step = isBallistic ? 0.125 : 0.15;
			for (int i = 0; i < 5; i++)
			{
				double limit = lim * (1.0 + step * i);
				// Bench press and deadlift round to multiples of 2.5 (1 / 0.4); the total and a
				// null exercise round to multiples of 5 (1 / 0.2).
				double precision = (exercise == Exercise.Benchpress || exercise == Exercise.Deadlift) ? 0.4 : 0.2;
				// Scaling, rounding to a whole number and scaling back snaps the value to that
				// multiple. Math.Round sends exact midpoints to the even neighbour, and the outer
				// rounding to one decimal clears floating-point residue from the division.
				// Example: 480, 552, 624, 696 and 768 become 480, 550, 625, 695 and 770; the Raw
				// base 399.984 becomes 400.
				limit = Math.Round(Math.Round(limit * precision) / precision, 1);
				// No threshold falls below 20, which also covers a zero base.
				if (limit < 20) limit = 20;
				limits[i] = limit;
			}

			// Thresholds are passed from highest to lowest, and only the lifted weight is compared
			// against them.
			return GetPerformanceClass(liftedWeight, limits[4], limits[3], limits[2], limits[1], limits[0]);
		}

		/// <summary>
		/// Shows Elite as "PVT"; every other class uses its enum name.
		/// </summary>
		public override string GetPerformanceClassName(PerformanceClass pc)
		{
			if (pc == PerformanceClass.Elite) return "PVT";
			return pc.ToString();
		}

		/// <summary>
		/// Cutoff shared by the lightest male rows and the heaviest female rows in
		/// GetPerformanceClass. As a static readonly field it is set before any instance use, so
		/// its position after the method makes no difference.
		/// </summary>
		private static readonly DateTime m_20160101 = new DateTime(2016, 1, 1);
	}
}
