/*
 * Classifies a lifter's result into a performance class by comparing the lifted weight against
 * hard-coded threshold rows chosen by equipment (raw or not), sex, exercise and bodyweight band.
 * GetPerformanceClass first picks the raw or non-raw branch from the flags. Within that branch it
 * picks a men's or women's table for powerlifting totals or bench press. It then walks the
 * bodyweight bands from lightest to heaviest and hands the six thresholds of the first matching
 * band to the base class's comparison overload. GetPerformanceClassName turns a resulting class
 * into its display name, renaming two of them.
 */
using System;
using Powerlifter.Types;

namespace Powerlifter.Rules.Performance
{
    /// <summary>
    /// A set of performance tables built on PerformanceTables. It keeps no fields of its own, so
    /// every lookup depends only on the arguments passed in.
    /// </summary>
    public class SAST : PerformanceTables
    {
        /// <summary>
        /// Adds no setup of its own; whatever state the tables need comes from the base
        /// constructor.
        /// </summary>
        public SAST() : base()
        {
        }

        /// <summary>
        /// Returns null when no table fits: a sex other than Male or Female, or an exercise that is
        /// neither null, Powerlifting nor Benchpress (a single squat or deadlift, for example). The
        /// lookup does not use division, liftedPoints or today; the result comes from flags, sex,
        /// exercise, bodyWeight and liftedWeight alone.
        /// </summary>
        public override PerformanceClass? GetPerformanceClass(Division division, decimal bodyWeight, Sex sex, Exercise? exercise,
            decimal liftedWeight, decimal liftedPoints, CompetitionFlags? flags = null, DateTime? today = null)
        {
            // A null exercise is treated like a full powerlifting total. So the bench press tables
            // are reached only when Benchpress is passed explicitly, and a caller that omits the
            // exercise always gets total thresholds.
            bool anyExercise = exercise == null || exercise == Exercise.Powerlifting;

            // Only a flags value with the Raw bit set selects the raw tables. Null flags, or flags
            // without Raw, fall to the else branch. The raw rows are lower for the same band; for
            // a man up to 75 kg the first threshold is 640 here against 745 there.
            if (flags != null && (flags & CompetitionFlags.Raw) == CompetitionFlags.Raw)
            {
                // Men's tables ----------------------------
                if (sex == Sex.Male && anyExercise)
                {
                    // Bands are tested in ascending order and the first "<=" match wins, so each
                    // band covers the weights above the previous limit up to its own. For example,
                    // 80 kg passes 75 and stops at 82.5, giving the row 675, 597.5, 517.5, 457.5,
                    // 405, 355. A bodyweight above 140 lands in the final else, so no weight is
                    // left without a row.
                    if (bodyWeight <= 52m)
                        return GetPerformanceClass(liftedWeight, 450, 400, 350, 310, 272.5, 242.5);
                    else if (bodyWeight <= 56m)
                        return GetPerformanceClass(liftedWeight, 470, 435, 385, 340, 302.5, 272.5);
                    else if (bodyWeight <= 60m)
                        return GetPerformanceClass(liftedWeight, 540, 475, 422.5, 375, 332.5, 292.5);
                    else if (bodyWeight <= 67.5m)
                        return GetPerformanceClass(liftedWeight, 595, 525, 465, 412.5, 365, 312.5);
                    else if (bodyWeight <= 75m)
                        return GetPerformanceClass(liftedWeight, 640, 565, 485, 432.5, 385, 330);
                    else if (bodyWeight <= 82.5m)
                        return GetPerformanceClass(liftedWeight, 675, 597.5, 517.5, 457.5, 405, 355);
                    else if (bodyWeight <= 90m)
                        return GetPerformanceClass(liftedWeight, 710, 632.5, 550, 490, 425, 370);
                    else if (bodyWeight <= 100m)
                        return GetPerformanceClass(liftedWeight, 740, 655, 572.5, 510, 445, 390);
                    else if (bodyWeight <= 110m)
                        return GetPerformanceClass(liftedWeight, 765, 675, 597.5, 530, 470, 410);
                    else if (bodyWeight <= 125m)
                        return GetPerformanceClass(liftedWeight, 795, 705, 617.5, 550, 490, 430);
                    else if (bodyWeight <= 140m)
                        return GetPerformanceClass(liftedWeight, 815, 730, 635, 567.5, 510, 450);
                    else
                        return GetPerformanceClass(liftedWeight, 835, 750, 657.5, 582.5, 525, 465);
                }
                else if (sex == Sex.Male && exercise == Exercise.Benchpress)
                {
                    // Same band limits as the men's totals, but the thresholds are for a single
                    // bench press. For example, 100 kg matches "<= 100" and uses 210 down to 120.
                    // The six values in every row fall from left to right, and each row keeps the
                    // same argument order as the totals rows.
                    if (bodyWeight <= 52m)
                        return GetPerformanceClass(liftedWeight, 122.5, 110, 97.5, 87.5, 80, 65);
                    else if (bodyWeight <= 56m)
                        return GetPerformanceClass(liftedWeight, 132.5, 117.5, 107.5, 97.5, 87.5, 70);
                    else if (bodyWeight <= 60m)
                        return GetPerformanceClass(liftedWeight, 145, 127.5, 115, 102.5, 92.5, 82.5);
                    else if (bodyWeight <= 67.5m)
                        return GetPerformanceClass(liftedWeight, 160, 145, 130, 115, 105, 92.5);
                    else if (bodyWeight <= 75m)
                        return GetPerformanceClass(liftedWeight, 172.5, 152.5, 140, 125, 115, 100);
                    else if (bodyWeight <= 82.5m)
                        return GetPerformanceClass(liftedWeight, 180, 162.5, 150, 135, 122.5, 107.5);
                    else if (bodyWeight <= 90m)
                        return GetPerformanceClass(liftedWeight, 190, 172.5, 157.5, 142.5, 127.5, 112.5);
                    else if (bodyWeight <= 100m)
                        return GetPerformanceClass(liftedWeight, 210, 185, 165, 150, 135, 120);
                    else if (bodyWeight <= 110m)
                        return GetPerformanceClass(liftedWeight, 215, 190, 170, 155, 140, 122.5);
                    else if (bodyWeight <= 125m)
                        return GetPerformanceClass(liftedWeight, 225, 197.5, 177.5, 160, 145, 130);
                    else if (bodyWeight <= 140m)
                        return GetPerformanceClass(liftedWeight, 230, 205, 185, 165, 150, 132.5);
                    else
                        return GetPerformanceClass(liftedWeight, 237.5, 210, 190, 170, 155, 137.5);
                }

                // Women's tables ----------------------------
                else if (sex == Sex.Female && anyExercise)
                {
                    // Women's bands start at 44 kg and end with an open band above 90 kg, so they
                    // differ from the men's limits. For example, 58 kg passes 56 and stops at 60,
                    // giving 372.5, 330, 287.5, 260, 225, 210.
                    if (bodyWeight <= 44m)
                        return GetPerformanceClass(liftedWeight, 270, 235, 205, 175, 157.5, 130);
                    else if (bodyWeight <= 48m)
                        return GetPerformanceClass(liftedWeight, 300, 265, 237.5, 210, 185, 165);
                    else if (bodyWeight <= 52m)
                        return GetPerformanceClass(liftedWeight, 327.5, 287.5, 255, 230, 200, 180);
                    else if (bodyWeight <= 56m)
                        return GetPerformanceClass(liftedWeight, 352.5, 312.5, 275, 245, 212.5, 195);
                    else if (bodyWeight <= 60m)
                        return GetPerformanceClass(liftedWeight, 372.5, 330, 287.5, 260, 225, 210);
                    else if (bodyWeight <= 67.5m)
                        return GetPerformanceClass(liftedWeight, 405, 357.5, 312.5, 275, 245, 225);
                    else if (bodyWeight <= 75m)
                        return GetPerformanceClass(liftedWeight, 425, 375, 330, 290, 257.5, 237.5);
                    else if (bodyWeight <= 82.5m)
                        return GetPerformanceClass(liftedWeight, 450, 397.5, 342.5, 305, 267.5, 250);
                    else if (bodyWeight <= 90m)
                        return GetPerformanceClass(liftedWeight, 465, 410, 355, 315, 277.5, 260);
                    else
                        return GetPerformanceClass(liftedWeight, 487.5, 430, 372.5, 327.5, 290, 270);
                }
                else if (sex == Sex.Female && exercise == Exercise.Benchpress)
                {
                    // Uses the same women's band limits, with raw bench press thresholds. A 44 kg
                    // lifter matches the first band, and anything above 90 kg, such as 95, uses
                    // the last row, 115 down to 65.
                    if (bodyWeight <= 44m)
                        return GetPerformanceClass(liftedWeight, 60, 52.5, 47.5, 42.5, 37.5, 32.5);
                    else if (bodyWeight <= 48m)
                        return GetPerformanceClass(liftedWeight, 65, 57.5, 50, 45, 40, 37.5);
                    else if (bodyWeight <= 52m)
                        return GetPerformanceClass(liftedWeight, 72.5, 65, 55, 50, 45, 40);
                    else if (bodyWeight <= 56m)
                        return GetPerformanceClass(liftedWeight, 80, 70, 60, 55, 50, 45);
                    else if (bodyWeight <= 60m)
                        return GetPerformanceClass(liftedWeight, 85, 75, 65, 60, 55, 50);
                    else if (bodyWeight <= 67.5m)
                        return GetPerformanceClass(liftedWeight, 92.5, 82.5, 72.5, 65, 60, 55);
                    else if (bodyWeight <= 75m)
                        return GetPerformanceClass(liftedWeight, 100, 87.5, 77.5, 70, 65, 57.5);
                    else if (bodyWeight <= 82.5m)
                        return GetPerformanceClass(liftedWeight, 105, 92.5, 82.5, 72.5, 67.5, 60);
                    else if (bodyWeight <= 90m)
                        return GetPerformanceClass(liftedWeight, 110, 97.5, 87.5, 77.5, 70, 62.5);
                    else
                        return GetPerformanceClass(liftedWeight, 115, 102.5, 92.5, 82.5, 75, 65);
                }
            }

            else
            {
                // Men's tables ----------------------------
                if (sex == Sex.Male && anyExercise)
                {
                    // Non-raw men's totals follow the same band limits and first-match order as
                    // the raw table above, only with higher thresholds. For example, 90 kg matches
                    // "<= 90" and uses 840, 790, 700, 640, 570, 500.
                    if (bodyWeight <= 52m)
                        return GetPerformanceClass(liftedWeight, 495, 445, 405, 340, 300, 250);
                    else if (bodyWeight <= 56m)
                        return GetPerformanceClass(liftedWeight, 535, 500, 450, 400, 360, 300);
                    else if (bodyWeight <= 60m)
                        return GetPerformanceClass(liftedWeight, 610, 560, 510, 470, 420, 360);
                    else if (bodyWeight <= 67.5m)
                        return GetPerformanceClass(liftedWeight, 680, 630, 580, 520, 460, 400);
                    else if (bodyWeight <= 75m)
                        return GetPerformanceClass(liftedWeight, 745, 695, 620, 560, 510, 440);
                    else if (bodyWeight <= 82.5m)
                        return GetPerformanceClass(liftedWeight, 800, 750, 660, 600, 530, 492.5);
                    else if (bodyWeight <= 90m)
                        return GetPerformanceClass(liftedWeight, 840, 790, 700, 640, 570, 500);
                    else if (bodyWeight <= 100m)
                        return GetPerformanceClass(liftedWeight, 875, 820, 720, 660, 600, 550);
                    else if (bodyWeight <= 110m)
                        return GetPerformanceClass(liftedWeight, 910, 840, 750, 690, 630, 560);
                    else if (bodyWeight <= 125m)
                        return GetPerformanceClass(liftedWeight, 950, 860, 770, 710, 650, 570);
                    else if (bodyWeight <= 140m)
                        return GetPerformanceClass(liftedWeight, 967.5, 890, 790, 740, 680, 600);
                    else
                        return GetPerformanceClass(liftedWeight, 990, 930, 830, 760, 700, 630);
                }
                else if (sex == Sex.Male && exercise == Exercise.Benchpress)
                {
                    // Non-raw men's bench press thresholds use the same bands. A lifter above 140
                    // kg gets 320 down to 180 from the final else.
                    if (bodyWeight <= 52m)
                        return GetPerformanceClass(liftedWeight, 145, 125, 110, 105, 95, 75);
                    else if (bodyWeight <= 56m)
                        return GetPerformanceClass(liftedWeight, 160, 140, 120, 115, 105, 80);
                    else if (bodyWeight <= 60m)
                        return GetPerformanceClass(liftedWeight, 170, 150, 130, 125, 115, 90);
                    else if (bodyWeight <= 67.5m)
                        return GetPerformanceClass(liftedWeight, 185, 165, 140, 130, 125, 105);
                    else if (bodyWeight <= 75m)
                        return GetPerformanceClass(liftedWeight, 205, 185, 165, 150, 140, 115);
                    else if (bodyWeight <= 82.5m)
                        return GetPerformanceClass(liftedWeight, 225, 200, 175, 155, 145, 117.5);
                    else if (bodyWeight <= 90m)
                        return GetPerformanceClass(liftedWeight, 240, 215, 185, 165, 150, 125);
                    else if (bodyWeight <= 100m)
                        return GetPerformanceClass(liftedWeight, 270, 230, 200, 175, 155, 135);
                    else if (bodyWeight <= 110m)
                        return GetPerformanceClass(liftedWeight, 280, 240, 210, 185, 165, 142.5);
                    else if (bodyWeight <= 125m)
                        return GetPerformanceClass(liftedWeight, 290, 250, 220, 195, 175, 152.5);
                    else if (bodyWeight <= 140m)
                        return GetPerformanceClass(liftedWeight, 310, 265, 235, 210, 190, 170);
                    else
                        return GetPerformanceClass(liftedWeight, 320, 275, 240, 220, 200, 180);
                }

                // Women's tables ----------------------------
                else if (sex == Sex.Female && anyExercise)
                {
                    // Non-raw women's totals use the same ten bands as the raw women's table. For
                    // example, 67.5 kg exactly still matches "<= 67.5" rather than the next band,
                    // since the comparison includes the limit.
                    if (bodyWeight <= 44m)
                        return GetPerformanceClass(liftedWeight, 310, 270, 240, 200, 170, 140);
                    else if (bodyWeight <= 48m)
                        return GetPerformanceClass(liftedWeight, 350, 310, 260, 230, 210, 180);
                    else if (bodyWeight <= 52m)
                        return GetPerformanceClass(liftedWeight, 370, 320, 290, 250, 220, 190);
                    else if (bodyWeight <= 56m)
                        return GetPerformanceClass(liftedWeight, 400, 350, 320, 280, 250, 200);
                    else if (bodyWeight <= 60m)
                        return GetPerformanceClass(liftedWeight, 440, 390, 350, 300, 260, 210);
                    else if (bodyWeight <= 67.5m)
                        return GetPerformanceClass(liftedWeight, 470, 420, 380, 330, 280, 225);
                    else if (bodyWeight <= 75m)
                        return GetPerformanceClass(liftedWeight, 490, 440, 390, 340, 290, 240);
                    else if (bodyWeight <= 82.5m)
                        return GetPerformanceClass(liftedWeight, 510, 460, 410, 360, 300, 260);
                    else if (bodyWeight <= 90m)
                        return GetPerformanceClass(liftedWeight, 530, 480, 430, 380, 330, 280);
                    else
                        return GetPerformanceClass(liftedWeight, 550, 500, 450, 400, 360, 300);
                }
                else if (sex == Sex.Female && exercise == Exercise.Benchpress)
                {
                    // Non-raw women's bench press thresholds. As in the other tables, each row
                    // passes the six values from the highest to the lowest.
                    if (bodyWeight <= 44m)
                        return GetPerformanceClass(liftedWeight, 80, 75, 60, 55, 47.5, 40);
                    else if (bodyWeight <= 48m)
                        return GetPerformanceClass(liftedWeight, 90, 85, 70, 60, 55, 45);
                    else if (bodyWeight <= 52m)
                        return GetPerformanceClass(liftedWeight, 100, 90, 75, 65, 60, 50);
                    else if (bodyWeight <= 56m)
                        return GetPerformanceClass(liftedWeight, 110, 100, 80, 70, 65, 55);
                    else if (bodyWeight <= 60m)
                        return GetPerformanceClass(liftedWeight, 115, 100, 85, 75, 70, 60);
                    else if (bodyWeight <= 67.5m)
                        return GetPerformanceClass(liftedWeight, 125, 110, 90, 80, 75, 65);
                    else if (bodyWeight <= 75m)
                        return GetPerformanceClass(liftedWeight, 135, 120, 95, 85, 75, 70);
                    else if (bodyWeight <= 82.5m)
                        return GetPerformanceClass(liftedWeight, 145, 130, 100, 90, 80, 75);
                    else if (bodyWeight <= 90m)
                        return GetPerformanceClass(liftedWeight, 155, 140, 105, 95, 85, 80);
                    else
                        return GetPerformanceClass(liftedWeight, 165, 150, 110, 100, 95, 90);
                }
            }

            // Reached only when no sex and exercise branch matched in the chosen raw or non-raw
            // block. Every matched branch returns from its final else, so a matched branch never
            // falls through to here.
            return null;
        }

        /// <summary>
        /// Gives the display label for a class. Elite and MVT get short labels, and every other
        /// value falls back to its enum member name through ToString.
        /// </summary>
        public override string GetPerformanceClassName(PerformanceClass pc)
        {
            // Only these two members are renamed. Adding or renaming another enum member changes
            // its label automatically through the ToString fallback.
            if (pc == PerformanceClass.Elite)
                return "SMT";
            else if (pc == PerformanceClass.MVT)
                return "MT";
            else
                return pc.ToString();
        }
    }
}
