/*
 * Maps a body weight and a Sex value to a fixed decimal coefficient. It scans an ascending ladder
 * of inclusive upper bounds and returns the value paired with the first bound the weight does not
 * exceed. Sex.Female uses a ladder whose first bound is 40 and last is 118.5. Every other Sex
 * value uses a second ladder running from 50 to 173.25. Each ladder ends in a catch-all return for
 * heavier weights, and the coefficients get smaller as the bounds climb. The method keeps no
 * state, reads no fields and makes no calls, so the result depends only on its two arguments, and
 * calls need no particular order.
 */
namespace Powerlifter.Formulas
{
    public partial class Reshel : FormulaImpl
    {
        /// <summary>
        /// Returns the coefficient for bodyWeight under the given sex; being private, it is
        /// reachable only from code inside the partial Reshel class. No argument is validated, so
        /// zero, negative or absurdly large weights still land in a band instead of throwing: 0 or
        /// -5 yields 3.145 for Sex.Female and 1.955 for anything else, and 500 yields 1.307 or
        /// 0.816. Comparisons are decimal against decimal, so a weight equal to a written bound
        /// such as 40.25 takes that bound's row exactly.
        /// </summary>
        private decimal GetCoefficient_25(decimal bodyWeight, Sex sex)
        {
            // Only Sex.Female takes this ladder; any other Sex value, whatever it is, falls to the
            // else branch. Changing this test moves a lifter into a wholly different table,
            // because the two ladders start at different weights and sit on different scales. At
            // 60 this branch returns 1.783 while the other returns 1.423, and at 100 it is 1.362
            // against 0.915.
            if (sex == Sex.Female)
            {
                // The first bound doubles as the floor, with no lower limit: every weight up to
                // and including 40 returns 3.145. Because bounds are inclusive, exactly 40.0 stops
                // here, and 40.01 moves on to the next row.
                if (bodyWeight <= 40.0M) return 3.145M;
                // Each row covers the interval just above the previous bound up to and including
                // its own bound. Tracing 40.1: it fails the 40.0 test, passes this one, and
                // returns 3.105. Exactly 40.25 returns the same value, while 40.26 falls through
                // to 3.065 on the next row.
                if (bodyWeight <= 40.25M) return 3.105M;
                if (bodyWeight <= 40.5M) return 3.065M;
                if (bodyWeight <= 40.75M) return 3.025M;

                // Whole-number bounds written without the M suffix, such as 41, are int literals
                // that convert implicitly to decimal for the comparison. They therefore behave
                // exactly like 41M or 41.0M. The blank lines group four quarter-step rows per
                // whole unit of weight; they only aid reading and have no effect on matching.
                if (bodyWeight <= 41) return 2.985M;
                if (bodyWeight <= 41.25M) return 2.95M;
                if (bodyWeight <= 41.5M) return 2.915M;
                if (bodyWeight <= 41.75M) return 2.882M;

                // Rows are tested top to bottom and the first match wins, so the bounds must stay
                // strictly ascending. Moving a row up would shadow every row it jumps over. For
                // example, if the 42 row sat above the 41.5 row, a weight of 41.3 would fail
                // 41.25, hit 42, and return 2.849 instead of 2.915.
                if (bodyWeight <= 42) return 2.849M;
                if (bodyWeight <= 42.25M) return 2.817M;
                if (bodyWeight <= 42.5M) return 2.786M;
                if (bodyWeight <= 42.75M) return 2.759M;

                if (bodyWeight <= 43) return 2.732M;
                if (bodyWeight <= 43.25M) return 2.706M;
                if (bodyWeight <= 43.5M) return 2.681M;
                if (bodyWeight <= 43.75M) return 2.656M;

                if (bodyWeight <= 44) return 2.632M;
                if (bodyWeight <= 44.25M) return 2.61M;
                if (bodyWeight <= 44.5M) return 2.589M;
                if (bodyWeight <= 44.75M) return 2.567M;

                if (bodyWeight <= 45) return 2.545M;
                if (bodyWeight <= 45.25M) return 2.523M;
                if (bodyWeight <= 45.5M) return 2.503M;
                if (bodyWeight <= 45.75M) return 2.483M;

                if (bodyWeight <= 46) return 2.463M;
                if (bodyWeight <= 46.25M) return 2.443M;
                if (bodyWeight <= 46.5M) return 2.424M;
                if (bodyWeight <= 46.75M) return 2.405M;

                // In this part of the female ladder, the gap between neighbouring coefficients is
                // roughly 0.015 to 0.02 per quarter step. Near 40 the gap is 0.04, so the value
                // changes fastest for the lightest weights.
                if (bodyWeight <= 47) return 2.387M;
                if (bodyWeight <= 47.25M) return 2.369M;
                if (bodyWeight <= 47.5M) return 2.351M;
                if (bodyWeight <= 47.75M) return 2.331M;

                if (bodyWeight <= 48) return 2.315M;
                if (bodyWeight <= 48.25M) return 2.297M;
                if (bodyWeight <= 48.5M) return 2.28M;
                if (bodyWeight <= 48.75M) return 2.263M;

                if (bodyWeight <= 49) return 2.247M;
                if (bodyWeight <= 49.25M) return 2.231M;
                if (bodyWeight <= 49.5M) return 2.216M;
                if (bodyWeight <= 49.75M) return 2.202M;

                // Worked example: a female weight of exactly 50 fails every row above and matches
                // this one, returning 2.188. A weight of 49.9 stops one row earlier at 2.202, and
                // 50.1 stops one row later at 2.174.
                if (bodyWeight <= 50) return 2.188M;
                if (bodyWeight <= 50.25M) return 2.174M;
                if (bodyWeight <= 50.5M) return 2.16M;
                if (bodyWeight <= 50.75M) return 2.146M;

                if (bodyWeight <= 51) return 2.132M;
                if (bodyWeight <= 51.25M) return 2.119M;
                if (bodyWeight <= 51.5M) return 2.105M;
                if (bodyWeight <= 51.75M) return 2.092M;

                if (bodyWeight <= 52) return 2.079M;
                if (bodyWeight <= 52.25M) return 2.066M;
                if (bodyWeight <= 52.5M) return 2.053M;
                if (bodyWeight <= 52.75M) return 2.041M;

                if (bodyWeight <= 53) return 2.028M;
                if (bodyWeight <= 53.25M) return 2.016M;
                if (bodyWeight <= 53.5M) return 2.004M;
                if (bodyWeight <= 53.75M) return 1.994M;

                if (bodyWeight <= 54) return 1.984M;
                if (bodyWeight <= 54.25M) return 1.974M;
                if (bodyWeight <= 54.5M) return 1.963M;
                if (bodyWeight <= 54.75M) return 1.953M;

                if (bodyWeight <= 55) return 1.942M;
                if (bodyWeight <= 55.25M) return 1.932M;
                if (bodyWeight <= 55.5M) return 1.923M;
                if (bodyWeight <= 55.75M) return 1.914M;

                if (bodyWeight <= 56) return 1.905M;
                if (bodyWeight <= 56.25M) return 1.896M;
                if (bodyWeight <= 56.5M) return 1.887M;
                if (bodyWeight <= 56.75M) return 1.878M;

                if (bodyWeight <= 57) return 1.869M;
                if (bodyWeight <= 57.25M) return 1.86M;
                if (bodyWeight <= 57.5M) return 1.852M;
                if (bodyWeight <= 57.75M) return 1.845M;

                if (bodyWeight <= 58) return 1.838M;
                if (bodyWeight <= 58.25M) return 1.83M;
                if (bodyWeight <= 58.5M) return 1.822M;
                if (bodyWeight <= 58.75M) return 1.815M;

                if (bodyWeight <= 59) return 1.808M;
                if (bodyWeight <= 59.25M) return 1.802M;
                if (bodyWeight <= 59.5M) return 1.795M;
                if (bodyWeight <= 59.75M) return 1.789M;

                // Around 60, consecutive coefficients differ by only 0.006 or 0.007. A
                // quarter-step difference in recorded weight therefore changes the result far less
                // here than near the floor.
                if (bodyWeight <= 60) return 1.783M;
                if (bodyWeight <= 60.25M) return 1.776M;
                if (bodyWeight <= 60.5M) return 1.77M;
                if (bodyWeight <= 60.75M) return 1.764M;

                if (bodyWeight <= 61) return 1.757M;
                if (bodyWeight <= 61.25M) return 1.751M;
                if (bodyWeight <= 61.5M) return 1.745M;
                if (bodyWeight <= 61.75M) return 1.74M;

                if (bodyWeight <= 62) return 1.735M;
                if (bodyWeight <= 62.25M) return 1.73M;
                if (bodyWeight <= 62.5M) return 1.725M;
                if (bodyWeight <= 62.75M) return 1.72M;

                if (bodyWeight <= 63) return 1.715M;
                if (bodyWeight <= 63.25M) return 1.711M;
                if (bodyWeight <= 63.5M) return 1.707M;
                if (bodyWeight <= 63.75M) return 1.703M;

                if (bodyWeight <= 64) return 1.698M;
                if (bodyWeight <= 64.25M) return 1.694M;
                if (bodyWeight <= 64.5M) return 1.69M;
                if (bodyWeight <= 64.75M) return 1.686M;

                if (bodyWeight <= 65) return 1.681M;
                if (bodyWeight <= 65.25M) return 1.676M;
                if (bodyWeight <= 65.5M) return 1.672M;
                if (bodyWeight <= 65.75M) return 1.668M;

                if (bodyWeight <= 66) return 1.664M;
                if (bodyWeight <= 66.25M) return 1.66M;
                if (bodyWeight <= 66.5M) return 1.655M;
                if (bodyWeight <= 66.75M) return 1.651M;

                if (bodyWeight <= 67) return 1.647M;
                if (bodyWeight <= 67.25M) return 1.643M;
                if (bodyWeight <= 67.5M) return 1.639M;
                if (bodyWeight <= 67.75M) return 1.634M;

                if (bodyWeight <= 68) return 1.631M;
                if (bodyWeight <= 68.25M) return 1.627M;
                if (bodyWeight <= 68.5M) return 1.623M;
                if (bodyWeight <= 68.75M) return 1.62M;

                // Around 69 the step shrinks to about 0.003 per quarter unit. A weight of 69.1
                // fails 69, passes 69.25, and returns 1.615.
                if (bodyWeight <= 69) return 1.618M;
                if (bodyWeight <= 69.25M) return 1.615M;
                if (bodyWeight <= 69.5M) return 1.612M;
                if (bodyWeight <= 69.75M) return 1.608M;

                if (bodyWeight <= 70) return 1.605M;
                if (bodyWeight <= 70.25M) return 1.601M;
                if (bodyWeight <= 70.5M) return 1.598M;
                if (bodyWeight <= 70.75M) return 1.595M;

                if (bodyWeight <= 71) return 1.592M;
                if (bodyWeight <= 71.25M) return 1.589M;
                if (bodyWeight <= 71.5M) return 1.586M;
                if (bodyWeight <= 71.75M) return 1.583M;

                if (bodyWeight <= 72) return 1.58M;
                if (bodyWeight <= 72.25M) return 1.577M;
                if (bodyWeight <= 72.5M) return 1.574M;
                if (bodyWeight <= 72.75M) return 1.571M;

                if (bodyWeight <= 73) return 1.567M;
                if (bodyWeight <= 73.25M) return 1.564M;
                if (bodyWeight <= 73.5M) return 1.561M;
                if (bodyWeight <= 73.75M) return 1.558M;

                if (bodyWeight <= 74) return 1.555M;
                if (bodyWeight <= 74.25M) return 1.552M;
                // Bounds written as 74.50M carry a trailing zero that changes the decimal's scale
                // but not its value. The comparison treats 74.50M and 74.5M as equal, so this
                // notation has no effect on which row matches.
                if (bodyWeight <= 74.50M) return 1.549M;
                if (bodyWeight <= 74.75M) return 1.546M;

                if (bodyWeight <= 75) return 1.543M;
                if (bodyWeight <= 75.25M) return 1.541M;
                if (bodyWeight <= 75.50M) return 1.539M;
                if (bodyWeight <= 75.75M) return 1.536M;

                if (bodyWeight <= 76) return 1.534M;
                if (bodyWeight <= 76.25M) return 1.531M;
                if (bodyWeight <= 76.50M) return 1.529M;
                if (bodyWeight <= 76.75M) return 1.526M;

                if (bodyWeight <= 77) return 1.524M;
                if (bodyWeight <= 77.25M) return 1.521M;
                if (bodyWeight <= 77.50M) return 1.519M;
                if (bodyWeight <= 77.75M) return 1.517M;

                // From about 75 onward the coefficient drops by 0.002 or 0.003 per quarter step. A
                // weight of 78.1 fails 78, passes 78.25, and returns 1.512.
                if (bodyWeight <= 78) return 1.515M;
                if (bodyWeight <= 78.25M) return 1.512M;
                if (bodyWeight <= 78.50M) return 1.51M;
                if (bodyWeight <= 78.75M) return 1.508M;

                if (bodyWeight <= 79) return 1.506M;
                if (bodyWeight <= 79.25M) return 1.503M;
                if (bodyWeight <= 79.50M) return 1.501M;
                if (bodyWeight <= 79.75M) return 1.499M;

                if (bodyWeight <= 80) return 1.497M;
                if (bodyWeight <= 80.25M) return 1.494M;
                if (bodyWeight <= 80.50M) return 1.492M;
                if (bodyWeight <= 80.75M) return 1.49M;

                if (bodyWeight <= 81) return 1.488M;
                if (bodyWeight <= 81.25M) return 1.485M;
                if (bodyWeight <= 81.50M) return 1.483M;
                if (bodyWeight <= 81.75M) return 1.481M;

                if (bodyWeight <= 82) return 1.479M;
                if (bodyWeight <= 82.25M) return 1.477M;
                if (bodyWeight <= 82.50M) return 1.475M;
                if (bodyWeight <= 82.75M) return 1.473M;

                if (bodyWeight <= 83) return 1.471M;
                if (bodyWeight <= 83.25M) return 1.469M;
                if (bodyWeight <= 83.50M) return 1.466M;
                if (bodyWeight <= 83.75M) return 1.464M;

                if (bodyWeight <= 84) return 1.462M;
                if (bodyWeight <= 84.25M) return 1.46M;
                if (bodyWeight <= 84.50M) return 1.457M;
                if (bodyWeight <= 84.75M) return 1.455M;

                if (bodyWeight <= 85) return 1.453M;
                if (bodyWeight <= 85.25M) return 1.451M;
                if (bodyWeight <= 85.50M) return 1.449M;
                if (bodyWeight <= 85.75M) return 1.447M;

                if (bodyWeight <= 86) return 1.445M;
                if (bodyWeight <= 86.25M) return 1.443M;
                if (bodyWeight <= 86.50M) return 1.442M;
                if (bodyWeight <= 86.75M) return 1.44M;

                if (bodyWeight <= 87) return 1.439M;
                if (bodyWeight <= 87.25M) return 1.437M;
                if (bodyWeight <= 87.50M) return 1.436M;
                if (bodyWeight <= 87.75M) return 1.434M;

                if (bodyWeight <= 88) return 1.433M;
                if (bodyWeight <= 88.25M) return 1.431M;
                if (bodyWeight <= 88.50M) return 1.429M;
                if (bodyWeight <= 88.75M) return 1.428M;

                if (bodyWeight <= 89) return 1.427M;
                if (bodyWeight <= 89.25M) return 1.425M;
                if (bodyWeight <= 89.50M) return 1.424M;
                if (bodyWeight <= 89.75M) return 1.422M;

                // Around 90 the coefficients fall by 0.001 or 0.002 per row. Tracing 90.3: it
                // fails 90.25, passes 90.5, and returns 1.417.
                if (bodyWeight <= 90) return 1.42M;
                if (bodyWeight <= 90.25M) return 1.418M;
                if (bodyWeight <= 90.50M) return 1.417M;
                if (bodyWeight <= 90.75M) return 1.415M;

                if (bodyWeight <= 91) return 1.414M;
                if (bodyWeight <= 91.25M) return 1.412M;
                if (bodyWeight <= 91.50M) return 1.411M;
                if (bodyWeight <= 91.75M) return 1.409M;

                if (bodyWeight <= 92) return 1.408M;
                if (bodyWeight <= 92.25M) return 1.407M;
                if (bodyWeight <= 92.50M) return 1.405M;
                if (bodyWeight <= 92.75M) return 1.404M;

                if (bodyWeight <= 93) return 1.403M;
                if (bodyWeight <= 93.25M) return 1.401M;
                if (bodyWeight <= 93.50M) return 1.4M;
                if (bodyWeight <= 93.75M) return 1.398M;

                if (bodyWeight <= 94) return 1.397M;
                if (bodyWeight <= 94.25M) return 1.395M;
                if (bodyWeight <= 94.50M) return 1.394M;
                if (bodyWeight <= 94.75M) return 1.392M;

                if (bodyWeight <= 95) return 1.391M;
                if (bodyWeight <= 95.25M) return 1.389M;
                if (bodyWeight <= 95.50M) return 1.388M;
                if (bodyWeight <= 95.75M) return 1.386M;

                if (bodyWeight <= 96) return 1.385M;
                if (bodyWeight <= 96.25M) return 1.383M;
                if (bodyWeight <= 96.50M) return 1.382M;
                if (bodyWeight <= 96.75M) return 1.38M;

                if (bodyWeight <= 97) return 1.379M;
                if (bodyWeight <= 97.25M) return 1.377M;
                if (bodyWeight <= 97.50M) return 1.376M;
                if (bodyWeight <= 97.75M) return 1.375M;

                // This row spans half a unit, from just above 97.75 up to 98.25, because no row
                // stops at 98. Exactly 97.75 returns 1.375 one row earlier, while 97.8, 98 and
                // 98.25 all return 1.373.
                if (bodyWeight <= 98.25M) return 1.373M;
                if (bodyWeight <= 98.50M) return 1.371M;
                if (bodyWeight <= 98.75M) return 1.37M;

                if (bodyWeight <= 99) return 1.368M;
                if (bodyWeight <= 99.25M) return 1.366M;
                if (bodyWeight <= 99.50M) return 1.365M;
                if (bodyWeight <= 99.75M) return 1.364M;

                if (bodyWeight <= 100) return 1.362M;
                if (bodyWeight <= 100.25M) return 1.361M;
                if (bodyWeight <= 100.50M) return 1.36M;

                // The row before stops at 100.5, so this row takes everything above 100.5 up to
                // 101. Both 100.6 and 101 return 1.359.
                if (bodyWeight <= 101) return 1.359M;
                if (bodyWeight <= 101.25M) return 1.358M;
                if (bodyWeight <= 101.50M) return 1.357M;
                if (bodyWeight <= 101.75M) return 1.356M;

                if (bodyWeight <= 102) return 1.355M;
                if (bodyWeight <= 102.25M) return 1.354M;
                if (bodyWeight <= 102.50M) return 1.353M;
                if (bodyWeight <= 102.75M) return 1.352M;

                if (bodyWeight <= 103) return 1.351M;
                if (bodyWeight <= 103.25M) return 1.35M;
                if (bodyWeight <= 103.50M) return 1.349M;

                // The previous bound is 103.5, so this row covers a half-unit band: 103.6 and 104
                // both return 1.348.
                if (bodyWeight <= 104) return 1.348M;
                if (bodyWeight <= 104.25M) return 1.347M;
                if (bodyWeight <= 104.50M) return 1.346M;
                if (bodyWeight <= 104.75M) return 1.345M;

                if (bodyWeight <= 105) return 1.344M;
                if (bodyWeight <= 105.25M) return 1.343M;
                if (bodyWeight <= 105.50M) return 1.342M;
                if (bodyWeight <= 105.75M) return 1.341M;

                if (bodyWeight <= 106) return 1.34M;
                if (bodyWeight <= 106.25M) return 1.339M;
                // Another half-unit band, from just above 106.25 to 106.75; a weight of 106.5
                // returns 1.338.
                if (bodyWeight <= 106.75M) return 1.338M;

                if (bodyWeight <= 107) return 1.337M;
                if (bodyWeight <= 107.25M) return 1.336M;
                if (bodyWeight <= 107.50M) return 1.335M;
                if (bodyWeight <= 107.75M) return 1.334M;

                if (bodyWeight <= 108) return 1.333M;
                if (bodyWeight <= 108.25M) return 1.332M;
                // Likewise, weights above 108.25 up to 108.75 return 1.331, and the 109 row below
                // then covers only a quarter unit.
                if (bodyWeight <= 108.75M) return 1.331M;

                if (bodyWeight <= 109) return 1.33M;
                if (bodyWeight <= 109.25M) return 1.329M;
                if (bodyWeight <= 109.50M) return 1.328M;
                if (bodyWeight <= 109.75M) return 1.327M;

                if (bodyWeight <= 110) return 1.326M;
                if (bodyWeight <= 110.25M) return 1.325M;
                if (bodyWeight <= 110.50M) return 1.324M;

                // The previous bound is 110.5, so 110.75 and 111 both return 1.323 from this row.
                if (bodyWeight <= 111) return 1.323M;
                if (bodyWeight <= 111.25M) return 1.322M;
                if (bodyWeight <= 111.50M) return 1.321M;
                if (bodyWeight <= 111.75M) return 1.32M;

                // From here the bands widen to half or whole units while the coefficient still
                // moves by 0.001 per row. This row takes anything above 111.75 up to 112.25, so
                // 112 returns 1.319. The next row spans a full unit: 112.5 through 113.25 return
                // 1.318.
                if (bodyWeight <= 112.25M) return 1.319M;
                if (bodyWeight <= 113.25M) return 1.318M;
                if (bodyWeight <= 113.75M) return 1.317M;
                if (bodyWeight <= 114.25M) return 1.316M;
                if (bodyWeight <= 114.75M) return 1.315M;
                if (bodyWeight <= 115.25M) return 1.314M;
                if (bodyWeight <= 115.75M) return 1.313M;
                if (bodyWeight <= 116.25M) return 1.312M;
                if (bodyWeight <= 116.75M) return 1.311M;
                if (bodyWeight <= 117.25M) return 1.31M;

                // The band here is three quarters of a unit wide, so 117.5 and 118 both return
                // 1.309. The following row takes weights above 118 up to 118.5 and returns 1.308.
                if (bodyWeight <= 118) return 1.309M;
                if (bodyWeight <= 118.50M) return 1.308M;
                // Catch-all for the female ladder: any weight above 118.5, however large, returns
                // 1.307. There is no upper cut-off and no error path.
                return 1.307M;
            }
            else
            {
                // The ladder for every non-female Sex value starts higher. Any weight up to and
                // including 50, with no lower limit, returns 1.955. Its rows are one unbroken run
                // of quarter-step bounds, some written with one decimal place and some with two,
                // and the notation does not affect matching.
                if (bodyWeight <= 50.0M) return 1.955M;
                if (bodyWeight <= 50.25M) return 1.937M;
                if (bodyWeight <= 50.50M) return 1.92M;
                if (bodyWeight <= 50.75M) return 1.902M;
                if (bodyWeight <= 51.0M) return 1.885M;
                if (bodyWeight <= 51.25M) return 1.867M;
                if (bodyWeight <= 51.50M) return 1.851M;
                if (bodyWeight <= 51.75M) return 1.835M;
                if (bodyWeight <= 52.0M) return 1.818M;
                if (bodyWeight <= 52.25M) return 1.803M;
                if (bodyWeight <= 52.50M) return 1.788M;
                if (bodyWeight <= 52.75M) return 1.773M;
                if (bodyWeight <= 53.0M) return 1.758M;
                if (bodyWeight <= 53.25M) return 1.743M;
                if (bodyWeight <= 53.50M) return 1.727M;
                if (bodyWeight <= 53.75M) return 1.712M;
                if (bodyWeight <= 54.0M) return 1.696M;
                if (bodyWeight <= 54.25M) return 1.682M;
                if (bodyWeight <= 54.50M) return 1.667M;
                if (bodyWeight <= 54.75M) return 1.655M;
                // Near the floor the coefficient falls by about 0.012 to 0.018 per quarter step.
                // Tracing 54.9: it fails 54.75, matches here, and returns 1.642.
                if (bodyWeight <= 55.0M) return 1.642M;
                if (bodyWeight <= 55.25M) return 1.63M;
                if (bodyWeight <= 55.50M) return 1.617M;
                if (bodyWeight <= 55.75M) return 1.605M;
                if (bodyWeight <= 56.0M) return 1.593M;
                if (bodyWeight <= 56.25M) return 1.58M;
                if (bodyWeight <= 56.50M) return 1.568M;
                if (bodyWeight <= 56.75M) return 1.555M;
                if (bodyWeight <= 57.0M) return 1.543M;
                if (bodyWeight <= 57.25M) return 1.531M;
                if (bodyWeight <= 57.50M) return 1.518M;
                if (bodyWeight <= 57.75M) return 1.506M;
                if (bodyWeight <= 58.0M) return 1.497M;
                if (bodyWeight <= 58.25M) return 1.488M;
                if (bodyWeight <= 58.50M) return 1.478M;
                if (bodyWeight <= 58.75M) return 1.469M;
                if (bodyWeight <= 59.0M) return 1.46M;
                if (bodyWeight <= 59.25M) return 1.451M;
                if (bodyWeight <= 59.50M) return 1.442M;
                if (bodyWeight <= 59.75M) return 1.432M;
                // Worked example: a weight of exactly 60 matches this row and returns 1.423. A
                // weight of 60.1 moves on to 1.414, a drop of 0.009 for a tenth of a unit, because
                // the result changes in steps rather than smoothly.
                if (bodyWeight <= 60.0M) return 1.423M;
                if (bodyWeight <= 60.25M) return 1.414M;
                if (bodyWeight <= 60.50M) return 1.405M;
                if (bodyWeight <= 60.75M) return 1.398M;
                if (bodyWeight <= 61.0M) return 1.391M;
                if (bodyWeight <= 61.25M) return 1.384M;
                if (bodyWeight <= 61.50M) return 1.377M;
                if (bodyWeight <= 61.75M) return 1.371M;
                if (bodyWeight <= 62.0M) return 1.364M;
                if (bodyWeight <= 62.25M) return 1.357M;
                if (bodyWeight <= 62.50M) return 1.35M;
                if (bodyWeight <= 62.75M) return 1.343M;
                if (bodyWeight <= 63.0M) return 1.336M;
                if (bodyWeight <= 63.25M) return 1.329M;
                if (bodyWeight <= 63.50M) return 1.322M;
                if (bodyWeight <= 63.75M) return 1.317M;
                if (bodyWeight <= 64.0M) return 1.311M;
                if (bodyWeight <= 64.25M) return 1.306M;
                if (bodyWeight <= 64.50M) return 1.3M;
                if (bodyWeight <= 64.75M) return 1.295M;
                if (bodyWeight <= 65.0M) return 1.29M;
                if (bodyWeight <= 65.25M) return 1.284M;
                if (bodyWeight <= 65.50M) return 1.279M;
                if (bodyWeight <= 65.75M) return 1.273M;
                if (bodyWeight <= 66.0M) return 1.268M;
                if (bodyWeight <= 66.25M) return 1.263M;
                if (bodyWeight <= 66.50M) return 1.257M;
                if (bodyWeight <= 66.75M) return 1.252M;
                if (bodyWeight <= 67.0M) return 1.246M;
                if (bodyWeight <= 67.25M) return 1.242M;
                if (bodyWeight <= 67.50M) return 1.237M;
                if (bodyWeight <= 67.75M) return 1.233M;
                if (bodyWeight <= 68.0M) return 1.228M;
                if (bodyWeight <= 68.25M) return 1.224M;
                if (bodyWeight <= 68.50M) return 1.219M;
                if (bodyWeight <= 68.75M) return 1.215M;
                if (bodyWeight <= 69.0M) return 1.21M;
                if (bodyWeight <= 69.25M) return 1.206M;
                if (bodyWeight <= 69.50M) return 1.202M;
                if (bodyWeight <= 69.75M) return 1.198M;
                // Around 70 each quarter step lowers the result by 0.004, and 70 itself returns
                // 1.194.
                if (bodyWeight <= 70.0M) return 1.194M;
                if (bodyWeight <= 70.25M) return 1.19M;
                if (bodyWeight <= 70.50M) return 1.186M;
                if (bodyWeight <= 70.75M) return 1.182M;
                if (bodyWeight <= 71.0M) return 1.178M;
                if (bodyWeight <= 71.25M) return 1.174M;
                if (bodyWeight <= 71.50M) return 1.17M;
                if (bodyWeight <= 71.75M) return 1.166M;
                if (bodyWeight <= 72.0M) return 1.162M;
                if (bodyWeight <= 72.25M) return 1.158M;
                if (bodyWeight <= 72.50M) return 1.155M;
                if (bodyWeight <= 72.75M) return 1.151M;
                if (bodyWeight <= 73.0M) return 1.147M;
                if (bodyWeight <= 73.25M) return 1.143M;
                if (bodyWeight <= 73.50M) return 1.139M;
                if (bodyWeight <= 73.75M) return 1.136M;
                if (bodyWeight <= 74.0M) return 1.132M;
                if (bodyWeight <= 74.25M) return 1.128M;
                if (bodyWeight <= 74.50M) return 1.124M;
                if (bodyWeight <= 74.75M) return 1.12M;
                if (bodyWeight <= 75.0M) return 1.117M;
                if (bodyWeight <= 75.25M) return 1.114M;
                if (bodyWeight <= 75.50M) return 1.11M;
                if (bodyWeight <= 75.75M) return 1.107M;
                if (bodyWeight <= 76.0M) return 1.103M;
                if (bodyWeight <= 76.25M) return 1.1M;
                if (bodyWeight <= 76.50M) return 1.096M;
                if (bodyWeight <= 76.75M) return 1.093M;
                if (bodyWeight <= 77.0M) return 1.09M;
                if (bodyWeight <= 77.25M) return 1.087M;
                if (bodyWeight <= 77.50M) return 1.084M;
                if (bodyWeight <= 77.75M) return 1.081M;
                if (bodyWeight <= 78.0M) return 1.078M;
                if (bodyWeight <= 78.25M) return 1.075M;
                if (bodyWeight <= 78.50M) return 1.072M;
                if (bodyWeight <= 78.75M) return 1.069M;
                if (bodyWeight <= 79.0M) return 1.066M;
                if (bodyWeight <= 79.25M) return 1.063M;
                if (bodyWeight <= 79.50M) return 1.06M;
                if (bodyWeight <= 79.75M) return 1.057M;
                // Around 80 the drop per quarter step is 0.002 or 0.003. Tracing 80.1: it fails
                // 80, passes 80.25, and returns 1.051.
                if (bodyWeight <= 80.0M) return 1.054M;
                if (bodyWeight <= 80.25M) return 1.051M;
                if (bodyWeight <= 80.50M) return 1.048M;
                if (bodyWeight <= 80.75M) return 1.046M;
                if (bodyWeight <= 81.0M) return 1.044M;
                if (bodyWeight <= 81.25M) return 1.041M;
                if (bodyWeight <= 81.50M) return 1.039M;
                if (bodyWeight <= 81.75M) return 1.036M;
                if (bodyWeight <= 82.0M) return 1.034M;
                if (bodyWeight <= 82.25M) return 1.031M;
                if (bodyWeight <= 82.50M) return 1.029M;
                if (bodyWeight <= 82.75M) return 1.026M;
                if (bodyWeight <= 83.0M) return 1.024M;
                if (bodyWeight <= 83.25M) return 1.022M;
                if (bodyWeight <= 83.50M) return 1.019M;
                if (bodyWeight <= 83.75M) return 1.017M;
                if (bodyWeight <= 84.0M) return 1.015M;
                if (bodyWeight <= 84.25M) return 1.013M;
                if (bodyWeight <= 84.50M) return 1.011M;
                if (bodyWeight <= 84.75M) return 1.008M;
                if (bodyWeight <= 85.0M) return 1.006M;
                if (bodyWeight <= 85.25M) return 1.004M;
                if (bodyWeight <= 85.50M) return 1.002M;
                // This row returns exactly 1 for weights above 85.5 up to 85.75, so 85.6 gives 1M.
                // From 85.76 onward every row returns a value below 1, starting with 0.998.
                if (bodyWeight <= 85.75M) return 1M;
                if (bodyWeight <= 86.0M) return 0.998M;
                if (bodyWeight <= 86.25M) return 0.996M;
                if (bodyWeight <= 86.50M) return 0.994M;
                if (bodyWeight <= 86.75M) return 0.992M;
                if (bodyWeight <= 87.0M) return 0.99M;
                if (bodyWeight <= 87.25M) return 0.988M;
                if (bodyWeight <= 87.50M) return 0.987M;
                if (bodyWeight <= 87.75M) return 0.985M;
                if (bodyWeight <= 88.0M) return 0.983M;
                if (bodyWeight <= 88.25M) return 0.981M;
                if (bodyWeight <= 88.50M) return 0.979M;
                if (bodyWeight <= 88.75M) return 0.978M;
                if (bodyWeight <= 89.0M) return 0.976M;
                if (bodyWeight <= 89.25M) return 0.974M;
                // The bound 89.5M is written with one decimal place while its neighbours use two.
                // Decimal comparison ignores the trailing zero, so it matches exactly as 89.50M
                // would.
                if (bodyWeight <= 89.5M) return 0.972M;
                if (bodyWeight <= 89.75M) return 0.97M;
                if (bodyWeight <= 90.0M) return 0.969M;
                if (bodyWeight <= 90.25M) return 0.967M;
                if (bodyWeight <= 90.50M) return 0.965M;
                if (bodyWeight <= 90.75M) return 0.963M;
                if (bodyWeight <= 91.0M) return 0.961M;
                if (bodyWeight <= 91.25M) return 0.96M;
                if (bodyWeight <= 91.50M) return 0.958M;
                if (bodyWeight <= 91.75M) return 0.956M;
                if (bodyWeight <= 92.0M) return 0.954M;
                if (bodyWeight <= 92.25M) return 0.952M;
                if (bodyWeight <= 92.50M) return 0.951M;
                if (bodyWeight <= 92.75M) return 0.95M;
                if (bodyWeight <= 93.0M) return 0.948M;
                if (bodyWeight <= 93.25M) return 0.947M;
                if (bodyWeight <= 93.50M) return 0.945M;
                if (bodyWeight <= 93.75M) return 0.944M;
                if (bodyWeight <= 94.0M) return 0.942M;
                if (bodyWeight <= 94.25M) return 0.941M;
                if (bodyWeight <= 94.50M) return 0.939M;
                if (bodyWeight <= 94.75M) return 0.938M;
                if (bodyWeight <= 95.0M) return 0.937M;
                if (bodyWeight <= 95.25M) return 0.935M;
                if (bodyWeight <= 95.50M) return 0.934M;
                if (bodyWeight <= 95.75M) return 0.933M;
                if (bodyWeight <= 96.0M) return 0.932M;
                if (bodyWeight <= 96.25M) return 0.931M;
                if (bodyWeight <= 96.50M) return 0.929M;
                if (bodyWeight <= 96.75M) return 0.928M;
                if (bodyWeight <= 97.0M) return 0.927M;
                if (bodyWeight <= 97.25M) return 0.926M;
                if (bodyWeight <= 97.50M) return 0.925M;
                if (bodyWeight <= 97.75M) return 0.924M;
                if (bodyWeight <= 98.0M) return 0.923M;
                if (bodyWeight <= 98.25M) return 0.922M;
                if (bodyWeight <= 98.50M) return 0.921M;
                if (bodyWeight <= 98.75M) return 0.92M;
                if (bodyWeight <= 99.0M) return 0.919M;
                if (bodyWeight <= 99.25M) return 0.918M;
                if (bodyWeight <= 99.50M) return 0.917M;
                if (bodyWeight <= 99.75M) return 0.916M;
                // Around 100 the coefficient moves by 0.001 per quarter step, and exactly 100
                // returns 0.915.
                if (bodyWeight <= 100.0M) return 0.915M;
                if (bodyWeight <= 100.25M) return 0.914M;
                if (bodyWeight <= 100.50M) return 0.913M;
                if (bodyWeight <= 100.75M) return 0.912M;
                if (bodyWeight <= 101.0M) return 0.911M;
                if (bodyWeight <= 101.25M) return 0.91M;
                // The first half-unit band in this ladder: weights above 101.25 up to 101.75
                // return 0.909, so 101.5 gives 0.909. After this, quarter, half and three-quarter
                // bands mix freely, still with 0.001 between neighbouring values.
                if (bodyWeight <= 101.75M) return 0.909M;
                if (bodyWeight <= 102M) return 0.908M;
                if (bodyWeight <= 102.25M) return 0.907M;
                if (bodyWeight <= 102.50M) return 0.906M;
                if (bodyWeight <= 102.75M) return 0.905M;
                // This row covers just above 102.75 through 103.25, so 103 returns 0.904.
                if (bodyWeight <= 103.25M) return 0.904M;
                if (bodyWeight <= 103.50M) return 0.903M;
                if (bodyWeight <= 103.75M) return 0.902M;
                if (bodyWeight <= 104M) return 0.901M;
                if (bodyWeight <= 104.25M) return 0.9M;
                if (bodyWeight <= 104.75M) return 0.899M;
                if (bodyWeight <= 105.25M) return 0.898M;
                if (bodyWeight <= 105.50M) return 0.897M;
                if (bodyWeight <= 105.75M) return 0.896M;
                if (bodyWeight <= 106M) return 0.895M;
                if (bodyWeight <= 106.50M) return 0.894M;
                if (bodyWeight <= 106.75M) return 0.893M;
                if (bodyWeight <= 107.25M) return 0.892M;
                if (bodyWeight <= 107.50M) return 0.891M;
                if (bodyWeight <= 108M) return 0.89M;
                if (bodyWeight <= 108.50M) return 0.889M;
                if (bodyWeight <= 108.75M) return 0.888M;
                if (bodyWeight <= 109.25M) return 0.887M;
                if (bodyWeight <= 109.50M) return 0.886M;
                if (bodyWeight <= 110M) return 0.885M;
                if (bodyWeight <= 110.25M) return 0.884M;
                if (bodyWeight <= 110.75M) return 0.883M;
                if (bodyWeight <= 111M) return 0.882M;
                if (bodyWeight <= 111.50M) return 0.881M;
                if (bodyWeight <= 111.75M) return 0.88M;
                if (bodyWeight <= 112.25M) return 0.879M;
                if (bodyWeight <= 112.75M) return 0.878M;
                if (bodyWeight <= 113M) return 0.877M;
                if (bodyWeight <= 113.50M) return 0.876M;
                if (bodyWeight <= 114M) return 0.875M;
                if (bodyWeight <= 114.25M) return 0.874M;
                // The band is three quarters of a unit wide: 114.5 and 115 both return 0.873.
                if (bodyWeight <= 115M) return 0.873M;
                if (bodyWeight <= 115.50M) return 0.872M;
                if (bodyWeight <= 116M) return 0.871M;
                if (bodyWeight <= 116.50M) return 0.87M;
                if (bodyWeight <= 117M) return 0.869M;
                if (bodyWeight <= 117.75M) return 0.868M;
                if (bodyWeight <= 118.25M) return 0.867M;
                if (bodyWeight <= 119M) return 0.866M;
                if (bodyWeight <= 119.50M) return 0.865M;
                if (bodyWeight <= 120.25M) return 0.864M;
                if (bodyWeight <= 120.75M) return 0.863M;
                if (bodyWeight <= 121.50M) return 0.862M;
                if (bodyWeight <= 122.50M) return 0.861M;
                // From here the bands usually reach a full unit, so weights such as 122.6 and
                // 123.5 share 0.86.
                if (bodyWeight <= 123.50M) return 0.86M;
                if (bodyWeight <= 124.25M) return 0.859M;
                if (bodyWeight <= 125M) return 0.858M;
                if (bodyWeight <= 126M) return 0.857M;
                if (bodyWeight <= 126.75M) return 0.856M;
                if (bodyWeight <= 127.25M) return 0.855M;
                if (bodyWeight <= 128.25M) return 0.854M;
                if (bodyWeight <= 129M) return 0.853M;
                if (bodyWeight <= 129.75M) return 0.852M;
                if (bodyWeight <= 130.75M) return 0.851M;
                if (bodyWeight <= 131.50M) return 0.85M;
                if (bodyWeight <= 132.25M) return 0.849M;
                if (bodyWeight <= 133.25M) return 0.848M;
                if (bodyWeight <= 134.50M) return 0.847M;
                if (bodyWeight <= 135.25M) return 0.846M;
                if (bodyWeight <= 136.25M) return 0.845M;
                if (bodyWeight <= 137M) return 0.844M;
                if (bodyWeight <= 137.75M) return 0.843M;
                if (bodyWeight <= 138.75M) return 0.842M;
                if (bodyWeight <= 139.50M) return 0.841M;
                if (bodyWeight <= 140.75M) return 0.84M;
                if (bodyWeight <= 141.75M) return 0.839M;
                if (bodyWeight <= 142.75M) return 0.838M;
                if (bodyWeight <= 143.75M) return 0.837M;
                if (bodyWeight <= 144.75M) return 0.836M;
                if (bodyWeight <= 145.75M) return 0.835M;
                if (bodyWeight <= 146.75M) return 0.834M;
                if (bodyWeight <= 147.75M) return 0.833M;
                if (bodyWeight <= 148.75M) return 0.832M;
                // This band runs from just above 148.75 to 150, so 149 returns 0.831. The bands
                // that follow are 1.25 to 2 units wide while the coefficient keeps falling by only
                // 0.001 per row.
                if (bodyWeight <= 150.0M) return 0.831M;
                if (bodyWeight <= 151.25M) return 0.83M;
                if (bodyWeight <= 152.50M) return 0.829M;
                if (bodyWeight <= 154M) return 0.828M;
                if (bodyWeight <= 155.50M) return 0.827M;
                if (bodyWeight <= 157M) return 0.826M;
                if (bodyWeight <= 158.75M) return 0.825M;
                if (bodyWeight <= 160.50M) return 0.824M;
                if (bodyWeight <= 162.25M) return 0.823M;
                if (bodyWeight <= 164M) return 0.822M;
                if (bodyWeight <= 165.75M) return 0.821M;
                if (bodyWeight <= 167.50M) return 0.82M;
                if (bodyWeight <= 169.25M) return 0.819M;
                // The last two bounded rows each span two units: 170 returns 0.818, and 172
                // returns 0.817 from the row below.
                if (bodyWeight <= 171.25M) return 0.818M;
                if (bodyWeight <= 173.25M) return 0.817M;
                // Catch-all for the non-female ladder: any weight above 173.25, however large,
                // returns 0.816. Like the female branch, there is no upper cut-off and no error
                // path.
                return 0.816M;
            }
        }
    }
}
