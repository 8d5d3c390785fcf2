/*
 * Picks a set of four lift-weight thresholds from fixed tables and passes them, with the lifted
 * weight, to the GetPerformanceClass helper. The table is chosen first by sex, then by division
 * category (and Masters sub-division), then by whether the lift is a full powerlifting total or a
 * bench press. Within that table, the athlete's body weight picks one row. Each table is a chain
 * of `<=` tests on ascending upper bounds, so the first bound the weight fits wins. A combination
 * that no block matches gets null back instead of a class.
 */
using Powerlifter.Types;

namespace Powerlifter.Rules.Performance
{
    public partial class CSST : PerformanceTables
    {
        /// <summary>
        /// Tests the blocks from top to bottom and returns from the first one whose sex, division
        /// and exercise conditions hold. Each block calls GetPerformanceClass with the lifted
        /// weight, null and four thresholds in descending order. The conditions never overlap, so
        /// moving a whole block does not change any result. Inside a block, the order of the
        /// ternary rows does matter. A sex value other than Male or Female, an exercise other than
        /// powerlifting or bench press, or an unlisted division category all fall through to null.
        /// </summary>
        private PerformanceClass? GetPerformanceClass_20050101(Types.Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight, bool isRaw)
        {
            // A null exercise counts as a powerlifting total, so callers that give no exercise get
            // the powerlifting tables and never the bench press ones.
            bool isPowerlifting = (exercise == null || exercise == Exercise.Powerlifting);

            // With a null division, `division?.Category` is null and never equals an enum value. A
            // null division therefore skips every block that tests a category this way and only
            // matches the Open blocks, which check for null explicitly.
            if (sex == Sex.Male && division?.Category == DivisionCategory.SubJuniors && isPowerlifting)
            {
                // Male body weight bounds run 52, 56, 60, 67.5, 75, 82.5, 90, 100, 110 and 125,
                // and each bound includes the weight equal to it. Anything heavier falls to the
                // last row. For example, 75.0 kg uses the 75 row and 75.1 kg uses the 82.5 row. A
                // zero or negative body weight passes the first test and gets the lightest row.
                return bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 407.5, 362.5, 317.5, 272.5) :
                       bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 440.0, 390.0, 342.5, 295.0) :
                       bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 470.0, 417.5, 367.5, 315.0) :
                       bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 520.0, 462.5, 405.0, 347.5) :
                       bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 562.5, 500.0, 437.5, 375.0) :
                       bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 597.5, 532.5, 465.0, 400.0) :
                       bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 627.5, 557.5, 487.5, 420.0) :
                       bodyWeight <= 100m ? GetPerformanceClass(liftedWeight, null, 657.5, 585.0, 512.5, 440.0) :
                       bodyWeight <= 110m ? GetPerformanceClass(liftedWeight, null, 680.0, 605.0, 530.0, 455.0) :
                       bodyWeight <= 125m ? GetPerformanceClass(liftedWeight, null, 702.5, 625.0, 547.5, 470.0) :
                       GetPerformanceClass(liftedWeight, null, 725.0, 647.5, 567.5, 485.0);
            }
            // Masters sub-division 1 shares the Juniors thresholds for men's powerlifting. The
            // parenthesised Masters test needs both the category and the sub-division to match.
            if (sex == Sex.Male && (division?.Category == DivisionCategory.Juniors || (division?.Category == DivisionCategory.Masters && division?.SubDivision == 1)) && isPowerlifting)
            {
                // Same eleven male weight bounds as the other tables. For example, a 68 kg junior
                // fails `<= 67.5m` and stops at `<= 75m`, which gives 610.0, 542.5, 480.0 and
                // 415.0.
                return bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 442.5, 395.0, 347.5, 300.0) :
                       bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 477.5, 425.0, 375.0, 322.5) :
                       bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 510.0, 455.0, 400.0, 345.0) :
                       bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 565.0, 502.5, 442.5, 382.5) :
                       bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 610.0, 542.5, 480.0, 415.0) :
                       bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 650.0, 577.5, 510.0, 440.0) :
                       bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 682.5, 605.0, 535.0, 460.0) :
                       bodyWeight <= 100m ? GetPerformanceClass(liftedWeight, null, 715.0, 635.0, 560.0, 482.5) :
                       bodyWeight <= 110m ? GetPerformanceClass(liftedWeight, null, 740.0, 657.5, 580.0, 500.0) :
                       bodyWeight <= 125m ? GetPerformanceClass(liftedWeight, null, 762.5, 680.0, 600.0, 517.5) :
                       GetPerformanceClass(liftedWeight, null, 792.5, 702.5, 620.0, 535.0);
            }

            // `division == null` is tested first, so `division.Category` is only read when
            // division exists. A missing division is treated as Open.
            if (sex == Sex.Male && (division == null || division.Category == DivisionCategory.Open) && isPowerlifting)
            {
                // Worked row: a 90.5 kg open lifter fails `<= 90m` and matches `<= 100m`, so
                // GetPerformanceClass receives 750.0, 675.0, 600.0 and 525.0.
                return bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 465.0, 417.5, 372.5, 325.0) :
                       bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 500.0, 450.0, 400.0, 350.0) :
                       bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 535.0, 482.5, 427.5, 375.0) :
                       bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 590.0, 532.5, 472.5, 415.0) :
                       bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 640.0, 575.0, 510.0, 447.5) :
                       bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 682.5, 612.5, 542.5, 475.0) :
                       bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 715.0, 642.5, 570.0, 500.0) :
                       bodyWeight <= 100m ? GetPerformanceClass(liftedWeight, null, 750.0, 675.0, 600.0, 525.0) :
                       bodyWeight <= 110m ? GetPerformanceClass(liftedWeight, null, 775.0, 697.5, 620.0, 542.5) :
                       bodyWeight <= 125m ? GetPerformanceClass(liftedWeight, null, 800.0, 720.0, 640.0, 560.0) :
                       GetPerformanceClass(liftedWeight, null, 825.0, 742.5, 660.0, 577.5);
            }

            // Only Masters sub-division 2 matches here. Sub-division 1 was taken by the Juniors
            // block above, and 3 and up go to the next block.
            if (sex == Sex.Male && division?.Category == DivisionCategory.Masters && division?.SubDivision == 2 && isPowerlifting)
            {
                // Rows follow the same ascending bounds. Each row's four values are lower than the
                // Open row for the same bound.
                return bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 421.5, 367.5, 325.0, 280.0) :
                       bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 445.0, 397.5, 350.0, 302.5) :
                       bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 475.0, 425.0, 372.5, 322.5) :
                       bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 525.0, 470.0, 412.5, 355.0) :
                       bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 567.5, 507.5, 447.5, 385.0) :
                       bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 605.0, 540.0, 475.0, 410.0) :
                       bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 635.0, 567.5, 497.5, 430.0) :
                       bodyWeight <= 100m ? GetPerformanceClass(liftedWeight, null, 665.0, 595.0, 522.5, 452.5) :
                       bodyWeight <= 110m ? GetPerformanceClass(liftedWeight, null, 687.5, 615.0, 540.0, 467.5) :
                       bodyWeight <= 125m ? GetPerformanceClass(liftedWeight, null, 712.5, 635.0, 557.5, 482.5) :
                       GetPerformanceClass(liftedWeight, null, 735.0, 657.5, 577.5, 500.0);
            }

            // The comparison is lifted over the nullable result of `division?.SubDivision`. It is
            // false when division is null, so every Masters sub-division from 3 upward shares this
            // one table. Sub-division 0 or below matches no Masters block and returns null.
            if (sex == Sex.Male && division?.Category == DivisionCategory.Masters && division?.SubDivision >= 3 && isPowerlifting)
            {
                // Same bounds. Rows above 125 kg use the last call, 650.0 down to 412.5.
                return bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 365.0, 320.0, 277.5, 232.5) :
                       bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 392.5, 345.0, 297.5, 250.0) :
                       bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 420.0, 370.0, 317.5, 267.5) :
                       bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 465.0, 407.5, 352.5, 295.0) :
                       bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 502.5, 442.5, 380.0, 320.0) :
                       bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 535.0, 470.0, 405.0, 340.0) :
                       bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 562.5, 492.5, 425.0, 357.5) :
                       bodyWeight <= 100m ? GetPerformanceClass(liftedWeight, null, 590.0, 517.5, 445.0, 375.0) :
                       bodyWeight <= 110m ? GetPerformanceClass(liftedWeight, null, 610.0, 535.0, 460.0, 387.5) :
                       bodyWeight <= 125m ? GetPerformanceClass(liftedWeight, null, 630.0, 552.5, 475.0, 400.0) :
                       GetPerformanceClass(liftedWeight, null, 650.0, 572.5, 492.5, 412.5);
            }

            // For the men's bench press, SubJuniors and Masters sub-division 2 share one table.
            // This pairing differs from the powerlifting tables, where Masters sub-division 2 has
            // its own table.
            if (sex == Sex.Male && (division?.Category == DivisionCategory.SubJuniors || (division?.Category == DivisionCategory.Masters && division?.SubDivision == 2)) && exercise == Exercise.Benchpress)
            {
                // Example: an 80 kg sub-junior bench press matches `<= 82.5m`, so the thresholds
                // are 157.5, 137.5, 120.0 and 105.0.
                return bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 107.5, 95.0, 82.5, 72.5) :
                       bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 115.0, 100.0, 87.5, 77.5) :
                       bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 122.5, 107.5, 95.0, 82.5) :
                       bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 137.5, 120.0, 105.0, 90.0) :
                       bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 147.5, 130.0, 112.5, 97.5) :
                       bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 157.5, 137.5, 120.0, 105.0) :
                       bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 165.0, 145.0, 125.0, 110.0) :
                       bodyWeight <= 100m ? GetPerformanceClass(liftedWeight, null, 172.5, 152.5, 132.5, 115.0) :
                       bodyWeight <= 110m ? GetPerformanceClass(liftedWeight, null, 180.0, 157.5, 135.0, 120.0) :
                       bodyWeight <= 125m ? GetPerformanceClass(liftedWeight, null, 185.0, 162.5, 140.0, 122.5) :
                       GetPerformanceClass(liftedWeight, null, 192.5, 167.5, 145.0, 127.5);
            }

            // Juniors and Masters sub-division 1 share the men's bench table, as they do for
            // powerlifting. The exercise must be exactly Benchpress, so a null exercise never
            // reaches this block.
            if (sex == Sex.Male && (division?.Category == DivisionCategory.Juniors || (division?.Category == DivisionCategory.Masters && division?.SubDivision == 1)) && exercise == Exercise.Benchpress)
            {
                // Same eleven bounds. A 125.0 kg lifter still takes the `<= 125m` row, 205.0 to
                // 135.0.
                return bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 115.0, 102.5, 90.0, 77.5) :
                       bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 125.0, 110.0, 97.5, 82.5) :
                       bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 135.0, 120.0, 105.0, 90.0) :
                       bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 150.0, 132.5, 117.5, 100.0) :
                       bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 162.5, 142.5, 127.5, 107.5) :
                       bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 172.5, 152.5, 135.0, 115.0) :
                       bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 185.0, 160.0, 142.5, 120.0) :
                       bodyWeight <= 100m ? GetPerformanceClass(liftedWeight, null, 190.0, 167.5, 150.0, 127.5) :
                       bodyWeight <= 110m ? GetPerformanceClass(liftedWeight, null, 197.5, 175.0, 155.0, 132.5) :
                       bodyWeight <= 125m ? GetPerformanceClass(liftedWeight, null, 205.0, 180.0, 160.0, 135.0) :
                       GetPerformanceClass(liftedWeight, null, 210.0, 187.5, 165.0, 140.0);
            }

            // The sex test wraps the Open bench check instead of sitting in the same condition. It
            // behaves the same as the combined form used by the other blocks.
            if (sex == Sex.Male)
            {
                // Like the powerlifting Open check, a null division counts as Open here, and
                // `division.Category` is only read after the null test.
                if (exercise == Exercise.Benchpress && (division == null || division.Category == DivisionCategory.Open))
                {
                    // Open men's bench rows. Example: 100.0 kg matches `<= 100m` and gives 207.5,
                    // 185.0, 165.0 and 142.5.
                    return bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 127.5, 115.0, 102.5, 87.5) :
                        bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 137.5, 122.5, 110.0, 95.0) :
                        bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 147.5, 132.5, 117.5, 102.5) :
                        bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 162.5, 145.0, 130.0, 112.5) :
                        bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 177.5, 157.5, 140.0, 122.5) :
                        bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 187.5, 167.5, 150.0, 130.0) :
                        bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 197.5, 175.0, 157.5, 135.0) :
                        bodyWeight <= 100m ? GetPerformanceClass(liftedWeight, null, 207.5, 185.0, 165.0, 142.5) :
                        bodyWeight <= 110m ? GetPerformanceClass(liftedWeight, null, 215.0, 190.0, 170.0, 147.5) :
                        bodyWeight <= 125m ? GetPerformanceClass(liftedWeight, null, 222.5, 197.5, 175.0, 152.5) :
                        GetPerformanceClass(liftedWeight, null, 230.0, 205.0, 182.5, 157.5);
                }
            }

            // Masters sub-division 3 and up get their own men's bench table. Earlier blocks cannot
            // catch these lifters, because their conditions need sub-division 1 or 2, Juniors,
            // SubJuniors or Open.
            if (sex == Sex.Male && division?.Category == DivisionCategory.Masters && division?.SubDivision >= 3 && exercise == Exercise.Benchpress)
            {
                // Some thresholds here are written as whole-number literals without a decimal
                // point, for example 100 and 85. The weight bounds are the same as in the other
                // male tables.
                return bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 100, 85, 72.5, 62.5) :
                   bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 107.5, 92.5, 80, 67.5) :
                   bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 115, 97.5, 85, 72.5) :
                   bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 125, 107.5, 92.5, 80) :
                   bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 135, 117.5, 100, 87.5) :
                   bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 145, 125, 107.5, 92.5) :
                   bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 152.5, 130, 112.5, 97.5) :
                   bodyWeight <= 100m ? GetPerformanceClass(liftedWeight, null, 160, 137.5, 117.5, 102.5) :
                   bodyWeight <= 110m ? GetPerformanceClass(liftedWeight, null, 165, 142.5, 122.5, 105) :
                   bodyWeight <= 125m ? GetPerformanceClass(liftedWeight, null, 170, 147.5, 127.5, 110) :
                   GetPerformanceClass(liftedWeight, null, 177.5, 152.5, 130, 112.5);
            }


            // The women's tables start here. They follow the same pattern of division and exercise
            // tests as the men's, but use a different set of weight bounds.
            if (sex == Sex.Female && division?.Category == DivisionCategory.SubJuniors && isPowerlifting)
            {
                // Female bounds run 44, 48, 52, 56, 60, 67.5, 75, 82.5 and 90, giving ten rows,
                // and anything over 90 uses the last row. Example: 49 kg fails `<= 48m`, matches
                // `<= 52m`, and gets 287.5, 250.0, 215.0 and 180.0.
                return bodyWeight <= 44m ? GetPerformanceClass(liftedWeight, null, 255.0, 222.5, 190.0, 160.0) :
                    bodyWeight <= 48m ? GetPerformanceClass(liftedWeight, null, 272.5, 235.0, 202.5, 170.0) :
                    bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 287.5, 250.0, 215.0, 180.0) :
                    bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 305.0, 265.0, 227.5, 192.5) :
                    bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 322.5, 280.0, 240.0, 202.5) :
                    bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 352.5, 305.0, 262.5, 220.0) :
                    bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 377.5, 330.0, 282.5, 237.5) :
                    bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 400.0, 347.5, 297.5, 250.0) :
                    bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 415.0, 360.0, 310.0, 260.0) :
                    GetPerformanceClass(liftedWeight, null, 437.5, 380.0, 325.0, 275.0);
            }

            // For women's powerlifting, Masters sub-division 1 again shares the Juniors table.
            if (sex == Sex.Female && (division?.Category == DivisionCategory.Juniors || (division?.Category == DivisionCategory.Masters && division?.SubDivision == 1)) && isPowerlifting)
            {
                // Same ten female bounds. A 90.01 kg junior misses `<= 90m` and takes the final
                // call, 495.0 down to 310.0.
                return bodyWeight <= 44m ? GetPerformanceClass(liftedWeight, null, 290.0, 250.0, 215.0, 180.0) :
                    bodyWeight <= 48m ? GetPerformanceClass(liftedWeight, null, 307.5, 265.0, 230.0, 192.5) :
                    bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 327.5, 282.5, 245.0, 205.0) :
                    bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 345.0, 300.0, 260.0, 217.5) :
                    bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 365.0, 317.5, 275.0, 230.0) :
                    bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 397.5, 345.0, 300.0, 250.0) :
                    bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 427.5, 370.0, 320.0, 267.5) :
                    bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 452.5, 390.0, 337.5, 282.5) :
                    bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 470.0, 407.5, 352.5, 295.0) :
                    GetPerformanceClass(liftedWeight, null, 495.0, 427.5, 370.0, 310.0);
            }

            // A null division is read as Open for women as well, and the null check guards the
            // category read.
            if (sex == Sex.Female && (division == null || division.Category == DivisionCategory.Open) && isPowerlifting)
            {
                // Open women's powerlifting rows. Example: 60.0 kg matches `<= 60m` and gives
                // 390.0, 340.0, 290.0 and 240.0.
                return bodyWeight <= 44m ? GetPerformanceClass(liftedWeight, null, 310.0, 270.0, 230.0, 190.0) :
                    bodyWeight <= 48m ? GetPerformanceClass(liftedWeight, null, 330.0, 287.5, 245.0, 202.5) :
                    bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 350.0, 305.0, 260.0, 215.0) :
                    bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 370.0, 322.5, 275.0, 227.5) :
                    bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 390.0, 340.0, 290.0, 240.0) :
                    bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 427.5, 372.5, 317.5, 262.5) :
                    bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 460.0, 400.0, 340.0, 280.0) :
                    bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 485.0, 422.5, 360.0, 297.5) :
                    bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 505.0, 440.0, 375.0, 310.0) :
                    GetPerformanceClass(liftedWeight, null, 527.5, 460.0, 392.5, 325.0);
            }


            // Unlike the men's tables, women's Masters sub-division 2 and every higher
            // sub-division share one powerlifting table. Sub-division 1 was already matched by the
            // Juniors block.
            if (sex == Sex.Female && division?.Category == DivisionCategory.Masters && division?.SubDivision >= 2 && isPowerlifting)
            {
                // Same female bounds. A 44.0 kg lifter takes the first row, 262.5 to 160.0.
                return bodyWeight <= 44m ? GetPerformanceClass(liftedWeight, null, 262.5, 225.0, 192.5, 160.0) :
                       bodyWeight <= 48m ? GetPerformanceClass(liftedWeight, null, 277.5, 240.0, 205.0, 170.0) :
                       bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 295.0, 255.0, 217.5, 180.0) :
                       bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 312.5, 270.0, 230.0, 192.5) :
                       bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 330.0, 285.0, 242.5, 202.5) :
                       bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 360.0, 312.5, 265.0, 220.0) :
                       bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 387.5, 335.0, 285.0, 237.5) :
                       bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 407.5, 352.5, 300.0, 250.0) :
                       bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 425.0, 367.5, 312.5, 262.5) :
                       GetPerformanceClass(liftedWeight, null, 447.5, 387.5, 330.0, 275.0);
            }

            // Only SubJuniors use this women's bench table. No Masters sub-division shares it,
            // unlike the men's SubJuniors bench table.
            if (sex == Sex.Female && division?.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
            {
                // Example: a 70 kg sub-junior fails `<= 67.5m`, matches `<= 75m`, and gets 82.5,
                // 67.5, 55 and 42.5.
                return bodyWeight <= 44m ? GetPerformanceClass(liftedWeight, null, 55, 45, 37.5, 27.5) :
                    bodyWeight <= 48m ? GetPerformanceClass(liftedWeight, null, 60, 47.5, 40, 30) :
                    bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 62.5, 52.5, 42.5, 32.5) :
                    bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 67.5, 55, 45, 35) :
                    bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 70, 57.5, 47.5, 37.5) :
                    bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 75, 62.5, 52.5, 40) :
                    bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 82.5, 67.5, 55, 42.5) :
                    bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 87.5, 72.5, 60, 45) :
                    bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 90, 75, 62.5, 47.5) :
                    GetPerformanceClass(liftedWeight, null, 95, 77.5, 65, 50);
            }

            // Juniors and Masters sub-division 1 share the women's bench table. The exercise must
            // be Benchpress, not null.
            if (sex == Sex.Female && (division?.Category == DivisionCategory.Juniors || (division?.Category == DivisionCategory.Masters && division?.SubDivision == 1)) && exercise == Exercise.Benchpress)
            {
                // Same ten bounds. The `<= 52m` row passes 67.5, 55.5, 45 and 35, which still run
                // in descending order.
                return bodyWeight <= 44m ? GetPerformanceClass(liftedWeight, null, 60, 50, 40, 30) :
                    bodyWeight <= 48m ? GetPerformanceClass(liftedWeight, null, 62.5, 52.5, 42.5, 32.5) :
                    bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 67.5, 55.5, 45, 35) :
                    bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 70, 60, 47.5, 37.5) :
                    bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 75, 62.5, 50, 40) :
                    bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 82.5, 67.5, 55, 42.5) :
                    bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 87.5, 72.5, 57.5, 47.5) :
                    bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 92.5, 77.5, 62.5, 50) :
                    bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 97.5, 80, 65, 52.5) :
                    GetPerformanceClass(liftedWeight, null, 102.5, 85, 67.5, 55);
            }

            // Written with the same nested shape as the men's Open bench block, and it behaves the
            // same as a single combined condition.
            if (sex == Sex.Female)
            {
                // A null division or the Open category leads here for the women's bench press. The
                // null test comes first so `division.Category` is never read on null.
                if (exercise == Exercise.Benchpress && (division == null || division.Category == DivisionCategory.Open))
                {
                    // Example: a 44.0 kg open lifter matches the first test, `<= 44m`, and gets
                    // 67.5, 60, 52.5 and 42.5.
                    return bodyWeight <= 44m ? GetPerformanceClass(liftedWeight, null, 67.5, 60, 52.5, 42.5) :
                    bodyWeight <= 48m ? GetPerformanceClass(liftedWeight, null, 72.5, 65, 57.5, 45) :
                        bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 75, 67.5, 60, 50) :
                        bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 80, 72.5, 65, 52.5) :
                        bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 85, 75, 67.5, 55) :
                        bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 92.5, 82.5, 72.5, 60) :
                        bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 100, 90, 80, 65) :
                        bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 105, 95, 85, 67.5) :
                        bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 110, 97.5, 87.5, 70) :
                        GetPerformanceClass(liftedWeight, null, 115, 102.5, 92.5, 75);
                }
            }

            // Women's Masters sub-division 2 and above share this bench table, just as they share
            // one powerlifting table.
            if (sex == Sex.Female && division?.Category == DivisionCategory.Masters && division?.SubDivision >= 2 && exercise == Exercise.Benchpress)
            {
                // Same female bounds. Anything over 90 kg takes the last call, 92.5 down to 45.
                return bodyWeight <= 44m ? GetPerformanceClass(liftedWeight, null, 52.5, 45, 32.5, 25) :
                    bodyWeight <= 48m ? GetPerformanceClass(liftedWeight, null, 55, 47.5, 35, 27.5) :
                    bodyWeight <= 52m ? GetPerformanceClass(liftedWeight, null, 60, 50, 37.5, 30) :
                    bodyWeight <= 56m ? GetPerformanceClass(liftedWeight, null, 65, 52.5, 40, 30) :
                    bodyWeight <= 60m ? GetPerformanceClass(liftedWeight, null, 67.5, 55, 42.5, 32.5) :
                    bodyWeight <= 67.5m ? GetPerformanceClass(liftedWeight, null, 72.5, 60, 47.5, 35) :
                    bodyWeight <= 75m ? GetPerformanceClass(liftedWeight, null, 77.5, 65, 50, 37.5) :
                    bodyWeight <= 82.5m ? GetPerformanceClass(liftedWeight, null, 82.5, 67.5, 52.5, 40) :
                    bodyWeight <= 90m ? GetPerformanceClass(liftedWeight, null, 87.5, 70, 55, 42.5) :
                    GetPerformanceClass(liftedWeight, null, 92.5, 75, 57.5, 45);
            }

            // Reached when no block matched. This covers an exercise other than powerlifting or
            // bench press, a category or sub-division not listed for that sex, or a sex other than
            // Male or Female.
            return null;
        }
    }
}
