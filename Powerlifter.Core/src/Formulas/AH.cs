/*
 * Looks up body-weight coefficients in per-sex CSV tables held in one static index shared by all
 * instances. The first constructor builds and loads that index under a lock, and later
 * constructors reuse it.
 */
using System;

namespace Powerlifter.Formulas
{
	public sealed class AH : FormulaImpl
	{
		public override MeasureUnit? Unit => MeasureUnit.Kilogram;

		public override int CoefficientDecimals => 6;

		public AH()
		{
			lock(m_IndexLock)
			{
				// Later instances find the index already built and return without loading the
				// tables again.
				if(m_Index != null)
					return;
				else
					m_Index = new FormulaIndex(0.1m);

				m_Index.LoadCsvTable(Sex.Male,      "AH-Male.csv");
				m_Index.LoadCsvTable(Sex.Female, "AH-Female.csv");
			}
		}

		/// <summary>
		/// Any sex other than Female gets the male bounds.
		/// </summary>
		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
			=> sex == Sex.Female ?   28m :  32m;

		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
			=> sex == Sex.Female ? 112m : 157m;

		public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
			=> Round(m_Index.GetCoefficient(sex, bodyWeight), decimals, rounding);

		private static FormulaIndex m_Index;
		private static readonly object m_IndexLock = new object();
	}
}
