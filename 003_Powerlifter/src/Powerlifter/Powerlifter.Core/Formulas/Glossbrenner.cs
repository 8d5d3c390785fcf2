using System;
using Powerlifter.Identity;
using Powerlifter.Services;
using Powerlifter.Storage;

namespace Powerlifter.Formulas
{
	public partial class Glossbrenner : FormulaImpl
	{
		public override MeasureUnit? Unit => MeasureUnit.Kilogram;

		public override int CoefficientDecimals => 6;

		public override decimal GetPrecision(string variant, DateTime today) => 0.005M;

		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today) => 40;

		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
		{
			return sex == Sex.Female ? 168.95M : 230.95M;
		}
	}
}
