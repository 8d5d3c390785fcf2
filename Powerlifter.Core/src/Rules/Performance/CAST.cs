/*
 * Computes a male lifter's performance class from body-weight tables of base limits, either for
 * the powerlifting total or for the bench press. A private helper picks one base limit from a
 * fourteen-value row according to the division. GetPerformanceClass scales that limit for raw
 * lifting, derives five rising thresholds from it and passes them to the inherited overload that
 * does the classification.
 */
using System;
using Powerlifter.Types;

namespace Powerlifter.Rules.Performance
{
    public class CAST : PerformanceTables
    {
        public CAST()
        { }

        /// <summary>
        /// Callers pass fourteen limits. Index 0 serves a null or unlisted division, 1 to 3 the
        /// sub-junior subdivisions 1 to 3, 4 juniors, and 5 to 13 masters subdivisions 1 to 9.
        /// </summary>
        private double GetLimitVT3(Division division, params double[] limits)
        {
            if (division == null)
                return limits[0];

            var division_age = division.SubDivision;

            switch (division.Category)
            {
                // A sub-junior with no subdivision, or one outside 1 to 3, falls back to
                // limits[3].
                case DivisionCategory.SubJuniors: return (!division_age.HasValue || division_age < 1 || division_age > 3) ? limits[3] : limits[division_age.Value];
                case DivisionCategory.Juniors: return limits[4];
                // Masters subdivision n reads limits[4 + n], so 1 gives index 5 and 9 gives index
                // 13. A missing or out-of-range subdivision also takes limits[13].
                case DivisionCategory.Masters: return (!division_age.HasValue || division_age < 1 || division_age > 9) ? limits[13] : limits[4 + division_age.Value];
                default: return limits[0];
            }
        }

        public override PerformanceClass? GetPerformanceClass(Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight, decimal liftedPoints, CompetitionFlags? flags, DateTime? today)
        {
            // Only male tables exist, so a female lifter gets no class.
            if (sex == Sex.Female)
                return null;

            double limBase = 0.0;

            // Raw is true only when flags has a value that includes the Raw bit; otherwise the
            // table values are used unscaled.
            var raw = flags.HasValue && (flags & CompetitionFlags.Raw) == CompetitionFlags.Raw;

            // A null exercise is treated as the full total. Any exercise other than the total or
            // the bench press returns null below.
            if (exercise == null || exercise == Exercise.Powerlifting)
            {
                // Each bound is inclusive, so 82.5 still uses the 82.5 row, and anything above 140
                // uses the last row.
                if (bodyWeight <= 52)
                    limBase = GetLimitVT3(division, 270, 225, 245, 255, 265, 265, 245, 225, 210, 190, 170, 150, 135, 125);
                else if (bodyWeight <= 56)
                    limBase = GetLimitVT3(division, 330, 275, 300, 315, 325, 325, 300, 280, 255, 230, 205, 185, 165, 150);
                else if (bodyWeight <= 60)
                    limBase = GetLimitVT3(division, 390, 325, 355, 370, 380, 385, 355, 330, 300, 270, 245, 220, 195, 175);
                else if (bodyWeight <= 67.5M)
                    limBase = GetLimitVT3(division, 430, 355, 390, 410, 420, 420, 390, 360, 330, 300, 270, 240, 215, 195);
                else if (bodyWeight <= 75)
                    limBase = GetLimitVT3(division, 480, 400, 435, 455, 470, 470, 440, 405, 370, 335, 300, 270, 240, 220);
                else if (bodyWeight <= 82.5M)
                    limBase = GetLimitVT3(division, 510, 425, 460, 485, 500, 500, 465, 430, 395, 355, 320, 285, 260, 230);
                else if (bodyWeight <= 90)
                    limBase = GetLimitVT3(division, 540, 450, 490, 515, 530, 530, 495, 455, 410, 375, 340, 305, 275, 245);
                else if (bodyWeight <= 100)
                    limBase = GetLimitVT3(division, 570, 475, 515, 545, 560, 560, 520, 480, 440, 395, 355, 320, 290, 260);
                else if (bodyWeight <= 110)
                    limBase = GetLimitVT3(division, 600, 500, 545, 570, 590, 590, 545, 505, 460, 415, 370, 335, 305, 275);
                else if (bodyWeight <= 125)
                    limBase = GetLimitVT3(division, 620, 515, 560, 590, 610, 610, 565, 520, 480, 430, 390, 350, 315, 280);
                else if (bodyWeight <= 140)
                    limBase = GetLimitVT3(division, 650, 540, 590, 620, 640, 640, 595, 545, 500, 450, 410, 365, 330, 295);
                else
                    limBase = GetLimitVT3(division, 670, 555, 605, 640, 655, 660, 610, 565, 515, 465, 420, 375, 340, 305);
            }
            else if (exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 52)
                    limBase = GetLimitVT3(division, 85, 70, 77.5, 80, 82.5, 82.5, 77.5, 72.5, 65, 60, 52.5, 47.5, 42.5, 37.5);
                else if (bodyWeight <= 56)
                    limBase = GetLimitVT3(division, 92.5, 77.5, 82.5, 87.5, 90, 90, 85, 77.5, 70, 65, 57.5, 52.5, 47.5, 42.5);
                else if (bodyWeight <= 60)
                    limBase = GetLimitVT3(division, 105, 87.5, 95, 100, 102.5, 102.5, 95, 87.5, 80, 72.5, 65, 60, 52.5, 47.5);
                else if (bodyWeight <= 67.5M)
                    limBase = GetLimitVT3(division, 115, 95, 105, 110, 112.5, 112.5, 105, 97.5, 87.5, 80, 72.5, 65, 57.5, 50);
                else if (bodyWeight <= 75)
                    limBase = GetLimitVT3(division, 130, 107.5, 117.5, 122.5, 127.5, 127.5, 117.5, 110, 100, 90, 82.5, 72.5, 65, 57.5);
                else if (bodyWeight <= 82.5M)
                    limBase = GetLimitVT3(division, 132.5, 110, 120, 125, 130, 130, 120, 112.5, 102.5, 92.5, 85, 75, 67.5, 60);
                else if (bodyWeight <= 90)
                    limBase = GetLimitVT3(division, 140, 117.5, 127.5, 132.5, 137.5, 137.5, 127.5, 117.5, 107.5, 97.5, 87.5, 77.5, 70, 62.5);
                else if (bodyWeight <= 100)
                    limBase = GetLimitVT3(division, 150, 125, 135, 142.5, 147.5, 147.5, 137.5, 127.5, 115, 105, 92.5, 85, 75, 67.5);
                else if (bodyWeight <= 110)
                    limBase = GetLimitVT3(division, 155, 127.5, 140, 147.5, 152.5, 152.5, 142.5, 130, 120, 107.5, 97.5, 87.5, 77.5, 70);
                else if (bodyWeight <= 125)
                    limBase = GetLimitVT3(division, 160, 132.5, 145, 152.5, 157.5, 157.5, 140, 135, 122.5, 110, 100, 90, 80, 72.5);
                else if (bodyWeight <= 140)
                    limBase = GetLimitVT3(division, 180, 150, 162.5, 172.5, 177.5, 177.5, 165, 152.5, 137.5, 125, 112.5, 100, 90, 82.5);
                else
                    limBase = GetLimitVT3(division, 190, 157.5, 172.5, 180, 187.5, 187.5, 172.5, 160, 147.5, 132.5, 120, 107.5, 95, 87.5);
            }
            else
                return null;

            // Raw limits are a fixed fraction of the table value: 80% for the bench press and
            // about 83.33% for the total.
            if (raw)
                limBase *= (exercise == Exercise.Benchpress ? 0.8 : 0.8333);

            var lim = new double[5];
            for (int i = 0; i < 5; i++)
            {
                // The thresholds rise linearly from the base in steps of 12.5% when raw and 15%
                // otherwise, so lim[4] is 150% or 160% of the base.
                var l = limBase * (1.0 + (raw ? 0.125 : 0.15) * i);
                var s = exercise == Exercise.Benchpress ? 0.4 : 0.2;
                // Multiplying by s, rounding and dividing back snaps each value to a multiple of
                // 2.5 for the bench press or 5 for the total, and Math.Round sends midpoints to
                // even. For a 80 kg total with no division and no raw flag, the base is 510, and
                // 586.5, 663, 739.5 and 816 become 585, 665, 740 and 815. The outer rounding trims
                // floating-point residue.
                lim[i] = Math.Round(Math.Round(l * s) / s, 1);
            }

            // The thresholds are passed from highest to lowest.
            return GetPerformanceClass(liftedWeight, lim[4], lim[3], lim[2], lim[1], lim[0]);
        }

        public override string GetPerformanceClassName(PerformanceClass pc)
        {
            // Elite is shown under the label PVT instead of its enum name.
            if (pc == PerformanceClass.Elite)
                return "PVT";
            return pc.ToString();
        }
    }
}
