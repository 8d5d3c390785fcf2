/*
 * Maps one lift to a performance class for this rule set. It picks a row of five thresholds from
 * the lifter's sex, raw flag, division category and subdivision, exercise and body-weight bracket,
 * then passes the lifted weight and that row to GetPerformanceClass. Requests with no row of their
 * own here are passed on unchanged to GetPerformanceClass_20130101 for raw lifts and to
 * GetPerformanceClass_20110101 otherwise, so those lifters get results from the older tables.
 * Exercises other than a total or a bench press, raw female bench requests in untested divisions,
 * and an unmatched sex return null. Nothing is stored between calls, and the order of the branch
 * chain decides which row wins.
 */
using Powerlifter.Types;

namespace Powerlifter.Rules.Performance
{
    public partial class CSST : PerformanceTables
    {
        /// <summary>
        /// 2014-01-01 Performance classes
        /// </summary>
        private PerformanceClass? GetPerformanceClass_20140101(Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight, bool isRaw)
        {
            // A null exercise counts as a full powerlifting total, so a caller that passes no
            // exercise gets the total tables. Any other exercise that is not Benchpress makes this
            // false and also fails every Benchpress test, so it falls through to a null return in
            // either branch.
            bool isPowerliftingLift = exercise == null || exercise == Exercise.Powerlifting;

            // Raw and non-raw lifts use separate tables and separate fallbacks. Raw requests with
            // no row here go to GetPerformanceClass_20130101, and non-raw ones go to
            // GetPerformanceClass_20110101. The raw flag is passed on unchanged, so the called
            // method makes its own choice between raw and non-raw tables.
            if (isRaw)
            {
                // Male raw totals have their own rows only for Masters subdivisions 1, 2, 3, and 4
                // or above. Each Masters test checks division != null before reading Category, so
                // a null division short-circuits to false. A null division, a non-Masters
                // category, or a Masters subdivision below 1 skips these four blocks and reaches
                // the male total catch-all further down, which hands the request to
                // GetPerformanceClass_20130101.
                if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 1 && isPowerliftingLift)
                {
                    // Bracket limits are inclusive upper bounds. A lifter at exactly 59 uses the
                    // first row, 59.5 uses the second, and anything over 120 uses the final else,
                    // so zero or negative weights land in the lightest row. Each row passes its
                    // five thresholds from highest to lowest. For example, a subdivision 1 master
                    // at 80 fails <= 59, 66 and 74, then passes <= 83 and gets 652.5, 585.0,
                    // 517.5, 442.5, 367.5. The literals are all multiples of 0.5, so the
                    // decimal-to-double casts are exact.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)502.5M, (double)450.0M, (double)397.5M, (double)340.0M, (double)282.5M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)555.0M, (double)497.5M, (double)440.0M, (double)375.0M, (double)312.5M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)605.0M, (double)542.5M, (double)480.0M, (double)410.0M, (double)340.0M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)652.5M, (double)585.0M, (double)517.5M, (double)442.5M, (double)367.5M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)692.5M, (double)620.0M, (double)550.0M, (double)470.0M, (double)390.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)727.5M, (double)652.5M, (double)577.5M, (double)495.0M, (double)410.0M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)757.5M, (double)680.0M, (double)600.0M, (double)512.5M, (double)427.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)775.0M, (double)695.0M, (double)615.0M, (double)525.0M, (double)435.0M);
                }
                else if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 2 && isPowerliftingLift)
                {
                    // These rows use the same eight male brackets as subdivision 1 but have lower
                    // thresholds at each weight. At the lightest bracket the top value is 472.5
                    // here and 502.5 in subdivision 1. For example, a subdivision 2 master
                    // weighing 80 passes <= 83 and gets 615.0, 547.5, 480.0, 405.0, 330.0. Any
                    // change to a row must keep the five values in descending order, because every
                    // row in this method is written that way.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)472.5M, (double)422.5M, (double)370.0M, (double)312.5M, (double)255.0M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)522.5M, (double)465.0M, (double)407.5M, (double)345.0M, (double)280.0M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)570.0M, (double)507.5M, (double)445.0M, (double)375.0M, (double)305.0M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)615.0M, (double)547.5M, (double)480.0M, (double)405.0M, (double)330.0M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)652.5M, (double)580.0M, (double)510.0M, (double)430.0M, (double)350.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)687.5M, (double)610.0M, (double)535.0M, (double)452.5M, (double)367.5M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)712.5M, (double)635.0M, (double)557.5M, (double)470.0M, (double)382.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)730.0M, (double)650.0M, (double)570.0M, (double)480.0M, (double)392.5M);
                }
                else if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 3 && isPowerliftingLift)
                {
                    // This is the subdivision 3 table for raw male totals. A lifter at 100 fails
                    // <= 93, passes <= 105 and gets 577.5, 520.0, 460.0, 395.0, 327.5. A lifter
                    // exactly at a limit such as 105 also uses that row, and only a weight above
                    // 120 reaches the last else.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)397.5M, (double)357.5M, (double)317.5M, (double)272.5M, (double)225.0M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)440.0M, (double)395.0M, (double)350.0M, (double)300.0M, (double)247.5M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)480.0M, (double)430.0M, (double)382.5M, (double)327.5M, (double)270.0M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)517.5M, (double)465.0M, (double)412.5M, (double)352.5M, (double)292.5M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)550.0M, (double)495.0M, (double)437.5M, (double)375.0M, (double)310.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)577.5M, (double)520.0M, (double)460.0M, (double)395.0M, (double)327.5M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)600.0M, (double)540.0M, (double)477.5M, (double)410.0M, (double)340.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)615.0M, (double)552.5M, (double)490.0M, (double)420.0M, (double)347.5M);
                }
                else if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 4 && isPowerliftingLift)
                {
                    // The test is >= 4, so subdivision 5 and higher share this table with 4, and
                    // any new subdivision above 4 lands here unless a new branch is placed before
                    // this one. A lifter at 130 is over every limit and gets the last row: 580.0,
                    // 517.5, 455.0, 382.5, 312.5. The male total catch-all below must stay after
                    // all four Masters blocks, because it matches every male total and would
                    // otherwise make them unreachable.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)375.0M, (double)335.0M, (double)295.0M, (double)247.5M, (double)202.5M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)415.0M, (double)370.0M, (double)325.0M, (double)275.0M, (double)222.5M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)452.5M, (double)402.5M, (double)355.0M, (double)300.0M, (double)242.5M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)487.5M, (double)435.0M, (double)382.5M, (double)322.5M, (double)262.5M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)517.5M, (double)462.5M, (double)405.0M, (double)342.5M, (double)280.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)545.0M, (double)485.0M, (double)427.5M, (double)360.0M, (double)292.5M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)565.0M, (double)505.0M, (double)445.0M, (double)375.0M, (double)305.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)580.0M, (double)517.5M, (double)455.0M, (double)382.5M, (double)312.5M);
                }
                else if (sex == Sex.Male && isPowerliftingLift)
                    return GetPerformanceClass_20130101(division, bodyWeight, sex, exercise, liftedWeight, isRaw);
                else if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 1 && exercise == Exercise.Benchpress)
                {
                    // Bench rows are reached only by male requests that are not totals, because
                    // the catch-all above returns for every male total whatever the division. Raw
                    // male bench follows the same pattern as totals: Masters subdivisions 1 to 4+
                    // have their own rows and the rest fall back. A subdivision 1 master at 70
                    // fails <= 66, passes <= 74 and gets 167.5, 152.5, 135.0, 117.5, 100.0.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)137.5M, (double)127.5M, (double)112.5M, (double)97.5M, (double)82.5M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)152.5M, (double)140.0M, (double)125.0M, (double)107.5M, (double)92.5M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)167.5M, (double)152.5M, (double)135.0M, (double)117.5M, (double)100.0M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)180.0M, (double)165.0M, (double)147.5M, (double)127.5M, (double)107.5M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)190.0M, (double)175.0M, (double)155.0M, (double)135.0M, (double)115.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)200.0M, (double)185.0M, (double)162.5M, (double)142.5M, (double)120.0M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)210.0M, (double)190.0M, (double)170.0M, (double)147.5M, (double)125.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)215.0M, (double)195.0M, (double)175.0M, (double)152.5M, (double)127.5M);
                }
                else if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 2 && exercise == Exercise.Benchpress)
                {
                    // This is the subdivision 2 raw bench table, using the same male brackets from
                    // 59 to above 120. A lifter at exactly 93 passes <= 93 and gets 175.0, 160.0,
                    // 142.5, 125.0, 105.0. A lifter at 93.1 moves to the next row, which starts at
                    // 185.0.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)127.5M, (double)115.0M, (double)105.0M, (double)90.0M, (double)75.0M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)140.0M, (double)127.5M, (double)115.0M, (double)100.0M, (double)82.5M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)152.5M, (double)140.0M, (double)125.0M, (double)107.5M, (double)90.0M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)165.0M, (double)150.0M, (double)135.0M, (double)117.5M, (double)97.5M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)175.0M, (double)160.0M, (double)142.5M, (double)125.0M, (double)105.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)185.0M, (double)167.5M, (double)150.0M, (double)130.0M, (double)110.0M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)190.0M, (double)175.0M, (double)155.0M, (double)135.0M, (double)112.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)195.0M, (double)177.5M, (double)160.0M, (double)140.0M, (double)115.0M);
                }
                else if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 3 && exercise == Exercise.Benchpress)
                {
                    // This is the subdivision 3 raw bench table. A lifter at 110 fails <= 105,
                    // passes <= 120 and gets 162.5, 147.5, 135.0, 117.5, 100.0. Its top values run
                    // from 107.5 in the lightest bracket to 165.0 in the heaviest, below the
                    // subdivision 2 rows at every weight.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)107.5M, (double)97.5M, (double)90.0M, (double)77.5M, (double)65.0M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)117.5M, (double)107.5M, (double)97.5M, (double)85.0M, (double)72.5M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)130.0M, (double)117.5M, (double)107.5M, (double)92.5M, (double)80.0M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)140.0M, (double)127.5M, (double)115.0M, (double)100.0M, (double)85.0M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)147.5M, (double)135.0M, (double)122.5M, (double)107.5M, (double)90.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)155.0M, (double)142.5M, (double)127.5M, (double)112.5M, (double)95.0M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)162.5M, (double)147.5M, (double)135.0M, (double)117.5M, (double)100.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)165.0M, (double)152.5M, (double)137.5M, (double)120.0M, (double)102.5M);
                }
                else if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 4 && exercise == Exercise.Benchpress)
                {
                    // This table covers subdivision 4 and every higher subdivision. A lifter at 55
                    // passes <= 59 and gets 97.5, 90.0, 80.0, 70.0, 57.5. After this block, the
                    // male bench catch-all sends every remaining male bench request to
                    // GetPerformanceClass_20130101. That includes open, junior and sub-junior
                    // lifters, a null division, and a Masters subdivision below 1.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)97.5M, (double)90.0M, (double)80.0M, (double)70.0M, (double)57.5M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)107.5M, (double)100.0M, (double)90.0M, (double)77.5M, (double)62.5M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)117.5M, (double)107.5M, (double)97.5M, (double)82.5M, (double)70.0M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)127.5M, (double)117.5M, (double)105.0M, (double)90.0M, (double)75.0M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)135.0M, (double)125.0M, (double)112.5M, (double)95.0M, (double)80.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)142.5M, (double)130.0M, (double)117.5M, (double)100.0M, (double)85.0M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)147.5M, (double)135.0M, (double)122.5M, (double)105.0M, (double)87.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)152.5M, (double)140.0M, (double)125.0M, (double)107.5M, (double)90.0M);
                }
                else if (sex == Sex.Male && exercise == Exercise.Benchpress)
                    return GetPerformanceClass_20130101(division, bodyWeight, sex, exercise, liftedWeight, isRaw);
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.SubJuniors && isPowerliftingLift)
                {
                    // Only women have sub-junior total rows here; a male sub-junior total already
                    // went to the male catch-all. Women's brackets are 43, 47, 52, 57, 63, 72, 84
                    // and above. The first threshold is passed as null, so GetPerformanceClass
                    // receives four numeric thresholds, and how it treats the null is up to that
                    // method. A sub-junior at 50 fails <= 47, passes <= 52 and gets null, 205.0,
                    // 175.0, 145.0, 112.5.
                    if (bodyWeight <= 43)
                        return GetPerformanceClass(liftedWeight, null, (double)177.5M, (double)152.5M, (double)125.0M, (double)97.5M);
                    else if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, null, (double)190.0M, (double)162.5M, (double)132.5M, (double)105.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, null, (double)205.0M, (double)175.0M, (double)145.0M, (double)112.5M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, null, (double)220.0M, (double)190.0M, (double)155.0M, (double)120.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, null, (double)237.5M, (double)205.0M, (double)167.5M, (double)130.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, null, (double)262.5M, (double)225.0M, (double)185.0M, (double)142.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, null, (double)285.0M, (double)245.0M, (double)202.5M, (double)157.5M);
                    else
                        return GetPerformanceClass(liftedWeight, null, (double)290.0M, (double)252.5M, (double)205.0M, (double)160.0M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 1 && isPowerliftingLift)
                {
                    // Women's Masters total tables have no 43 bracket, so a master at 43 or below
                    // uses the <= 47 row, as does one at 45. Like the male blocks, each Masters
                    // test guards against a null division before reading Category. A subdivision 1
                    // master at 60 fails <= 57, passes <= 63 and gets 297.5, 265.0, 232.5, 195.0,
                    // 157.5.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)237.5M, (double)212.5M, (double)185.0M, (double)155.0M, (double)125.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)257.5M, (double)227.5M, (double)200.0M, (double)167.5M, (double)135.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)275.0M, (double)245.0M, (double)215.0M, (double)180.0M, (double)145.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)297.5M, (double)265.0M, (double)232.5M, (double)195.0M, (double)157.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)327.5M, (double)292.5M, (double)255.0M, (double)215.0M, (double)175.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)357.5M, (double)320.0M, (double)280.0M, (double)235.0M, (double)190.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)362.5M, (double)325.0M, (double)287.5M, (double)237.5M, (double)192.5M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 2 && isPowerliftingLift)
                {
                    // This is the subdivision 2 raw total table for women. It uses seven brackets
                    // from 47 to above 84, with one fewer row than the sub-junior table above. A
                    // lifter at 84 exactly passes <= 84 and gets 337.5, 297.5, 255.0, 212.5,
                    // 167.5. A lifter at 84.5 uses the final row starting at 342.5.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)222.5M, (double)197.5M, (double)167.5M, (double)140.0M, (double)112.5M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)240.0M, (double)212.5M, (double)182.5M, (double)152.5M, (double)120.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)257.5M, (double)227.5M, (double)195.0M, (double)162.5M, (double)130.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)280.0M, (double)247.5M, (double)212.5M, (double)177.5M, (double)140.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)307.5M, (double)272.5M, (double)232.5M, (double)195.0M, (double)155.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)337.5M, (double)297.5M, (double)255.0M, (double)212.5M, (double)167.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)342.5M, (double)302.5M, (double)262.5M, (double)215.0M, (double)170.0M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 3 && isPowerliftingLift)
                {
                    // This is the subdivision 3 raw total table for women. A lifter at 52 passes
                    // <= 52 and gets 205.0, 180.0, 155.0, 127.5, 100.0. The lightest row starts at
                    // 190.0, below the 222.5 of subdivision 2 at the same bracket.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)190.0M, (double)167.5M, (double)145.0M, (double)117.5M, (double)92.5M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)205.0M, (double)180.0M, (double)155.0M, (double)127.5M, (double)100.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)220.0M, (double)195.0M, (double)167.5M, (double)137.5M, (double)107.5M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)237.5M, (double)210.0M, (double)182.5M, (double)147.5M, (double)117.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)262.5M, (double)230.0M, (double)200.0M, (double)162.5M, (double)127.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)285.0M, (double)252.5M, (double)217.5M, (double)180.0M, (double)140.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)290.0M, (double)257.5M, (double)225.0M, (double)182.5M, (double)142.5M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 4 && isPowerliftingLift)
                {
                    // This table covers subdivision 4 and above. A lifter at 70 passes <= 72 and
                    // gets 235.0, 205.0, 175.0, 140.0, 102.5. The female total catch-all after
                    // this block sends every other raw female total to
                    // GetPerformanceClass_20130101. That includes open and junior lifters, a null
                    // division, and a Masters subdivision below 1. It must stay after the
                    // sub-junior and Masters blocks so that they stay reachable.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)170.0M, (double)150.0M, (double)125.0M, (double)100.0M, (double)75.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)185.0M, (double)160.0M, (double)135.0M, (double)107.5M, (double)80.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)197.5M, (double)172.5M, (double)145.0M, (double)117.5M, (double)85.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)215.0M, (double)187.5M, (double)157.5M, (double)125.0M, (double)92.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)235.0M, (double)205.0M, (double)175.0M, (double)140.0M, (double)102.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)257.5M, (double)225.0M, (double)190.0M, (double)152.5M, (double)112.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)260.0M, (double)227.5M, (double)197.5M, (double)155.0M, (double)115.0M);
                }
                else if (sex == Sex.Female && isPowerliftingLift)
                    return GetPerformanceClass_20130101(division, bodyWeight, sex, exercise, liftedWeight, isRaw);
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
                {
                    // Only requests that are not totals get here, because the female total
                    // catch-all above returns for every total. Sub-junior bench rows again pass
                    // null as the first threshold and start at the 43 bracket. A sub-junior at 60
                    // fails <= 57, passes <= 63 and gets null, 62.5, 52.5, 45.0, 37.5.
                    if (bodyWeight <= 43)
                        return GetPerformanceClass(liftedWeight, null, (double)47.5M, (double)40.0M, (double)35.0M, (double)27.5M);
                    else if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, null, (double)50.0M, (double)42.5M, (double)37.5M, (double)30.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, null, (double)52.5M, (double)45.0M, (double)40.0M, (double)32.5M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, null, (double)57.5M, (double)47.5M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, null, (double)62.5M, (double)52.5M, (double)45.0M, (double)37.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, null, (double)67.5M, (double)57.5M, (double)50.0M, (double)40.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, null, (double)75.0M, (double)62.5M, (double)55.0M, (double)42.5M);
                    else
                        return GetPerformanceClass(liftedWeight, null, (double)77.5M, (double)65.0M, (double)57.5M, (double)45.0M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
                {
                    // Junior women have their own raw bench rows but no raw total rows in this
                    // method. The 43 bracket here carries all five thresholds, unlike the
                    // sub-junior table. A junior at 43 exactly passes <= 43 and gets 57.5, 50.0,
                    // 45.0, 40.0, 32.5.
                    if (bodyWeight <= 43)
                        return GetPerformanceClass(liftedWeight, (double)57.5M, (double)50.0M, (double)45.0M, (double)40.0M, (double)32.5M);
                    else if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)62.5M, (double)55.0M, (double)47.5M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)67.5M, (double)60.0M, (double)52.5M, (double)45.0M, (double)37.5M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)72.5M, (double)62.5M, (double)55.0M, (double)47.5M, (double)40.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)77.5M, (double)67.5M, (double)60.0M, (double)52.5M, (double)42.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)85.0M, (double)75.0M, (double)67.5M, (double)57.5M, (double)47.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)95.0M, (double)82.5M, (double)72.5M, (double)62.5M, (double)52.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)97.5M, (double)85.0M, (double)75.0M, (double)65.0M, (double)55.0M);
                }
                else if (sex == Sex.Female && (division == null || division.Category == DivisionCategory.Open) && exercise == Exercise.Benchpress)
                {
                    // A null division is treated as open for raw female bench. The null test comes
                    // first, so Category is only read when a division exists. This block comes
                    // before the Masters blocks, so a null division never reaches them. Open rows
                    // start at the 47 bracket, so a lifter at 43 uses the <= 47 row: 72.5, 65.0,
                    // 55.0, 45.0, 37.5.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)72.5M, (double)65.0M, (double)55.0M, (double)45.0M, (double)37.5M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)77.5M, (double)70.0M, (double)60.0M, (double)50.0M, (double)40.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)85.0M, (double)75.0M, (double)65.0M, (double)55.0M, (double)42.5M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)90.0M, (double)80.0M, (double)70.0M, (double)57.5M, (double)47.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)100.0M, (double)87.5M, (double)75.0M, (double)62.5M, (double)52.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)110.0M, (double)97.5M, (double)82.5M, (double)70.0M, (double)55.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)115.0M, (double)102.5M, (double)85.0M, (double)72.5M, (double)57.5M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 1 && exercise == Exercise.Benchpress)
                {
                    // This is the subdivision 1 raw bench table for women, using the Masters
                    // brackets from 47 to above 84. A lifter at 75 fails <= 72, passes <= 84 and
                    // gets 100.0, 87.5, 75.0, 65.0, 52.5.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)67.5M, (double)57.5M, (double)50.0M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)72.5M, (double)62.5M, (double)55.0M, (double)45.0M, (double)37.5M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)77.5M, (double)67.5M, (double)57.5M, (double)50.0M, (double)40.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)82.5M, (double)72.5M, (double)62.5M, (double)52.5M, (double)42.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)92.5M, (double)80.0M, (double)70.0M, (double)57.5M, (double)47.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)100.0M, (double)87.5M, (double)75.0M, (double)65.0M, (double)52.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)105.0M, (double)90.0M, (double)77.5M, (double)67.5M, (double)55.0M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 2 && exercise == Exercise.Benchpress)
                {
                    // This is the subdivision 2 raw bench table. A lifter at 90 is over 84 and
                    // gets the last row: 95.0, 80.0, 70.0, 62.5, 50.0. The top values here sit
                    // below the subdivision 1 rows at each bracket, for example 60.0 against 67.5
                    // at 47.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)60.0M, (double)50.0M, (double)45.0M, (double)40.0M, (double)32.5M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)65.0M, (double)55.0M, (double)47.5M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)70.0M, (double)60.0M, (double)52.5M, (double)45.0M, (double)37.5M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)75.0M, (double)65.0M, (double)57.5M, (double)50.0M, (double)40.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)82.5M, (double)70.0M, (double)62.5M, (double)55.0M, (double)45.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)90.0M, (double)77.5M, (double)67.5M, (double)60.0M, (double)47.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)95.0M, (double)80.0M, (double)70.0M, (double)62.5M, (double)50.0M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 3 && exercise == Exercise.Benchpress)
                {
                    // This is the subdivision 3 raw bench table. A lifter at 56 fails <= 52,
                    // passes <= 57 and gets 62.5, 55.0, 45.0, 40.0, 32.5.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)55.0M, (double)47.5M, (double)40.0M, (double)35.0M, (double)27.5M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)57.5M, (double)50.0M, (double)42.5M, (double)37.5M, (double)30.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)62.5M, (double)55.0M, (double)45.0M, (double)40.0M, (double)32.5M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)67.5M, (double)60.0M, (double)50.0M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)75.0M, (double)65.0M, (double)55.0M, (double)47.5M, (double)37.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)82.5M, (double)70.0M, (double)60.0M, (double)52.5M, (double)40.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)85.0M, (double)72.5M, (double)62.5M, (double)55.0M, (double)42.5M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 4 && exercise == Exercise.Benchpress)
                {
                    // This table covers subdivision 4 and above. A lifter at 48 fails <= 47,
                    // passes <= 52 and gets 52.5, 47.5, 40.0, 35.0, 27.5. Unlike the other raw
                    // cases, raw female bench has no fallback after this block. A Masters division
                    // with a subdivision below 1, or a category not tested above, reaches the
                    // final else and returns null rather than going to
                    // GetPerformanceClass_20130101.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)50.0M, (double)45.0M, (double)37.5M, (double)32.5M, (double)25.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)52.5M, (double)47.5M, (double)40.0M, (double)35.0M, (double)27.5M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)57.5M, (double)50.0M, (double)42.5M, (double)37.5M, (double)30.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)62.5M, (double)55.0M, (double)47.5M, (double)40.0M, (double)32.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)67.5M, (double)60.0M, (double)52.5M, (double)45.0M, (double)35.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)75.0M, (double)67.5M, (double)57.5M, (double)47.5M, (double)37.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)77.5M, (double)70.0M, (double)60.0M, (double)50.0M, (double)40.0M);
                }
                else
                    return null;
            }
            else
            {
                // The non-raw branch has fewer tables of its own. For male totals, only Masters
                // subdivision 4 and above has a row here. Masters 1 to 3, other categories and a
                // null division all reach the catch-all below and go to
                // GetPerformanceClass_20110101. The catch-all must stay after this block, since it
                // matches every male total.
                if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 4 && isPowerliftingLift)
                {
                    // These non-raw rows sit above the raw subdivision 4+ rows at each bracket,
                    // for example 397.5 against 375.0 at the top of the 59 row. A lifter at 93
                    // passes <= 93 and gets 550.0, 500.0, 440.0, 390.0, 330.0. The brackets are
                    // the same eight male limits, each inclusive.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)397.5M, (double)362.5M, (double)317.5M, (double)282.5M, (double)240.0M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)440.0M, (double)400.0M, (double)352.5M, (double)312.5M, (double)262.5M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)480.0M, (double)437.5M, (double)385.0M, (double)340.0M, (double)287.5M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)517.5M, (double)470.0M, (double)412.5M, (double)367.5M, (double)310.0M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)550.0M, (double)500.0M, (double)440.0M, (double)390.0M, (double)330.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)577.5M, (double)525.0M, (double)462.5M, (double)410.0M, (double)347.5M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)600.0M, (double)547.5M, (double)480.0M, (double)427.5M, (double)360.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)615.0M, (double)560.0M, (double)492.5M, (double)435.0M, (double)370.0M);
                }
                else if (sex == Sex.Male && isPowerliftingLift)
                    return GetPerformanceClass_20110101(division, bodyWeight, sex, exercise, liftedWeight, isRaw);
                else if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 4 && exercise == Exercise.Benchpress)
                {
                    // As in the raw branch, male bench is reached only because the total catch-all
                    // above has already returned for every male total. Only subdivision 4 and
                    // above has its own row. A lifter at 74 passes <= 74 and gets 125.0, 115.0,
                    // 102.5, 92.5, 82.5. The following male bench catch-all sends every other male
                    // bench request to GetPerformanceClass_20110101.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(liftedWeight, (double)105.0M, (double)95.0M, (double)85.0M, (double)77.5M, (double)70.0M);
                    else if (bodyWeight <= 66)
                        return GetPerformanceClass(liftedWeight, (double)115.0M, (double)105.0M, (double)95.0M, (double)85.0M, (double)77.5M);
                    else if (bodyWeight <= 74)
                        return GetPerformanceClass(liftedWeight, (double)125.0M, (double)115.0M, (double)102.5M, (double)92.5M, (double)82.5M);
                    else if (bodyWeight <= 83)
                        return GetPerformanceClass(liftedWeight, (double)135.0M, (double)122.5M, (double)110.0M, (double)100.0M, (double)90.0M);
                    else if (bodyWeight <= 93)
                        return GetPerformanceClass(liftedWeight, (double)145.0M, (double)130.0M, (double)117.5M, (double)105.0M, (double)95.0M);
                    else if (bodyWeight <= 105)
                        return GetPerformanceClass(liftedWeight, (double)152.5M, (double)137.5M, (double)122.5M, (double)110.0M, (double)100.0M);
                    else if (bodyWeight <= 120)
                        return GetPerformanceClass(liftedWeight, (double)160.0M, (double)142.5M, (double)130.0M, (double)115.0M, (double)105.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)162.5M, (double)145.0M, (double)132.5M, (double)117.5M, (double)107.5M);
                }
                else if (sex == Sex.Male && exercise == Exercise.Benchpress)
                    return GetPerformanceClass_20110101(division, bodyWeight, sex, exercise, liftedWeight, isRaw);
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 3 && isPowerliftingLift)
                {
                    // Non-raw female totals have rows only for Masters subdivision 3, and for 4
                    // and above. Masters 1 and 2 are not tested, so they go to
                    // GetPerformanceClass_20110101 together with open, junior and sub-junior
                    // lifters. A subdivision 3 master at 63 exactly passes <= 63 and gets 340.0,
                    // 305.0, 265.0, 225.0, 180.0.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)272.5M, (double)242.5M, (double)212.5M, (double)180.0M, (double)142.5M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)292.5M, (double)262.5M, (double)230.0M, (double)195.0M, (double)155.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)315.0M, (double)282.5M, (double)245.0M, (double)210.0M, (double)165.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)340.0M, (double)305.0M, (double)265.0M, (double)225.0M, (double)180.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)375.0M, (double)335.0M, (double)292.5M, (double)247.5M, (double)197.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)410.0M, (double)367.5M, (double)320.0M, (double)272.5M, (double)217.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)415.0M, (double)370.0M, (double)325.0M, (double)275.0M, (double)220.0M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 4 && isPowerliftingLift)
                {
                    // This table covers subdivision 4 and above for non-raw female totals. A
                    // lifter at 100 is over 84 and gets the last row: 377.5, 335.0, 287.5, 237.5,
                    // 182.5. The female total catch-all after this block must stay below both
                    // Masters blocks, because it matches every remaining female total.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)247.5M, (double)220.0M, (double)187.5M, (double)155.0M, (double)120.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)267.5M, (double)237.5M, (double)202.5M, (double)167.5M, (double)130.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)287.5M, (double)255.0M, (double)217.5M, (double)180.0M, (double)140.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)310.0M, (double)275.0M, (double)235.0M, (double)195.0M, (double)150.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)340.0M, (double)302.5M, (double)260.0M, (double)215.0M, (double)165.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)372.5M, (double)330.0M, (double)282.5M, (double)235.0M, (double)180.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)377.5M, (double)335.0M, (double)287.5M, (double)237.5M, (double)182.5M);
                }
                else if (sex == Sex.Female && isPowerliftingLift)
                    return GetPerformanceClass_20110101(division, bodyWeight, sex, exercise, liftedWeight, isRaw);
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
                {
                    // Non-raw sub-junior bench keeps the null first threshold and the 43 bracket,
                    // as in the raw table. A lifter at 44 fails <= 43, passes <= 47 and gets null,
                    // 60.0, 47.5, 40.0, 32.5. Only non-total requests reach this block, because
                    // the female total catch-all above has already returned.
                    if (bodyWeight <= 43)
                        return GetPerformanceClass(liftedWeight, null, (double)57.5M, (double)45.0M, (double)37.5M, (double)30.0M);
                    else if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, null, (double)60.0M, (double)47.5M, (double)40.0M, (double)32.5M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, null, (double)65.0M, (double)52.5M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, null, (double)70.0M, (double)55.0M, (double)45.0M, (double)37.5M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, null, (double)75.0M, (double)60.0M, (double)50.0M, (double)40.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, null, (double)82.5M, (double)65.0M, (double)55.0M, (double)45.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, null, (double)90.0M, (double)72.5M, (double)60.0M, (double)50.0M);
                    else
                        return GetPerformanceClass(liftedWeight, null, (double)95.0M, (double)77.5M, (double)62.5M, (double)52.5M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
                {
                    // This is the non-raw junior women's bench table. Its 43 row has five values,
                    // and at each bracket its values sit above the raw junior row, for example
                    // 72.5 against 57.5 at 43. A lifter at 65 fails <= 63, passes <= 72 and gets
                    // 107.5, 90.0, 72.5, 62.5, 50.0.
                    if (bodyWeight <= 43)
                        return GetPerformanceClass(liftedWeight, (double)72.5M, (double)60.0M, (double)50.0M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)77.5M, (double)65.0M, (double)52.5M, (double)45.0M, (double)37.5M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)85.0M, (double)70.0M, (double)57.5M, (double)47.5M, (double)40.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)90.0M, (double)75.0M, (double)62.5M, (double)52.5M, (double)42.5M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)97.5M, (double)82.5M, (double)67.5M, (double)57.5M, (double)45.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)107.5M, (double)90.0M, (double)72.5M, (double)62.5M, (double)50.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)117.5M, (double)97.5M, (double)80.0M, (double)67.5M, (double)55.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)122.5M, (double)102.5M, (double)85.0M, (double)72.5M, (double)57.5M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 1 && exercise == Exercise.Benchpress)
                {
                    // The non-raw branch has no open row, so female bench with a null or open
                    // division skips every block and reaches the final bench catch-all. A
                    // subdivision 1 master at 52 passes <= 52 and gets 90.0, 72.5, 62.5, 52.5,
                    // 42.5.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)82.5M, (double)67.5M, (double)57.5M, (double)47.5M, (double)40.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)90.0M, (double)72.5M, (double)62.5M, (double)52.5M, (double)42.5M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)97.5M, (double)77.5M, (double)67.5M, (double)55.0M, (double)45.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)105.0M, (double)82.5M, (double)72.5M, (double)60.0M, (double)50.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)115.0M, (double)92.5M, (double)80.0M, (double)67.5M, (double)55.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)125.0M, (double)100.0M, (double)87.5M, (double)72.5M, (double)60.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)132.5M, (double)105.0M, (double)90.0M, (double)75.0M, (double)62.5M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 2 && exercise == Exercise.Benchpress)
                {
                    // This is the subdivision 2 non-raw bench table for women. A lifter at 58
                    // fails <= 57, passes <= 63 and gets 92.5, 75.0, 62.5, 52.5, 42.5.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)75.0M, (double)60.0M, (double)50.0M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)80.0M, (double)65.0M, (double)52.5M, (double)45.0M, (double)37.5M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)85.0M, (double)70.0M, (double)57.5M, (double)50.0M, (double)40.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)92.5M, (double)75.0M, (double)62.5M, (double)52.5M, (double)42.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)102.5M, (double)82.5M, (double)67.5M, (double)57.5M, (double)47.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)112.5M, (double)90.0M, (double)75.0M, (double)65.0M, (double)52.5M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)117.5M, (double)95.0M, (double)77.5M, (double)67.5M, (double)55.0M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision == 3 && exercise == Exercise.Benchpress)
                {
                    // This is the subdivision 3 non-raw bench table. A lifter at 80 fails <= 72,
                    // passes <= 84 and gets 95.0, 77.5, 65.0, 55.0, 45.0.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)62.5M, (double)52.5M, (double)45.0M, (double)37.5M, (double)30.0M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)67.5M, (double)55.0M, (double)47.5M, (double)40.0M, (double)32.5M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)72.5M, (double)60.0M, (double)50.0M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)77.5M, (double)65.0M, (double)55.0M, (double)45.0M, (double)37.5M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)87.5M, (double)70.0M, (double)60.0M, (double)50.0M, (double)40.0M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)95.0M, (double)77.5M, (double)65.0M, (double)55.0M, (double)45.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)97.5M, (double)80.0M, (double)67.5M, (double)57.5M, (double)47.5M);
                }
                else if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Masters && division.SubDivision >= 4 && exercise == Exercise.Benchpress)
                {
                    // This table covers subdivision 4 and above. A lifter at 47 exactly passes <=
                    // 47 and gets 57.5, 50.0, 42.5, 35.0, 27.5. After it, every other non-raw
                    // female bench request goes to GetPerformanceClass_20110101. That includes a
                    // Masters subdivision below 1, open lifters and a null division, so unlike the
                    // raw branch no female bench request returns null here.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(liftedWeight, (double)57.5M, (double)50.0M, (double)42.5M, (double)35.0M, (double)27.5M);
                    else if (bodyWeight <= 52)
                        return GetPerformanceClass(liftedWeight, (double)62.5M, (double)52.5M, (double)45.0M, (double)37.5M, (double)30.0M);
                    else if (bodyWeight <= 57)
                        return GetPerformanceClass(liftedWeight, (double)67.5M, (double)57.5M, (double)47.5M, (double)40.0M, (double)32.5M);
                    else if (bodyWeight <= 63)
                        return GetPerformanceClass(liftedWeight, (double)72.5M, (double)62.5M, (double)52.5M, (double)42.5M, (double)35.0M);
                    else if (bodyWeight <= 72)
                        return GetPerformanceClass(liftedWeight, (double)80.0M, (double)67.5M, (double)57.5M, (double)47.5M, (double)37.5M);
                    else if (bodyWeight <= 84)
                        return GetPerformanceClass(liftedWeight, (double)87.5M, (double)75.0M, (double)62.5M, (double)52.5M, (double)40.0M);
                    else
                        return GetPerformanceClass(liftedWeight, (double)90.0M, (double)77.5M, (double)65.0M, (double)55.0M, (double)42.5M);
                }
                else if (sex == Sex.Female && exercise == Exercise.Benchpress)
                    return GetPerformanceClass_20110101(division, bodyWeight, sex, exercise, liftedWeight, isRaw);
                else
                    return null; // Unknown sex, or no performance classes for exercise
            }
        }
    }
}
