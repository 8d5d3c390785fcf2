/*
 * Computes the Wilks coefficient as 500 divided by a fifth-degree polynomial in body weight, with
 * separate constant sets for women and men. Any sex other than Female uses the men's set. Weight
 * limits are fixed at a 40 kg minimum and a 150.9 or 205.9 kg maximum. The coefficient is rounded
 * with the decimals and rounding mode passed in.
 */
using System;


namespace Powerlifter.Formulas
{
	public class Wilks : FormulaImpl
	{
		#region Constants
		static readonly decimal m_Men_A = -216.0475144M;

		static readonly decimal m_Men_B = 16.2606339M;

		static readonly decimal m_Men_C = -0.002388645M;

		static readonly decimal m_Men_D = -0.00113732M;

		static readonly decimal m_Men_E = 7.01863E-06M;

		static readonly decimal m_Men_F = -1.291E-08M;


		static readonly decimal m_Women_A = 594.31747775582M;

		static readonly decimal m_Women_B = -27.23842536447M;

		static readonly decimal m_Women_C = 0.82112226871M;

		static readonly decimal m_Women_D = -0.00930733913M;

		static readonly decimal m_Women_E = 4.731582E-05M;

		static readonly decimal m_Women_F = -9.054E-08M;
		#endregion

		#region Properties
		public override MeasureUnit? Unit
		{
			get { return MeasureUnit.Kilogram; }
		}
		#endregion


		#region Construction
		public Wilks() : base()
		{
		}
		#endregion

		#region Methods
		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
		{
			return 40M;
		}


		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
		{
			return sex == Sex.Female ? 150.9M : 205.9M;
		}


		public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
		{
			decimal c;

			// Each power of body weight is computed in double and cast to decimal, while the
			// polynomial is summed and divided in decimal. Body weight is not clamped to the
			// limits here, and men at 100 kg get roughly 0.608.
			double x = (double) bodyWeight;

			if (sex == Sex.Female)
			{
				c = 500.0M / (m_Women_A + m_Women_B * (decimal) bodyWeight + m_Women_C * (decimal) Math.Pow(x, 2) + m_Women_D * (decimal) Math.Pow(x, 3) + m_Women_E * (decimal) Math.Pow(x, 4) + m_Women_F * (decimal) Math.Pow(x, 5));
			}
			else
			{
				c = 500.0M / (m_Men_A + m_Men_B * (decimal) bodyWeight + m_Men_C * (decimal) Math.Pow(x, 2) + m_Men_D * (decimal) Math.Pow(x, 3) + m_Men_E * (decimal) Math.Pow(x, 4) + m_Men_F * (decimal) Math.Pow(x, 5));
			}


			return Round(c, decimals, rounding);
		}
		#endregion
	}
}
