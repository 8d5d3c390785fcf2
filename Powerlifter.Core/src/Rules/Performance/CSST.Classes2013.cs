/*
 * Picks a performance class for a raw lift from threshold tables chosen by sex, division category,
 * exercise and body weight. The one method runs a fixed chain of if-blocks, and the first block
 * whose sex, category and exercise test passes picks a body-weight bracket. That bracket's five
 * thresholds go, with the lifted weight, to GetPerformanceClass, and its result is returned
 * unchanged. Non-raw lifts are not graded here; they are handed with all arguments to
 * GetPerformanceClass_20110101. The method keeps no state, so calls need no particular order.
 */
using Powerlifter.Types;

namespace Powerlifter.Rules.Performance
{
    public partial class CSST : PerformanceTables
    {
        /// <summary>
        /// Returns the class for a raw lift from the tables below, or null when a raw lift matches
        /// no table, and delegates non-raw lifts. Blocks are tested top to bottom and the first
        /// match returns. Within each sex and exercise, the SubJuniors and Juniors blocks must
        /// therefore stay above the open block, because the open block accepts any division.
        /// Example: a raw male junior total at 80 kg fails the SubJuniors test, enters the Juniors
        /// block and uses its &lt;= 83 bracket.
        /// </summary>
        private PerformanceClass? GetPerformanceClass_20130101(
            Powerlifter.Types.Division division,
            decimal bodyWeight,
            Sex sex,
            Exercise? exercise,
            decimal liftedWeight,
            bool isRaw)
        {
            // True when no exercise is given or the exercise is Powerlifting, so a missing
            // exercise is graded as a full total. Benchpress makes this false, so a total block
            // and a bench block never both match one call. Their order relative to each other
            // therefore changes no result.
            bool forEverything = !exercise.HasValue || exercise == Exercise.Powerlifting;
            // Only raw lifts use the tables in this method; a non-raw lift skips the whole block
            // and reaches the delegation at the end.
            if (isRaw)
            {
                // The null check on division comes first so Category is read only on a real
                // division. A null division fails every SubJuniors and Juniors test and can reach
                // only the open blocks. Sub-junior tables pass null in the first threshold slot,
                // while junior and open tables pass a number there, so only four numeric
                // thresholds reach GetPerformanceClass for sub-juniors.
                if (sex == Sex.Male && division != null && division.Category == DivisionCategory.SubJuniors && forEverything)
                {
                    // Bracket limits are inclusive upper bounds checked in rising order, so a
                    // lifter lands in the first bracket whose limit is at least their body weight.
                    // Example: 53 kg takes this bracket, while 53.2 kg fails here and takes the <=
                    // 59 bracket. There is no lower limit, so any weight at or below 53, zero or
                    // negative included, also lands here.
                    if (bodyWeight <= 53)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            370,
                            322.5,
                            270,
                            217.5);
                    // Thresholds inside a bracket are passed in falling order, here 410, 357.5,
                    // 300 and 242.5 after the null slot. They sit above the <= 53 bracket's 370,
                    // 322.5, 270 and 217.5, so a heavier bracket asks more for the same slot.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            410,
                            357.5,
                            300,
                            242.5);
                    if (bodyWeight <= 66)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            452.5,
                            395,
                            330,
                            267.5);
                    if (bodyWeight <= 74)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            492.5,
                            430,
                            362.5,
                            292.5);
                    if (bodyWeight <= 83)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            532.5,
                            465,
                            390,
                            315);
                    // Example: a 90 kg sub-junior fails the <= 83 test and passes this one, so the
                    // total is compared against 565, 495, 412.5 and 335.
                    if (bodyWeight <= 93)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            565,
                            495,
                            412.5,
                            335);
                    if (bodyWeight <= 105)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            595,
                            520,
                            435,
                            352.5);
                    // A weight above 105 and up to 120 kg lands here; a 120.5 kg lifter fails this
                    // test and falls through to the final return.
                    if (bodyWeight <= 120)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            617.5,
                            540,
                            452.5,
                            365);

                    // Reached by any body weight above 120 kg, with no upper limit, so this is the
                    // heaviest sub-junior bracket.
                    return GetPerformanceClass(
                        liftedWeight,
                        null,
                        632.5,
                        552.5,
                        462.5,
                        375);
                }

                // Junior totals use the same bracket limits as the sub-junior table, but the first
                // slot holds a number, so five thresholds reach GetPerformanceClass. A division
                // whose category is neither SubJuniors nor Juniors fails both this test and the
                // previous one and is graded by the open table below.
                if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Juniors && forEverything)
                {
                    // Example: a 52 kg junior with a 410 total is compared against 447.5, 400,
                    // 352.5, 300 and 250. The total lies between the second and third values, and
                    // GetPerformanceClass decides which class that yields.
                    if (bodyWeight <= 53)
                        return GetPerformanceClass(
                            liftedWeight,
                            447.5,
                            400,
                            352.5,
                            300,
                            250);
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(
                            liftedWeight,
                            497.5,
                            445,
                            392.5,
                            335,
                            277.5);
                    if (bodyWeight <= 66)
                        return GetPerformanceClass(
                            liftedWeight,
                            547.5,
                            490,
                            432.5,
                            370,
                            305);
                    if (bodyWeight <= 74)
                        return GetPerformanceClass(
                            liftedWeight,
                            597.5,
                            535,
                            472.5,
                            402.5,
                            332.5);
                    // Example: an 83 kg junior, exactly at the limit, stays in this bracket
                    // because the test is inclusive; 83.1 kg moves on to the <= 93 bracket.
                    if (bodyWeight <= 83)
                        return GetPerformanceClass(
                            liftedWeight,
                            645,
                            577.5,
                            510,
                            435,
                            360);
                    if (bodyWeight <= 93)
                        return GetPerformanceClass(
                            liftedWeight,
                            685,
                            612.5,
                            542.5,
                            462.5,
                            382.5);
                    if (bodyWeight <= 105)
                        return GetPerformanceClass(
                            liftedWeight,
                            720,
                            645,
                            570,
                            485,
                            402.5);
                    if (bodyWeight <= 120)
                        return GetPerformanceClass(
                            liftedWeight,
                            747.5,
                            670,
                            592.5,
                            505,
                            417.5);

                    // Any junior above 120 kg lands here; the table has no higher bracket.
                    return GetPerformanceClass(
                        liftedWeight,
                        765,
                        685,
                        605,
                        517.5,
                        427.5);
                }

                // Open male totals: this test ignores division, so it catches every male total the
                // two blocks above did not take, including a null division and any other category.
                // Placed above those blocks, it would leave the junior tables unreachable.
                if (sex == Sex.Male && forEverything)
                {
                    // The open table has no 53 kg bracket, so its lightest bracket covers
                    // everything up to 59 kg. A 50 kg open lifter is compared against 520, 467.5,
                    // 415, 357.5 and 300.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(
                            liftedWeight,
                            520,
                            467.5,
                            415,
                            357.5,
                            300);
                    if (bodyWeight <= 66)
                        return GetPerformanceClass(
                            liftedWeight,
                            572.5,
                            515,
                            457.5,
                            395,
                            330);
                    if (bodyWeight <= 74)
                        return GetPerformanceClass(
                            liftedWeight,
                            625,
                            562.5,
                            500,
                            430,
                            362.5);
                    if (bodyWeight <= 83)
                        return GetPerformanceClass(
                            liftedWeight,
                            675,
                            607.5,
                            540,
                            465,
                            390);
                    if (bodyWeight <= 93)
                        return GetPerformanceClass(
                            liftedWeight,
                            717.5,
                            645,
                            572.5,
                            495,
                            412.5);
                    // Example: a 100 kg open lifter passes this test after failing the <= 93 test,
                    // so a 600 total lies between 602.5 and 520.
                    if (bodyWeight <= 105)
                        return GetPerformanceClass(
                            liftedWeight,
                            752.5,
                            677.5,
                            602.5,
                            520,
                            435);
                    if (bodyWeight <= 120)
                        return GetPerformanceClass(
                            liftedWeight,
                            782.5,
                            705,
                            625,
                            540,
                            452.5);

                    // Any open male above 120 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        800,
                        720,
                        640,
                        552.5,
                        462.5);
                }

                // Bench press tables follow the same scheme as the total tables above, with the
                // same male bracket limits and smaller thresholds. They are reached only when
                // exercise is Benchpress: forEverything is then false, so every total block above
                // has been skipped.
                if (sex == Sex.Male && division != null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
                {
                    // Example: a 53 kg sub-junior bench of 85 lies between 92.5 and 82.5, the
                    // first and second numeric thresholds after the null slot.
                    if (bodyWeight <= 53)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            92.5,
                            82.5,
                            72.5,
                            62.5);
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            102.5,
                            92.5,
                            80,
                            70);
                    if (bodyWeight <= 66)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            112.5,
                            102.5,
                            90,
                            77.5);
                    if (bodyWeight <= 74)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            122.5,
                            112.5,
                            97.5,
                            85);
                    if (bodyWeight <= 83)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            132.5,
                            120,
                            105,
                            90);
                    if (bodyWeight <= 93)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            140,
                            127.5,
                            112.5,
                            95);
                    if (bodyWeight <= 105)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            147.5,
                            135,
                            117.5,
                            100);
                    if (bodyWeight <= 120)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            155,
                            140,
                            122.5,
                            105);

                    // Any sub-junior bencher above 120 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        null,
                        157.5,
                        142.5,
                        125,
                        107.5);
                }

                // Junior bench is checked after the sub-junior bench block and before the open
                // bench block, which would otherwise take every male bencher.
                if (sex == Sex.Male && division != null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
                {
                    if (bodyWeight <= 53)
                        return GetPerformanceClass(
                            liftedWeight,
                            120,
                            107.5,
                            97.5,
                            85,
                            72.5);
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(
                            liftedWeight,
                            132.5,
                            120,
                            110,
                            95,
                            80);
                    if (bodyWeight <= 66)
                        return GetPerformanceClass(
                            liftedWeight,
                            147.5,
                            132.5,
                            120,
                            105,
                            90);
                    // Example: a 70 kg junior fails the <= 66 test and passes this one, so a 140
                    // bench lies between 145 and 132.5.
                    if (bodyWeight <= 74)
                        return GetPerformanceClass(
                            liftedWeight,
                            160,
                            145,
                            132.5,
                            115,
                            97.5);
                    if (bodyWeight <= 83)
                        return GetPerformanceClass(
                            liftedWeight,
                            172.5,
                            157.5,
                            142.5,
                            125,
                            105);
                    if (bodyWeight <= 93)
                        return GetPerformanceClass(
                            liftedWeight,
                            182.5,
                            167.5,
                            152.5,
                            132.5,
                            112.5);
                    if (bodyWeight <= 105)
                        return GetPerformanceClass(
                            liftedWeight,
                            192.5,
                            175,
                            160,
                            140,
                            117.5);
                    if (bodyWeight <= 120)
                        return GetPerformanceClass(
                            liftedWeight,
                            200,
                            182.5,
                            165,
                            145,
                            122.5);

                    // Any junior bencher above 120 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        205,
                        187.5,
                        170,
                        147.5,
                        125);
                }

                // Open male bench has no division test, so it takes every male bench press left
                // over, including a null division. Like the open total table, its lightest bracket
                // runs up to 59 kg.
                if (sex == Sex.Male && exercise == Exercise.Benchpress)
                {
                    // Example: a 57 kg open bench of 140 lies between 145 and 132.5.
                    if (bodyWeight <= 59)
                        return GetPerformanceClass(
                            liftedWeight,
                            145,
                            132.5,
                            120,
                            105,
                            87.5);
                    if (bodyWeight <= 66)
                        return GetPerformanceClass(
                            liftedWeight,
                            160,
                            147.5,
                            132.5,
                            115,
                            95);
                    if (bodyWeight <= 74)
                        return GetPerformanceClass(
                            liftedWeight,
                            172.5,
                            160,
                            145,
                            125,
                            105);
                    if (bodyWeight <= 83)
                        return GetPerformanceClass(
                            liftedWeight,
                            187.5,
                            172.5,
                            157.5,
                            135,
                            112.5);
                    if (bodyWeight <= 93)
                        return GetPerformanceClass(
                            liftedWeight,
                            200,
                            182.5,
                            167.5,
                            142.5,
                            120);
                    if (bodyWeight <= 105)
                        return GetPerformanceClass(
                            liftedWeight,
                            210,
                            192.5,
                            175,
                            150,
                            125);
                    if (bodyWeight <= 120)
                        return GetPerformanceClass(
                            liftedWeight,
                            217.5,
                            200,
                            182.5,
                            155,
                            130);

                    // Any open male bencher above 120 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        222.5,
                        205,
                        187.5,
                        160,
                        135);
                }

                // Female tables use their own bracket limits of 43, 47, 52, 57, 63, 72 and 84,
                // with the final return covering everything above 84. The order rule is the same
                // as for men: sub-juniors, then juniors, then the open block that accepts any
                // division.
                if (sex == Sex.Female && division != null && division.Category == DivisionCategory.SubJuniors && forEverything)
                {
                    // Example: a 43 kg sub-junior takes this bracket, 43.5 kg moves to the <= 47
                    // bracket, and any weight above 84 takes the final return.
                    if (bodyWeight <= 43)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            177.5,
                            157.5,
                            125,
                            97.5);
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            190,
                            167.5,
                            132.5,
                            105);
                    if (bodyWeight <= 52)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            205,
                            180,
                            145,
                            112.5);
                    if (bodyWeight <= 57)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            220,
                            192.5,
                            155,
                            120);
                    if (bodyWeight <= 63)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            237.5,
                            210,
                            167.5,
                            130);
                    if (bodyWeight <= 72)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            262.5,
                            230,
                            185,
                            142.5);
                    if (bodyWeight <= 84)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            285,
                            252.5,
                            202.5,
                            157.5);

                    // Any female sub-junior above 84 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        null,
                        290,
                        257.5,
                        205,
                        160);
                }

                // Female junior totals put a number in the first slot and share the bracket limits
                // of the female sub-junior table.
                if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Juniors && forEverything)
                {
                    // Lightest junior bracket, with no lower limit: a 40 kg junior total of 200
                    // lies between 220 and 195.
                    if (bodyWeight <= 43)
                        return GetPerformanceClass(
                            liftedWeight,
                            220,
                            195,
                            170,
                            142.5,
                            115);
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(
                            liftedWeight,
                            235,
                            207.5,
                            182.5,
                            152.5,
                            122.5);
                    if (bodyWeight <= 52)
                        return GetPerformanceClass(
                            liftedWeight,
                            252.5,
                            225,
                            195,
                            165,
                            132.5);
                    if (bodyWeight <= 57)
                        return GetPerformanceClass(
                            liftedWeight,
                            272.5,
                            240,
                            210,
                            177.5,
                            142.5);
                    if (bodyWeight <= 63)
                        return GetPerformanceClass(
                            liftedWeight,
                            292.5,
                            260,
                            227.5,
                            190,
                            155);
                    // Example: a 70 kg junior fails the <= 63 test and passes this one, so a 260
                    // total lies between 287.5 and 250.
                    if (bodyWeight <= 72)
                        return GetPerformanceClass(
                            liftedWeight,
                            322.5,
                            287.5,
                            250,
                            210,
                            170);
                    if (bodyWeight <= 84)
                        return GetPerformanceClass(
                            liftedWeight,
                            352.5,
                            312.5,
                            275,
                            230,
                            185);

                    // Any female junior above 84 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        357.5,
                        317.5,
                        280,
                        232.5,
                        187.5);
                }

                // Open female totals catch every female total not taken above, including a null
                // division and any other category.
                if (sex == Sex.Female && forEverything)
                {
                    // The open table has no 43 kg bracket, so everything up to 47 kg shares these
                    // thresholds.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(
                            liftedWeight,
                            245,
                            220,
                            192.5,
                            162.5,
                            132.5);
                    if (bodyWeight <= 52)
                        return GetPerformanceClass(
                            liftedWeight,
                            265,
                            237.5,
                            207.5,
                            175,
                            145);
                    if (bodyWeight <= 57)
                        return GetPerformanceClass(
                            liftedWeight,
                            285,
                            255,
                            222.5,
                            190,
                            155);
                    if (bodyWeight <= 63)
                        return GetPerformanceClass(
                            liftedWeight,
                            307.5,
                            275,
                            242.5,
                            205,
                            167.5);
                    if (bodyWeight <= 72)
                        return GetPerformanceClass(
                            liftedWeight,
                            337.5,
                            302.5,
                            265,
                            225,
                            185);
                    if (bodyWeight <= 84)
                        return GetPerformanceClass(
                            liftedWeight,
                            370,
                            330,
                            290,
                            247.5,
                            202.5);

                    // Any open female above 84 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        375,
                        335,
                        295,
                        250,
                        205);
                }

                // Female bench tables follow the same order and limits as the female total tables.
                // They are reached only when exercise is Benchpress.
                if (sex == Sex.Female && division != null && division.Category == DivisionCategory.SubJuniors && exercise == Exercise.Benchpress)
                {
                    // Example: a 43 kg sub-junior bench of 40 lies between 42.5 and 37.5, the
                    // first two numeric thresholds after the null slot.
                    if (bodyWeight <= 43)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            42.5,
                            37.5,
                            32.5,
                            27.5);
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            45,
                            40,
                            35,
                            30);
                    if (bodyWeight <= 52)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            47.5,
                            45,
                            37.5,
                            32.5);
                    if (bodyWeight <= 57)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            50,
                            47.5,
                            40,
                            35);
                    if (bodyWeight <= 63)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            55,
                            50,
                            45,
                            37.5);
                    if (bodyWeight <= 72)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            60,
                            57.5,
                            50,
                            40);
                    if (bodyWeight <= 84)
                        return GetPerformanceClass(
                            liftedWeight,
                            null,
                            67.5,
                            60,
                            52.5,
                            42.5);

                    // Any female sub-junior bencher above 84 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        null,
                        70,
                        62.5,
                        55,
                        45);
                }

                // Female junior bench sits before the open female bench block, which would
                // otherwise take it.
                if (sex == Sex.Female && division != null && division.Category == DivisionCategory.Juniors && exercise == Exercise.Benchpress)
                {
                    if (bodyWeight <= 43)
                        return GetPerformanceClass(
                            liftedWeight,
                            55,
                            50,
                            45,
                            37.5,
                            30);
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(
                            liftedWeight,
                            60,
                            55,
                            47.5,
                            40,
                            32.5);
                    if (bodyWeight <= 52)
                        return GetPerformanceClass(
                            liftedWeight,
                            65,
                            57.5,
                            52.5,
                            42.5,
                            35);
                    if (bodyWeight <= 57)
                        return GetPerformanceClass(
                            liftedWeight,
                            70,
                            62.5,
                            55,
                            47.5,
                            37.5);
                    if (bodyWeight <= 63)
                        return GetPerformanceClass(
                            liftedWeight,
                            75,
                            67.5,
                            60,
                            50,
                            40);
                    // Example: a 65 kg junior fails the <= 63 test and passes this one, so a 70
                    // bench lies between 75 and 67.5.
                    if (bodyWeight <= 72)
                        return GetPerformanceClass(
                            liftedWeight,
                            82.5,
                            75,
                            67.5,
                            55,
                            45);
                    if (bodyWeight <= 84)
                        return GetPerformanceClass(
                            liftedWeight,
                            90,
                            82.5,
                            72.5,
                            60,
                            50);

                    // Any female junior bencher above 84 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        92.5,
                        85,
                        75,
                        62.5,
                        52.5);
                }

                // Open female bench accepts any division, including null.
                if (sex == Sex.Female && exercise == Exercise.Benchpress)
                {
                    // Everything up to 47 kg shares this bracket, as in the open female total
                    // table.
                    if (bodyWeight <= 47)
                        return GetPerformanceClass(
                            liftedWeight,
                            70,
                            62.5,
                            55,
                            45,
                            37.5);
                    if (bodyWeight <= 52)
                        return GetPerformanceClass(
                            liftedWeight,
                            75,
                            67.5,
                            60,
                            50,
                            40);
                    if (bodyWeight <= 57)
                        return GetPerformanceClass(
                            liftedWeight,
                            80,
                            72.5,
                            65,
                            55,
                            42.5);
                    if (bodyWeight <= 63)
                        return GetPerformanceClass(
                            liftedWeight,
                            87.5,
                            77.5,
                            70,
                            57.5,
                            47.5);
                    if (bodyWeight <= 72)
                        return GetPerformanceClass(
                            liftedWeight,
                            95,
                            85,
                            75,
                            62.5,
                            52.5);
                    // Example: an 80 kg open bencher fails the <= 72 test and passes this one, so
                    // a 90 bench lies between 92.5 and 82.5.
                    if (bodyWeight <= 84)
                        return GetPerformanceClass(
                            liftedWeight,
                            105,
                            92.5,
                            82.5,
                            70,
                            55);

                    // Any open female bencher above 84 kg lands here.
                    return GetPerformanceClass(
                        liftedWeight,
                        107.5,
                        95,
                        85,
                        72.5,
                        57.5);
                }

                // Reached only for a raw lift that no block accepted: a sex value that is neither
                // Male nor Female, or an exercise value that is neither missing, Powerlifting nor
                // Benchpress. The caller gets null in that case instead of a class.
                return null;
            }

            // Non-raw lifts are passed on with every argument unchanged, and whatever
            // GetPerformanceClass_20110101 returns is returned as is.
            return GetPerformanceClass_20110101(division, bodyWeight, sex, exercise, liftedWeight, isRaw);
        }
    }
}
