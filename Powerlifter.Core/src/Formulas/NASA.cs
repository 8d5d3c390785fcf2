/*
 * Maps a body weight in pounds to a fixed coefficient through a chain of whole-pound thresholds,
 * one row per pound from 119 to 326, then rounds the result with the base class's Round. The
 * properties and the three range methods describe this table to callers: pound unit, four decimals
 * for coefficients and points, a precision of 0.1, and a weight range of 119 to 336 that is the
 * same for both sexes. The lookup never reads sex, variant or date, so every lifter of a given
 * body weight gets the same coefficient. Weights below the first threshold or above the last fall
 * back to the table's end values.
 */
using System;

namespace Powerlifter.Formulas
{
    /// <summary>
    /// Table-based formula in pounds. The coefficient is looked up per whole pound of body weight,
    /// from 119 pounds (coefficient 0.9000) up to 326 pounds (coefficient 1.4830); heavier lifters keep the last value.
    /// </summary>
    public class NASA : FormulaImpl
    {
        /// <summary>
        /// The thresholds are whole pounds, so the body weight passed to GetCoefficient must
        /// already be in pounds. A kilogram value would pick a row far too light: 100 kg read as
        /// 100 lb falls to the 119 floor and gets 0.9000.
        /// </summary>
        public override MeasureUnit? Unit
        {
            get
            {
                return MeasureUnit.Pound;
            }
        }

        /// <summary>
        /// Every table entry, from 0.9000 to 1.4830, is written with exactly four decimals, so no
        /// stored digit is lost at this count.
        /// </summary>
        public override int CoefficientDecimals
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// This class does not override GetPoints, so how points are built from the coefficient is
        /// left to the base class; only the digit count is set here.
        /// </summary>
        public override int PointsDecimals
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Returns 0.1 for every variant and date. The lookup itself only distinguishes whole
        /// pounds, so weights that differ by a tenth on the same side of a threshold share a
        /// coefficient: 150.1 and 150.9 both resolve to the 151 row.
        /// </summary>
        public override decimal GetPrecision(string variant, DateTime today)
        {
            return 0.1m;
        }

        /// <summary>
        /// 119 is the first threshold and is returned for both sexes. Any lighter input, including
        /// zero or a negative number, takes the same 0.9000 as exactly 119, because the first test
        /// is less-than-or-equal.
        /// </summary>
        public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
        {
            return 119.0m;
        }

        /// <summary>
        /// Reports 336 for both sexes, ten pounds beyond the last threshold of 326. Every weight
        /// from just over 326 up to 336 therefore gets the final coefficient 1.4830 from the
        /// closing else branch.
        /// </summary>
        public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
        {
            return 336.0m;
        }

        /// <summary>
        /// Walks the thresholds from lightest to heaviest and stops at the first whole pound that
        /// is not below the body weight, so a fractional weight is in effect rounded up to the next
        /// pound. For example, 200.4 fails the 200 test and matches 201, giving 1.1323. Order
        /// matters: each test is only an upper bound, so moving a heavier row earlier would let it
        /// catch lighter weights.
        /// </summary>
        public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
        {
            // Exactly one branch below assigns this. The final else makes sure it is always set
            // before the rounding call, whatever the input.
            decimal score;

            // Floor case: exactly 119 and everything lighter share the lowest coefficient, so
            // there is no error path for light or non-positive weights.
            if (bodyWeight <= 119.0m)
            {
                score = (decimal)0.9000m;
            }
            else if (bodyWeight <= 120.0m)
            {
                // From this row up to the 221 row, each pound adds either 0.0028 or 0.0029. Here
                // 0.9000 to 0.9028 is a step of 0.0028, and the next row, 0.9057, is a step of
                // 0.0029.
                score = (decimal)0.9028m;
            }
            else if (bodyWeight <= 121.0m)
            {
                score = (decimal)0.9057m;
            }
            else if (bodyWeight <= 122.0m)
            {
                score = (decimal)0.9085m;
            }
            else if (bodyWeight <= 123.0m)
            {
                // Weights from just over 122 through 123 land here. For example, 122.5 fails the
                // 122 test and gets 0.9113.
                score = (decimal)0.9113m;
            }
            else if (bodyWeight <= 124.0m)
            {
                score = (decimal)0.9142m;
            }
            else if (bodyWeight <= 125.0m)
            {
                // From 121 through 130 the steps repeat 0.0028, 0.0028, 0.0029: 0.9113 to 0.9142
                // is 0.0029, then 0.9170 is 0.0028.
                score = (decimal)0.9170m;
            }
            else if (bodyWeight <= 126.0m)
            {
                score = (decimal)0.9198m;
            }
            else if (bodyWeight <= 127.0m)
            {
                score = (decimal)0.9227m;
            }
            else if (bodyWeight <= 128.0m)
            {
                score = (decimal)0.9255m;
            }
            else if (bodyWeight <= 129.0m)
            {
                score = (decimal)0.9283m;
            }
            else if (bodyWeight <= 130.0m)
            {
                // Closes the first repeating stretch at 0.9312. A 129.1-pound weight already lands
                // here, not on the 129 row.
                score = (decimal)0.9312m;
            }
            else if (bodyWeight <= 131.0m)
            {
                score = (decimal)0.9340m;
            }
            else if (bodyWeight <= 132.0m)
            {
                score = (decimal)0.9368m;
            }
            else if (bodyWeight <= 133.0m)
            {
                score = (decimal)0.9397m;
            }
            else if (bodyWeight <= 134.0m)
            {
                score = (decimal)0.9425m;
            }
            else if (bodyWeight <= 135.0m)
            {
                // Whole-pound inputs match their own row exactly, because the test includes
                // equality. For example, 135.0 gets 0.9453, not the 136 value.
                score = (decimal)0.9453m;
            }
            else if (bodyWeight <= 136.0m)
            {
                score = (decimal)0.9482m;
            }
            else if (bodyWeight <= 137.0m)
            {
                score = (decimal)0.9510m;
            }
            else if (bodyWeight <= 138.0m)
            {
                score = (decimal)0.9538m;
            }
            else if (bodyWeight <= 139.0m)
            {
                score = (decimal)0.9567m;
            }
            else if (bodyWeight <= 140.0m)
            {
                // A weight of 139.6 fails the 139 test and gets 0.9595 here.
                score = (decimal)0.9595m;
            }
            else if (bodyWeight <= 141.0m)
            {
                score = (decimal)0.9623m;
            }
            else if (bodyWeight <= 142.0m)
            {
                score = (decimal)0.9652m;
            }
            else if (bodyWeight <= 143.0m)
            {
                score = (decimal)0.9680m;
            }
            else if (bodyWeight <= 144.0m)
            {
                score = (decimal)0.9708m;
            }
            else if (bodyWeight <= 145.0m)
            {
                // 144.9 fails the 144 test and lands here with 0.9737. That is 0.0029 more than a
                // lifter at exactly 144 gets.
                score = (decimal)0.9737m;
            }
            else if (bodyWeight <= 146.0m)
            {
                score = (decimal)0.9765m;
            }
            else if (bodyWeight <= 147.0m)
            {
                score = (decimal)0.9793m;
            }
            else if (bodyWeight <= 148.0m)
            {
                score = (decimal)0.9822m;
            }
            else if (bodyWeight <= 149.0m)
            {
                score = (decimal)0.9850m;
            }
            else if (bodyWeight <= 150.0m)
            {
                // At 150 pounds the coefficient is 0.9878. That is 0.0878 above the floor,
                // gathered over 31 steps of 0.0028 or 0.0029.
                score = (decimal)0.9878m;
            }
            else if (bodyWeight <= 151.0m)
            {
                score = (decimal)0.9907m;
            }
            else if (bodyWeight <= 152.0m)
            {
                score = (decimal)0.9935m;
            }
            else if (bodyWeight <= 153.0m)
            {
                score = (decimal)0.9963m;
            }
            else if (bodyWeight <= 154.0m)
            {
                // This is the last row below 1.0. Weights from just over 153 through 154 get
                // 0.9992.
                score = (decimal)0.9992m;
            }
            else if (bodyWeight <= 155.0m)
            {
                // This is the first coefficient above 1.0. Every weight from 154.01 through 155
                // lands here.
                score = (decimal)1.0020m;
            }
            else if (bodyWeight <= 156.0m)
            {
                // 155 to 156 adds 0.0028, the second of three 0.0028 steps in a row that end at
                // 157.
                score = (decimal)1.0048m;
            }
            else if (bodyWeight <= 157.0m)
            {
                score = (decimal)1.0076m;
            }
            else if (bodyWeight <= 158.0m)
            {
                // 1.0076 to 1.0105 is a 0.0029 step, breaking the run of three 0.0028 steps just
                // before it.
                score = (decimal)1.0105m;
            }
            else if (bodyWeight <= 159.0m)
            {
                score = (decimal)1.0133m;
            }
            else if (bodyWeight <= 160.0m)
            {
                score = (decimal)1.0161m;
            }
            else if (bodyWeight <= 161.0m)
            {
                score = (decimal)1.0190m;
            }
            else if (bodyWeight <= 162.0m)
            {
                score = (decimal)1.0218m;
            }
            else if (bodyWeight <= 163.0m)
            {
                score = (decimal)1.0246m;
            }
            else if (bodyWeight <= 164.0m)
            {
                score = (decimal)1.0275m;
            }
            else if (bodyWeight <= 165.0m)
            {
                // At 165 pounds the coefficient is 1.0303. A weight of 164.2 also lands here,
                // since it fails the 164 test.
                score = (decimal)1.0303m;
            }
            else if (bodyWeight <= 166.0m)
            {
                score = (decimal)1.0331m;
            }
            else if (bodyWeight <= 167.0m)
            {
                score = (decimal)1.0360m;
            }
            else if (bodyWeight <= 168.0m)
            {
                score = (decimal)1.0388m;
            }
            else if (bodyWeight <= 169.0m)
            {
                score = (decimal)1.0416m;
            }
            else if (bodyWeight <= 170.0m)
            {
                score = (decimal)1.0445m;
            }
            else if (bodyWeight <= 171.0m)
            {
                score = (decimal)1.0473m;
            }
            else if (bodyWeight <= 172.0m)
            {
                score = (decimal)1.0501m;
            }
            else if (bodyWeight <= 173.0m)
            {
                score = (decimal)1.0530m;
            }
            else if (bodyWeight <= 174.0m)
            {
                score = (decimal)1.0558m;
            }
            else if (bodyWeight <= 175.0m)
            {
                score = (decimal)1.0586m;
            }
            else if (bodyWeight <= 176.0m)
            {
                score = (decimal)1.0615m;
            }
            else if (bodyWeight <= 177.0m)
            {
                score = (decimal)1.0643m;
            }
            else if (bodyWeight <= 178.0m)
            {
                score = (decimal)1.0671m;
            }
            else if (bodyWeight <= 179.0m)
            {
                score = (decimal)1.0700m;
            }
            else if (bodyWeight <= 180.0m)
            {
                score = (decimal)1.0728m;
            }
            else if (bodyWeight <= 181.0m)
            {
                // 180.2 fails the 180 test and lands on this row, giving 1.0756.
                score = (decimal)1.0756m;
            }
            else if (bodyWeight <= 182.0m)
            {
                score = (decimal)1.0785m;
            }
            else if (bodyWeight <= 183.0m)
            {
                score = (decimal)1.0813m;
            }
            else if (bodyWeight <= 184.0m)
            {
                score = (decimal)1.0841m;
            }
            else if (bodyWeight <= 185.0m)
            {
                score = (decimal)1.0870m;
            }
            else if (bodyWeight <= 186.0m)
            {
                score = (decimal)1.0898m;
            }
            else if (bodyWeight <= 187.0m)
            {
                score = (decimal)1.0926m;
            }
            else if (bodyWeight <= 188.0m)
            {
                score = (decimal)1.0955m;
            }
            else if (bodyWeight <= 189.0m)
            {
                score = (decimal)1.0983m;
            }
            else if (bodyWeight <= 190.0m)
            {
                score = (decimal)1.1011m;
            }
            else if (bodyWeight <= 191.0m)
            {
                score = (decimal)1.1040m;
            }
            else if (bodyWeight <= 192.0m)
            {
                score = (decimal)1.1068m;
            }
            else if (bodyWeight <= 193.0m)
            {
                score = (decimal)1.1096m;
            }
            else if (bodyWeight <= 194.0m)
            {
                score = (decimal)1.1125m;
            }
            else if (bodyWeight <= 195.0m)
            {
                score = (decimal)1.1153m;
            }
            else if (bodyWeight <= 196.0m)
            {
                score = (decimal)1.1181m;
            }
            else if (bodyWeight <= 197.0m)
            {
                score = (decimal)1.1210m;
            }
            else if (bodyWeight <= 198.0m)
            {
                // At 198 pounds the coefficient is 1.1238. 197.5 rounds up to this row as well.
                score = (decimal)1.1238m;
            }
            else if (bodyWeight <= 199.0m)
            {
                score = (decimal)1.1266m;
            }
            else if (bodyWeight <= 200.0m)
            {
                // 200 pounds gives 1.1295, about 1.25 times the floor value of 0.9000.
                score = (decimal)1.1295m;
            }
            else if (bodyWeight <= 201.0m)
            {
                score = (decimal)1.1323m;
            }
            else if (bodyWeight <= 202.0m)
            {
                score = (decimal)1.1351m;
            }
            else if (bodyWeight <= 203.0m)
            {
                score = (decimal)1.1380m;
            }
            else if (bodyWeight <= 204.0m)
            {
                score = (decimal)1.1408m;
            }
            else if (bodyWeight <= 205.0m)
            {
                score = (decimal)1.1436m;
            }
            else if (bodyWeight <= 206.0m)
            {
                score = (decimal)1.1465m;
            }
            else if (bodyWeight <= 207.0m)
            {
                score = (decimal)1.1493m;
            }
            else if (bodyWeight <= 208.0m)
            {
                score = (decimal)1.1521m;
            }
            else if (bodyWeight <= 209.0m)
            {
                score = (decimal)1.1550m;
            }
            else if (bodyWeight <= 210.0m)
            {
                score = (decimal)1.1578m;
            }
            else if (bodyWeight <= 211.0m)
            {
                score = (decimal)1.1606m;
            }
            else if (bodyWeight <= 212.0m)
            {
                score = (decimal)1.1635m;
            }
            else if (bodyWeight <= 213.0m)
            {
                score = (decimal)1.1663m;
            }
            else if (bodyWeight <= 214.0m)
            {
                score = (decimal)1.1691m;
            }
            else if (bodyWeight <= 215.0m)
            {
                score = (decimal)1.1720m;
            }
            else if (bodyWeight <= 216.0m)
            {
                score = (decimal)1.1748m;
            }
            else if (bodyWeight <= 217.0m)
            {
                score = (decimal)1.1776m;
            }
            else if (bodyWeight <= 218.0m)
            {
                score = (decimal)1.1805m;
            }
            else if (bodyWeight <= 219.0m)
            {
                score = (decimal)1.1833m;
            }
            else if (bodyWeight <= 220.0m)
            {
                // This is the last 0.0029 step region: 1.1833 to 1.1861 is 0.0028 and the next row
                // is 0.0029 higher.
                score = (decimal)1.1861m;
            }
            else if (bodyWeight <= 221.0m)
            {
                // From this row to 326, every pound adds exactly 0.0028. So for a whole weight w
                // in that range the coefficient is 1.1890 + 0.0028 × (w − 221). For example, 250
                // gives 1.1890 + 0.0812 = 1.2702, which matches its row.
                score = (decimal)1.1890m;
            }
            else if (bodyWeight <= 222.0m)
            {
                score = (decimal)1.1918m;
            }
            else if (bodyWeight <= 223.0m)
            {
                score = (decimal)1.1946m;
            }
            else if (bodyWeight <= 224.0m)
            {
                score = (decimal)1.1974m;
            }
            else if (bodyWeight <= 225.0m)
            {
                score = (decimal)1.2002m;
            }
            else if (bodyWeight <= 226.0m)
            {
                score = (decimal)1.2030m;
            }
            else if (bodyWeight <= 227.0m)
            {
                score = (decimal)1.2058m;
            }
            else if (bodyWeight <= 228.0m)
            {
                score = (decimal)1.2086m;
            }
            else if (bodyWeight <= 229.0m)
            {
                score = (decimal)1.2114m;
            }
            else if (bodyWeight <= 230.0m)
            {
                score = (decimal)1.2142m;
            }
            else if (bodyWeight <= 231.0m)
            {
                score = (decimal)1.2170m;
            }
            else if (bodyWeight <= 232.0m)
            {
                score = (decimal)1.2198m;
            }
            else if (bodyWeight <= 233.0m)
            {
                score = (decimal)1.2226m;
            }
            else if (bodyWeight <= 234.0m)
            {
                score = (decimal)1.2254m;
            }
            else if (bodyWeight <= 235.0m)
            {
                score = (decimal)1.2282m;
            }
            else if (bodyWeight <= 236.0m)
            {
                score = (decimal)1.2310m;
            }
            else if (bodyWeight <= 237.0m)
            {
                score = (decimal)1.2338m;
            }
            else if (bodyWeight <= 238.0m)
            {
                score = (decimal)1.2366m;
            }
            else if (bodyWeight <= 239.0m)
            {
                score = (decimal)1.2394m;
            }
            else if (bodyWeight <= 240.0m)
            {
                score = (decimal)1.2422m;
            }
            else if (bodyWeight <= 241.0m)
            {
                score = (decimal)1.2450m;
            }
            else if (bodyWeight <= 242.0m)
            {
                // Check against the linear rule: 242 is 21 steps past 221, and 1.1890 + 0.0588 =
                // 1.2478.
                score = (decimal)1.2478m;
            }
            else if (bodyWeight <= 243.0m)
            {
                score = (decimal)1.2506m;
            }
            else if (bodyWeight <= 244.0m)
            {
                score = (decimal)1.2534m;
            }
            else if (bodyWeight <= 245.0m)
            {
                score = (decimal)1.2562m;
            }
            else if (bodyWeight <= 246.0m)
            {
                score = (decimal)1.2590m;
            }
            else if (bodyWeight <= 247.0m)
            {
                score = (decimal)1.2618m;
            }
            else if (bodyWeight <= 248.0m)
            {
                score = (decimal)1.2646m;
            }
            else if (bodyWeight <= 249.0m)
            {
                score = (decimal)1.2674m;
            }
            else if (bodyWeight <= 250.0m)
            {
                // 250 pounds resolves here with 1.2702. So does 249.3, since it fails the 249
                // test.
                score = (decimal)1.2702m;
            }
            else if (bodyWeight <= 251.0m)
            {
                score = (decimal)1.2730m;
            }
            else if (bodyWeight <= 252.0m)
            {
                score = (decimal)1.2758m;
            }
            else if (bodyWeight <= 253.0m)
            {
                score = (decimal)1.2786m;
            }
            else if (bodyWeight <= 254.0m)
            {
                score = (decimal)1.2814m;
            }
            else if (bodyWeight <= 255.0m)
            {
                score = (decimal)1.2842m;
            }
            else if (bodyWeight <= 256.0m)
            {
                score = (decimal)1.2870m;
            }
            else if (bodyWeight <= 257.0m)
            {
                score = (decimal)1.2898m;
            }
            else if (bodyWeight <= 258.0m)
            {
                score = (decimal)1.2926m;
            }
            else if (bodyWeight <= 259.0m)
            {
                score = (decimal)1.2954m;
            }
            else if (bodyWeight <= 260.0m)
            {
                // 260 is 39 steps past 221, and 1.1890 + 0.1092 = 1.2982, matching this row.
                score = (decimal)1.2982m;
            }
            else if (bodyWeight <= 261.0m)
            {
                score = (decimal)1.3010m;
            }
            else if (bodyWeight <= 262.0m)
            {
                score = (decimal)1.3038m;
            }
            else if (bodyWeight <= 263.0m)
            {
                score = (decimal)1.3066m;
            }
            else if (bodyWeight <= 264.0m)
            {
                score = (decimal)1.3094m;
            }
            else if (bodyWeight <= 265.0m)
            {
                score = (decimal)1.3122m;
            }
            else if (bodyWeight <= 266.0m)
            {
                score = (decimal)1.3150m;
            }
            else if (bodyWeight <= 267.0m)
            {
                score = (decimal)1.3178m;
            }
            else if (bodyWeight <= 268.0m)
            {
                score = (decimal)1.3206m;
            }
            else if (bodyWeight <= 269.0m)
            {
                score = (decimal)1.3234m;
            }
            else if (bodyWeight <= 270.0m)
            {
                score = (decimal)1.3262m;
            }
            else if (bodyWeight <= 271.0m)
            {
                score = (decimal)1.3290m;
            }
            else if (bodyWeight <= 272.0m)
            {
                score = (decimal)1.3318m;
            }
            else if (bodyWeight <= 273.0m)
            {
                score = (decimal)1.3346m;
            }
            else if (bodyWeight <= 274.0m)
            {
                score = (decimal)1.3374m;
            }
            else if (bodyWeight <= 275.0m)
            {
                // 275 is 54 steps past 221, and 1.1890 + 0.1512 = 1.3402.
                score = (decimal)1.3402m;
            }
            else if (bodyWeight <= 276.0m)
            {
                score = (decimal)1.3430m;
            }
            else if (bodyWeight <= 277.0m)
            {
                score = (decimal)1.3458m;
            }
            else if (bodyWeight <= 278.0m)
            {
                score = (decimal)1.3486m;
            }
            else if (bodyWeight <= 279.0m)
            {
                score = (decimal)1.3514m;
            }
            else if (bodyWeight <= 280.0m)
            {
                score = (decimal)1.3542m;
            }
            else if (bodyWeight <= 281.0m)
            {
                score = (decimal)1.3570m;
            }
            else if (bodyWeight <= 282.0m)
            {
                score = (decimal)1.3598m;
            }
            else if (bodyWeight <= 283.0m)
            {
                score = (decimal)1.3626m;
            }
            else if (bodyWeight <= 284.0m)
            {
                score = (decimal)1.3654m;
            }
            else if (bodyWeight <= 285.0m)
            {
                score = (decimal)1.3682m;
            }
            else if (bodyWeight <= 286.0m)
            {
                score = (decimal)1.3710m;
            }
            else if (bodyWeight <= 287.0m)
            {
                score = (decimal)1.3738m;
            }
            else if (bodyWeight <= 288.0m)
            {
                score = (decimal)1.3766m;
            }
            else if (bodyWeight <= 289.0m)
            {
                score = (decimal)1.3794m;
            }
            else if (bodyWeight <= 290.0m)
            {
                score = (decimal)1.3822m;
            }
            else if (bodyWeight <= 291.0m)
            {
                score = (decimal)1.3850m;
            }
            else if (bodyWeight <= 292.0m)
            {
                score = (decimal)1.3878m;
            }
            else if (bodyWeight <= 293.0m)
            {
                score = (decimal)1.3906m;
            }
            else if (bodyWeight <= 294.0m)
            {
                score = (decimal)1.3934m;
            }
            else if (bodyWeight <= 295.0m)
            {
                score = (decimal)1.3962m;
            }
            else if (bodyWeight <= 296.0m)
            {
                score = (decimal)1.3990m;
            }
            else if (bodyWeight <= 297.0m)
            {
                score = (decimal)1.4018m;
            }
            else if (bodyWeight <= 298.0m)
            {
                score = (decimal)1.4046m;
            }
            else if (bodyWeight <= 299.0m)
            {
                score = (decimal)1.4074m;
            }
            else if (bodyWeight <= 300.0m)
            {
                // At 300 pounds the coefficient is 1.4102. 299.9 also lands here.
                score = (decimal)1.4102m;
            }
            else if (bodyWeight <= 301.0m)
            {
                score = (decimal)1.4130m;
            }
            else if (bodyWeight <= 302.0m)
            {
                score = (decimal)1.4158m;
            }
            else if (bodyWeight <= 303.0m)
            {
                score = (decimal)1.4186m;
            }
            else if (bodyWeight <= 304.0m)
            {
                score = (decimal)1.4214m;
            }
            else if (bodyWeight <= 305.0m)
            {
                score = (decimal)1.4242m;
            }
            else if (bodyWeight <= 306.0m)
            {
                score = (decimal)1.4270m;
            }
            else if (bodyWeight <= 307.0m)
            {
                score = (decimal)1.4298m;
            }
            else if (bodyWeight <= 308.0m)
            {
                // 308 is 87 steps past 221, and 1.1890 + 0.2436 = 1.4326.
                score = (decimal)1.4326m;
            }
            else if (bodyWeight <= 309.0m)
            {
                score = (decimal)1.4354m;
            }
            else if (bodyWeight <= 310.0m)
            {
                score = (decimal)1.4382m;
            }
            else if (bodyWeight <= 311.0m)
            {
                score = (decimal)1.4410m;
            }
            else if (bodyWeight <= 312.0m)
            {
                score = (decimal)1.4438m;
            }
            else if (bodyWeight <= 313.0m)
            {
                score = (decimal)1.4466m;
            }
            else if (bodyWeight <= 314.0m)
            {
                score = (decimal)1.4494m;
            }
            else if (bodyWeight <= 315.0m)
            {
                score = (decimal)1.4522m;
            }
            else if (bodyWeight <= 316.0m)
            {
                score = (decimal)1.4550m;
            }
            else if (bodyWeight <= 317.0m)
            {
                score = (decimal)1.4578m;
            }
            else if (bodyWeight <= 318.0m)
            {
                score = (decimal)1.4606m;
            }
            else if (bodyWeight <= 319.0m)
            {
                // 319 is 98 steps past 221, and 1.1890 + 0.2744 = 1.4634.
                score = (decimal)1.4634m;
            }
            else if (bodyWeight <= 320.0m)
            {
                score = (decimal)1.4662m;
            }
            else if (bodyWeight <= 321.0m)
            {
                score = (decimal)1.4690m;
            }
            else if (bodyWeight <= 322.0m)
            {
                score = (decimal)1.4718m;
            }
            else if (bodyWeight <= 323.0m)
            {
                score = (decimal)1.4746m;
            }
            else if (bodyWeight <= 324.0m)
            {
                score = (decimal)1.4774m;
            }
            else if (bodyWeight <= 325.0m)
            {
                score = (decimal)1.4802m;
            }
            else if (bodyWeight <= 326.0m)
            {
                // This is the last threshold. Weights from just over 325 through 326 get 1.4830,
                // which is 105 steps of 0.0028 above the 221 row.
                score = (decimal)1.4830m;
            }
            else
            {
                // Everything above 326 repeats the last row's 1.4830. This covers the reported
                // maximum of 336 and anything heavier, so the coefficient stops growing here.
                score = (decimal)1.4830m;
            }

            // decimals and rounding pass through unchanged to the base class's Round, which
            // decides how a null digit count or each RoundingMode is applied. With the default
            // four decimals, the table's four-digit value keeps all its digits.
            return Round(score, decimals, rounding);
        }
    }
}
