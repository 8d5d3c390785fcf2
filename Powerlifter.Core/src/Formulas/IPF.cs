/*
 * Computes IPF points from four constants chosen by sex and variant (classic or equipped, total or
 * bench). GetPoints measures how far the lift lies from the expected value c1·ln(bw) − c2, scales
 * that by the spread c3·ln(bw) − c4 and centres the result on 500. GetWeight solves the same
 * equation for the lift. GetDefaultVariant maps exercise and competition flags to one of the four
 * IDs that GetVariants lists and GetFormulaValues recognises. Precision and weight limits throw,
 * and the coefficient is a constant 1 that is not used in the points.
 */
using System;


namespace Powerlifter.Formulas
{
	public class IPF : FormulaImpl
	{
		#region Constants
		/// <summary>
		/// Each sex and variant uses four constants. The first two give the expected lift c1·ln(bw)
		/// − c2, and the last two give the spread c3·ln(bw) − c4.
		/// </summary>
		static readonly decimal m_Men_Classic_Total_1 = 310.67M;

		static readonly decimal m_Men_Classic_Total_2 = 857.785M;

		static readonly decimal m_Men_Classic_Total_3 = 53.216M;

		static readonly decimal m_Men_Classic_Total_4 = 147.0835M;


		static readonly decimal m_Men_Classic_Bench_1 = 86.4745M;

		static readonly decimal m_Men_Classic_Bench_2 = 259.155M;

		static readonly decimal m_Men_Classic_Bench_3 = 17.57845M;

		static readonly decimal m_Men_Classic_Bench_4 = 53.122M;


		static readonly decimal m_Men_Equipped_Total_1 = 387.265M;

		static readonly decimal m_Men_Equipped_Total_2 = 1121.28M;

		static readonly decimal m_Men_Equipped_Total_3 = 80.6324M;

		static readonly decimal m_Men_Equipped_Total_4 = 222.4896M;


		static readonly decimal m_Men_Equipped_Bench_1 = 133.94M;

		static readonly decimal m_Men_Equipped_Bench_2 = 441.465M;

		static readonly decimal m_Men_Equipped_Bench_3 = 35.3938M;

		static readonly decimal m_Men_Equipped_Bench_4 = 113.0057M;


		static readonly decimal m_Women_Classic_Total_1 = 125.1435M;

		static readonly decimal m_Women_Classic_Total_2 = 228.03M;

		static readonly decimal m_Women_Classic_Total_3 = 34.5246M;

		static readonly decimal m_Women_Classic_Total_4 = 86.8301M;


		static readonly decimal m_Women_Classic_Bench_1 = 25.0485M;

		static readonly decimal m_Women_Classic_Bench_2 = 43.848M;

		static readonly decimal m_Women_Classic_Bench_3 = 6.7172M;

		static readonly decimal m_Women_Classic_Bench_4 = 13.952M;


		static readonly decimal m_Women_Equipped_Total_1 = 176.58M;

		static readonly decimal m_Women_Equipped_Total_2 = 373.315M;

		static readonly decimal m_Women_Equipped_Total_3 = 48.4534M;

		static readonly decimal m_Women_Equipped_Total_4 = 110.0103M;


		static readonly decimal m_Women_Equipped_Bench_1 = 49.106M;

		static readonly decimal m_Women_Equipped_Bench_2 = 124.209M;

		static readonly decimal m_Women_Equipped_Bench_3 = 23.199M;

		static readonly decimal m_Women_Equipped_Bench_4 = 67.4926M;
		#endregion

		#region Properties
		public override MeasureUnit? Unit
		{
			get { return MeasureUnit.Kilogram; }
		}


		public override int CoefficientDecimals
		{
			get { return 0; }
		}


		public override int PointsDecimals
		{
			get { return 4; }
		}
		#endregion

		#region Construction
		public IPF() : base()
		{
		}
		#endregion

		#region Methods
		public override FormulaVariant[] GetVariants()
		{
			return new FormulaVariant[] { new FormulaVariant("3LIFT-RAW", "3-Lift Classic"),
												new FormulaVariant("3LIFT-EQ", "3-Lift Equipped"),
												new FormulaVariant("BP-RAW", "Bench Classic"),
												new FormulaVariant("BP-EQ", "Bench Equipped")
											};
		}


		public override string GetDefaultVariant(Exercise? ex = null, CompetitionFlags? flags = null, DateTime? today = null)
		{
			// Only a benchpress maps to a bench variant, and any other exercise, or none, gets a
			// three-lift variant. Classic is chosen only when flags equals Raw exactly, so null or
			// combined flags give equipped.
			if (ex == Exercise.Benchpress)
			{
				if (flags == CompetitionFlags.Raw)
					return "BP-RAW";
	

				return "BP-EQ";
			}


			if (flags == CompetitionFlags.Raw)
				return "3LIFT-RAW";


			return "3LIFT-EQ";
		}



		public override decimal GetPrecision(string variant, DateTime today)
		{
			throw new NotSupportedException();
		}


		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
		{
			throw new NotSupportedException();
		}


		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
		{
			throw new NotSupportedException();
		}


		public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
		{
			return 1.0M;
		}


		public override decimal GetPoints(decimal liftedWeight, decimal bodyWeight, Sex sex, int? coefficientDecimals, RoundingMode coefficientRounding, int? pointsDecimals, RoundingMode pointsRounding, string variant, DateTime today)
		{
			decimal v = 0;
			// A zero or negative lift scores 0 without going through the formula.
			if (liftedWeight > 0)
			{
				decimal c1, c2, c3, c4;

				GetFormulaValues(sex, variant, out c1, out c2, out c3, out c4);

				// Natural log of body weight, computed in double. A zero or negative body weight
				// gives infinity or NaN, which makes the cast to decimal throw.
				decimal ln = (decimal) Math.Log((double) bodyWeight);

				// Example for men, classic total, body weight 100: ln ≈ 4.60517. The expected lift
				// is 310.67·4.60517 − 857.785 ≈ 572.90, and the spread is 53.216·4.60517 −
				// 147.0835 ≈ 97.99. A lift of 700 then scores 500 + 100·127.10/97.99 ≈ 629.71.
				v = 500.0M + 100.0M * (liftedWeight - (c1 * ln - c2)) / (c3 * ln - c4);
			}

			return Round(v, pointsDecimals, pointsRounding);
		}


		public decimal GetWeight(decimal points, decimal bodyWeight, Sex sex, string variant)
		{
			decimal c1, c2, c3, c4;

			GetFormulaValues(sex, variant, out c1, out c2, out c3, out c4);

			decimal ln = (decimal) Math.Log((double) bodyWeight);

			// This is GetPoints solved for the lift, without the zero-lift shortcut or rounding.
			// Using the same example, 629.71 points at 100 kg gives back about 700.
			return (points - 500.0M) / 100.0M * (c3 * ln - c4) + (c1 * ln - c2);
		}


		void GetFormulaValues(Sex sex, string variant, out decimal C1, out decimal C2, out decimal C3, out decimal C4)
		{
			C1 = 0.0M;
			C2 = 0.0M;
			C3 = 0.0M;
			C4 = 0.0M;


			// Variant IDs compare case-insensitively. Any unmatched variant, including null, falls
			// through to equipped total, and any sex other than Female uses the men's constants.
			if (string.Compare(variant, "BP-RAW", StringComparison.OrdinalIgnoreCase) == 0)
			{
				if (sex == Sex.Female)
				{
					C1 = m_Women_Classic_Bench_1;
					C2 = m_Women_Classic_Bench_2;
					C3 = m_Women_Classic_Bench_3;
					C4 = m_Women_Classic_Bench_4;
				}
				else
				{
					C1 = m_Men_Classic_Bench_1;
					C2 = m_Men_Classic_Bench_2;
					C3 = m_Men_Classic_Bench_3;
					C4 = m_Men_Classic_Bench_4;
				}
			}


			else if (string.Compare(variant, "BP-EQ", StringComparison.OrdinalIgnoreCase) == 0)
			{
				if (sex == Sex.Female)
				{
					C1 = m_Women_Equipped_Bench_1;
					C2 = m_Women_Equipped_Bench_2;
					C3 = m_Women_Equipped_Bench_3;
					C4 = m_Women_Equipped_Bench_4;
				}
				else
				{
					C1 = m_Men_Equipped_Bench_1;
					C2 = m_Men_Equipped_Bench_2;
					C3 = m_Men_Equipped_Bench_3;
					C4 = m_Men_Equipped_Bench_4;
				}
			}


			else if (string.Compare(variant, "3LIFT-RAW", StringComparison.OrdinalIgnoreCase) == 0)
			{
				if (sex == Sex.Female)
				{
					C1 = m_Women_Classic_Total_1;
					C2 = m_Women_Classic_Total_2;
					C3 = m_Women_Classic_Total_3;
					C4 = m_Women_Classic_Total_4;
				}
				else
				{
					C1 = m_Men_Classic_Total_1;
					C2 = m_Men_Classic_Total_2;
					C3 = m_Men_Classic_Total_3;
					C4 = m_Men_Classic_Total_4;
				}
			}
			else
			{
				if (sex == Sex.Female)
				{
					C1 = m_Women_Equipped_Total_1;
					C2 = m_Women_Equipped_Total_2;
					C3 = m_Women_Equipped_Total_3;
					C4 = m_Women_Equipped_Total_4;
				}
				else
				{
					C1 = m_Men_Equipped_Total_1;
					C2 = m_Men_Equipped_Total_2;
					C3 = m_Men_Equipped_Total_3;
					C4 = m_Men_Equipped_Total_4;
				}
			}
		}
		#endregion
	}
}
