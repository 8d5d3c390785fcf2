/*
 * Maps a lift to a performance class by choosing one row of five threshold weights and passing it,
 * with the lifted weight, to GetPerformanceClass. The private method in this part of the CSST
 * class picks a table from sex, division category, Masters sub-division and whether the lift is
 * the Powerlifting exercise or a bench press. It then picks a row by body-weight bracket. Each
 * table is an if-chain whose first match returns at once. Any combination that no table covers
 * makes the method return null instead of a class.
 */
using Powerlifter.Types;

namespace Powerlifter.Rules.Performance
{
    public partial class CSST : PerformanceTables
    {
        /// <summary>
        /// The branches below test disjoint combinations of sex, category, sub-division and
        /// exercise, so at most one block can match a given call. Inside that block, the first
        /// bracket whose upper bound is not exceeded returns. Body weight is compared against
        /// decimal literals, so the bounds are exact: a body weight of exactly 74m stays in the 74
        /// row.
        /// </summary>
        private PerformanceClass? GetPerformanceClass_20110101(Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight, bool isRaw)
        {
            // A missing exercise counts as powerlifting, so callers that pass no exercise get the
            // powerlifting tables. The bench-press blocks compare exercise directly with
            // Benchpress, so a null exercise can never reach them.
            var isPowerlifts = !exercise.HasValue || exercise == Exercise.Powerlifting;
            // The null test comes before Category is read, so a null division cannot throw here.
            // Null divisions are caught further down by the Open blocks instead. Men's sub-junior
            // brackets begin at 53, below the open men's first bound of 59.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.SubJuniors && isPowerlifts)
            {
                // Brackets are checked from lightest to heaviest with inclusive upper bounds: 53
                // lands in this row and 53.1 moves on to the 59 row. Sub-junior rows pass null in
                // the first threshold slot and values in the other four.
                if (bodyWeight <= 53m)
                    return GetPerformanceClass(liftedWeight, null, 422.5, 375, 332.5, 285);
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, null, 470, 417.5, 370, 317.5);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, null, 517.5, 460, 407.5, 350);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, null, 565, 502.5, 445, 380);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, null, 610, 542.5, 480, 410);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, null, 647.5, 575, 510, 435);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, null, 682.5, 605, 535, 457.5);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, null, 707.5, 630, 557.5, 477.5);
                // No test guards this return, so every sub-junior man heavier than 120 is scored
                // on this row, whatever his weight.
                return GetPerformanceClass(liftedWeight, null, 725, 645, 570, 487.5);
            }

            // Junior rows fill all five threshold slots, unlike the sub-junior rows, while keeping
            // the same nine men's brackets from 53 to above 120.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Juniors && isPowerlifts)
            {
                // Rows list their thresholds from highest to lowest, one slot per class boundary.
                // A new row should keep that order so it lines up with the slots its neighbours
                // pass to GetPerformanceClass.
                if (bodyWeight <= 53m)
                    return GetPerformanceClass(liftedWeight, 500, 457.5, 407.5, 360, 307.5);
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 555, 507.5, 452.5, 400, 342.5);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 612.5, 560, 497.5, 440, 377.5);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 670, 612.5, 542.5, 480, 412.5);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 720, 660, 585, 517.5, 442.5);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 765, 700, 622.5, 550, 472.5);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 805, 735, 655, 580, 495);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 837.5, 765, 680, 602.5, 515);
                // This top junior row repeats the open men's row for the 105 bracket. The two
                // tables are separate literals, so editing one does not change the other.
                return GetPerformanceClass(liftedWeight, 857.5, 782.5, 695, 615, 527.5);
            }

            // A null division is an alternative in this test, not a guard, so a lift with no
            // division is scored as open. Open men start at the 59 bracket: a body weight of 50
            // also falls into the 59 row.
            if (sex == Sex.Male && (division == null || division.Category == DivisionCategory.Open) && isPowerlifts)
            {
                // Open and Masters men have eight brackets and no separate 53 row, so any lighter
                // lifter shares this first row.
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 590, 540, 480, 425, 362.5);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 652.5, 595, 530, 467.5, 400);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 712.5, 650, 577.5, 512.5, 437.5);
                // For example, an open man weighing 80 fails the 59, 66 and 74 tests and stops
                // here. His total is then judged against 767.5, 700, 622.5, 552.5 and 472.5.
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 767.5, 700, 622.5, 552.5, 472.5);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 815, 745, 662.5, 585, 502.5);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 857.5, 782.5, 695, 615, 527.5);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 890, 815, 722.5, 640, 547.5);
                // Above 120 no test runs, so this row serves every heavier open man.
                return GetPerformanceClass(liftedWeight, 910, 832.5, 740, 655, 560);
            }

            // Men's Masters tables are split by SubDivision: 1 and 2 each have a table, and 3 or
            // more share the third. A Masters division whose SubDivision matches none of these
            // falls through every men's block and gets null.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 1 && isPowerlifts)
            {
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 562.5, 512.5, 455, 402.5, 345);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 620, 565, 502.5, 445, 380);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 675, 617.5, 550, 485, 415);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 727.5, 665, 592.5, 522.5, 447.5);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 775, 707.5, 630, 557.5, 477.5);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 815, 745, 662.5, 585, 500);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 845, 772.5, 687.5, 607.5, 520);
                return GetPerformanceClass(liftedWeight, 865, 790, 702.5, 622.5, 532.5);
            }

            // Row for row, these thresholds sit below sub-division 1. In the 59 bracket, for
            // instance, the top slot is 520 against 562.5.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 2 && isPowerlifts)
            {
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 520, 475, 422.5, 375, 320);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 575, 525, 465, 412.5, 352.5);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 627.5, 572.5, 510, 450, 385);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 675, 617.5, 547.5, 485, 415);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 717.5, 655, 582.5, 515, 442.5);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 755, 690, 612.5, 542.5, 465);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 782.5, 717.5, 637.5, 562.5, 482.5);
                return GetPerformanceClass(liftedWeight, 802.5, 732.5, 652.5, 575, 492.5);
            }

            // Every sub-division of 3 or more uses this one table. A distinct table for a higher
            // sub-division would need this test narrowed, because a broader test here would also
            // match it.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 3 && isPowerlifts)
            {
                // The thresholds keep falling with each sub-division: the top slot here is 415 for
                // the lightest bracket, against 520 for sub-division 2.
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 415, 377.5, 335, 297.5, 255);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 457.5, 417.5, 370, 327.5, 280);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 497.5, 455, 405, 357.5, 307.5);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 537.5, 490, 437.5, 385, 330);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 570, 522.5, 462.5, 410, 350);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 600, 547.5, 487.5, 430, 370);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 622.5, 570, 507.5, 447.5, 382.5);
                // This is the last men's Masters powerlifting row. It covers every body weight
                // above 120 for sub-divisions 3 and up.
                return GetPerformanceClass(liftedWeight, 637.5, 582.5, 517.5, 457.5, 392.5);
            }

            // The bench-press blocks mirror the powerlifting blocks, with the same brackets and
            // the same division and sub-division split. Only the exercise test differs, and it
            // needs an explicit Benchpress value.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
            {
                // As in the sub-junior powerlifting rows, the first threshold slot is null in each
                // of these rows, and only four values are given.
                if (bodyWeight <= 53m)
                    return GetPerformanceClass(liftedWeight, null, 110, 97.5, 87.5, 75);
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, null, 120, 110, 95, 82.5);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, null, 132.5, 120, 105, 92.5);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, null, 145, 130, 115, 100);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, null, 157.5, 142.5, 125, 107.5);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, null, 167.5, 150, 132.5, 115);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, null, 175, 157.5, 140, 120);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, null, 182.5, 165, 145, 125);
                // Any sub-junior man heavier than 120 is scored on this unbounded row.
                return GetPerformanceClass(liftedWeight, null, 187.5, 167.5, 147.5, 127.5);
            }

            // Junior bench rows use all five slots and the nine men's brackets starting at 53,
            // like the junior powerlifting table.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 53m)
                    return GetPerformanceClass(liftedWeight, 140, 122.5, 110, 97.5, 85);
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 155, 135, 122.5, 107.5, 92.5);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 170, 150, 135, 120, 102.5);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 187.5, 165, 147.5, 130, 112.5);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 200, 177.5, 160, 140, 122.5);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 212.5, 187.5, 170, 150, 130);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 225, 197.5, 177.5, 157.5, 135);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 232.5, 205, 185, 162.5, 140);
                return GetPerformanceClass(liftedWeight, 237.5, 210, 190, 167.5, 145);
            }

            // A null division again falls to the open table. An open bench press therefore needs
            // only sex and the Benchpress exercise to reach this block.
            if (sex == Sex.Male && (division == null || division.Category == DivisionCategory.Open) && exercise == Exercise.Benchpress)
            {
                // The bound is inclusive: an open man at exactly 59 stays here, while one at 59.5
                // moves to the 66 row, where the top threshold is 190.
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 172.5, 150, 135, 120, 105);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 190, 167.5, 150, 132.5, 115);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 207.5, 182.5, 165, 145, 125);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 222.5, 197.5, 177.5, 155, 135);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 237.5, 207.5, 187.5, 165, 142.5);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 250, 220, 197.5, 175, 150);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 260, 227.5, 205, 180, 157.5);
                // Every open man above 120 benches against these thresholds.
                return GetPerformanceClass(liftedWeight, 265, 232.5, 210, 185, 160);
            }

            // Men's Masters bench tables follow the same 1, 2, 3-or-more sub-division split as the
            // powerlifting tables above.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 1 && exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 152.5, 132.5, 120, 105, 92.5);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 167.5, 147.5, 132.5, 117.5, 100);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 182.5, 160, 145, 127.5, 110);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 197.5, 172.5, 155, 137.5, 117.5);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 207.5, 182.5, 165, 145, 125);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 220, 192.5, 175, 152.5, 132.5);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 227.5, 200, 180, 160, 137.5);
                return GetPerformanceClass(liftedWeight, 232.5, 205, 185, 162.5, 140);
            }

            // In this table some adjacent slots are closer together than in the open table. At 59,
            // for instance, the fourth and fifth values differ by 7.5, against 15 in the open row.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 2 && exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 140, 122.5, 110, 92.5, 85);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 152.5, 135, 122.5, 102.5, 92.5);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 167.5, 147.5, 132.5, 112.5, 102.5);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 180, 160, 142.5, 122.5, 110);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 192.5, 170, 152.5, 130, 115);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 202.5, 177.5, 160, 135, 122.5);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 210, 185, 167.5, 140, 127.5);
                return GetPerformanceClass(liftedWeight, 215, 190, 170, 145, 130);
            }

            // This block catches sub-division 3 and every higher one, just as the matching
            // powerlifting block does.
            if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 3 && exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 59m)
                    return GetPerformanceClass(liftedWeight, 125, 110, 100, 85, 75);
                if (bodyWeight <= 66m)
                    return GetPerformanceClass(liftedWeight, 137.5, 122.5, 110, 92.5, 82.5);
                if (bodyWeight <= 74m)
                    return GetPerformanceClass(liftedWeight, 150, 132.5, 120, 102.5, 92.5);
                if (bodyWeight <= 83m)
                    return GetPerformanceClass(liftedWeight, 162.5, 142.5, 130, 110, 97.5);
                if (bodyWeight <= 93m)
                    return GetPerformanceClass(liftedWeight, 172.5, 152.5, 137.5, 115, 105);
                if (bodyWeight <= 105m)
                    return GetPerformanceClass(liftedWeight, 182.5, 160, 145, 122.5, 110);
                if (bodyWeight <= 120m)
                    return GetPerformanceClass(liftedWeight, 190, 167.5, 150, 127.5, 115);
                // This is the last men's row. After it, only the women's blocks and the final null
                // remain.
                return GetPerformanceClass(liftedWeight, 192.5, 170, 152.5, 130, 117.5);
            }

            // Women's tables use eight brackets with bounds different from the men's. Sub-juniors
            // and juniors start at 43, while open and Masters start at 47.
            if (sex == Sex.Female && division != null && division.Category == DivisionCategory.SubJuniors && isPowerlifts)
            {
                // The first threshold slot is null here as well, so the sub-junior pattern is the
                // same for both sexes.
                if (bodyWeight <= 43m)
                    return GetPerformanceClass(liftedWeight, null, 255, 222.5, 190, 155);
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, null, 272.5, 237.5, 202.5, 162.5);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, null, 292.5, 257.5, 217.5, 177.5);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, null, 315, 275, 235, 190);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, null, 340, 297.5, 252.5, 205);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, null, 375, 327.5, 280, 225);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, null, 410, 357.5, 305, 247.5);
                // The women's heaviest row opens above 84 rather than above 120.
                return GetPerformanceClass(liftedWeight, null, 432.5, 380, 322.5, 260);
            }

            // Junior women have all five slots filled, across brackets from 43 to above 84.
            if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Juniors && isPowerlifts)
            {
                if (bodyWeight <= 43m)
                    return GetPerformanceClass(liftedWeight, 320, 292.5, 255, 217.5, 175);
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, 340, 310, 272.5, 232.5, 187.5);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, 365, 335, 292.5, 250, 202.5);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, 392.5, 360, 315, 267.5, 217.5);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, 425, 390, 340, 290, 235);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, 467.5, 427.5, 375, 320, 257.5);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, 512.5, 470, 410, 350, 282.5);
                return GetPerformanceClass(liftedWeight, 540, 495, 432.5, 370, 297.5);
            }

            // A null division is scored as open for women too. Open women have no 43 row, so a
            // body weight of 45 lands in the 47 row.
            if (sex == Sex.Female && (division == null || division.Category == DivisionCategory.Open) && isPowerlifts)
            {
                // For example, an open woman weighing 60 fails the 47, 52 and 57 tests and stops
                // at the 63 row. Her thresholds run from 447.5 down to 247.5.
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, 357.5, 327.5, 287.5, 245, 197.5);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, 385, 352.5, 310, 262.5, 212.5);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, 412.5, 380, 332.5, 282.5, 227.5);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, 447.5, 410, 357.5, 305, 247.5);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, 492.5, 450, 395, 335, 272.5);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, 537.5, 492.5, 432.5, 367.5, 297.5);
                // This row takes every open woman heavier than 84.
                return GetPerformanceClass(liftedWeight, 570, 522.5, 457.5, 390, 315);
            }

            // These rows repeat the women's junior rows from the 47 bracket upward. The two tables
            // are separate literals, so a change to one does not carry over to the other.
            if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 1 && isPowerlifts)
            {
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, 340, 310, 272.5, 232.5, 187.5);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, 365, 335, 292.5, 250, 202.5);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, 392.5, 360, 315, 267.5, 217.5);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, 425, 390, 340, 290, 235);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, 467.5, 427.5, 375, 320, 257.5);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, 512.5, 470, 410, 350, 282.5);
                return GetPerformanceClass(liftedWeight, 540, 495, 432.5, 370, 297.5);
            }

            // Women's Masters has only two tables, with sub-division 2 and above sharing this one,
            // where men have three. A women's Masters division with a SubDivision below 1 matches
            // neither table and gets null.
            if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 2 && isPowerlifts)
            {
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, 302.5, 277.5, 242.5, 207.5, 167.5);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, 327.5, 300, 262.5, 222.5, 180);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, 352.5, 322.5, 282.5, 240, 195);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, 380, 347.5, 305, 260, 210);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, 417.5, 382.5, 335, 285, 230);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, 457.5, 420, 367.5, 312.5, 252.5);
                return GetPerformanceClass(liftedWeight, 485, 442.5, 387.5, 330, 267.5);
            }

            // Sub-junior women's bench rows again leave the first slot null. The lightest row's
            // lowest threshold is 25.
            if (sex == Sex.Female && division != null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 43m)
                    return GetPerformanceClass(liftedWeight, null, 57.5, 45, 35, 25);
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, null, 60, 47.5, 37.5, 27.5);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, null, 65, 52.5, 40, 30);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, null, 70, 55, 45, 32.5);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, null, 75, 60, 47.5, 35);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, null, 82.5, 65, 52.5, 37.5);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, null, 90, 72.5, 57.5, 42.5);
                return GetPerformanceClass(liftedWeight, null, 95, 77.5, 60, 45);
            }

            // Junior women's bench uses five slots over the eight women's brackets starting at 43.
            if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 43m)
                    return GetPerformanceClass(liftedWeight, 77.5, 60, 50, 42.5, 32.5);
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, 82.5, 65, 52.5, 45, 35);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, 90, 70, 57.5, 47.5, 37.5);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, 95, 75, 62.5, 52.5, 40);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, 105, 82.5, 67.5, 57.5, 42.5);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, 115, 90, 72.5, 62.5, 47.5);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, 125, 97.5, 80, 67.5, 52.5);
                return GetPerformanceClass(liftedWeight, 132.5, 102.5, 85, 72.5, 55);
            }

            // For a null division or the Open category, a woman's bench press is scored here, with
            // brackets starting at 47.
            if (sex == Sex.Female && (division == null || division.Category == DivisionCategory.Open) && exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, 87.5, 75, 65, 55, 45);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, 95, 80, 70, 60, 50);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, 102.5, 85, 75, 65, 52.5);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, 110, 92.5, 80, 70, 57.5);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, 120, 102.5, 87.5, 77.5, 62.5);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, 132.5, 112.5, 97.5, 85, 67.5);
                return GetPerformanceClass(liftedWeight, 140, 117.5, 102.5, 90, 72.5);
            }

            // Sub-division 1 women's bench rows start from the same top value as the junior rows
            // at 47, but the lower slots differ. These are not a copy of the junior table.
            if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 1 && exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, 82.5, 65, 55, 45, 35);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, 90, 70, 60, 47.5, 37.5);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, 97.5, 75, 65, 52.5, 42.5);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, 105, 82.5, 70, 55, 45);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, 115, 90, 75, 60, 50);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, 125, 97.5, 82.5, 67.5, 55);
                return GetPerformanceClass(liftedWeight, 132.5, 105, 87.5, 70, 57.5);
            }

            // Sub-division 2 and every higher one share this women's bench table.
            if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 2 && exercise == Exercise.Benchpress)
            {
                if (bodyWeight <= 47m)
                    return GetPerformanceClass(liftedWeight, 75, 60, 47.5, 37.5, 27.5);
                if (bodyWeight <= 52m)
                    return GetPerformanceClass(liftedWeight, 80, 65, 52.5, 40, 30);
                if (bodyWeight <= 57m)
                    return GetPerformanceClass(liftedWeight, 85, 70, 55, 42.5, 32.5);
                if (bodyWeight <= 63m)
                    return GetPerformanceClass(liftedWeight, 92.5, 75, 60, 45, 35);
                if (bodyWeight <= 72m)
                    return GetPerformanceClass(liftedWeight, 102.5, 82.5, 67.5, 50, 37.5);
                if (bodyWeight <= 84m)
                    return GetPerformanceClass(liftedWeight, 112.5, 90, 72.5, 55, 42.5);
                // Every woman in sub-division 2 or higher who weighs more than 84 is scored on
                // this row.
                return GetPerformanceClass(liftedWeight, 117.5, 95, 77.5, 57.5, 45);
            }

            // This is reached when no block matches. That covers a sex other than Male or Female,
            // a category outside SubJuniors, Juniors, Open and Masters, a Masters SubDivision that
            // no table covers, or an exercise that is neither Powerlifting, Benchpress nor null.
            // Callers receive null and must handle it.
            return null;
        }
    }
}
