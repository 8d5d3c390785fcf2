using System;
using Powerlifter;
using Powerlifter.Formulas;
using Xunit;

namespace Powerlifter.Tests
{
	public class FormulaTests
	{
		static readonly DateTime Today = new DateTime(2024, 6, 1);

		[Fact]
		public void WilksGivesPublishedCoefficientAndPoints()
		{
			var wilks = new Wilks();
			// Wilks (men): 500 / polynomial(bw); 93 kg -> 0.62819
			decimal c = wilks.GetCoefficient(93m, Sex.Male, 4, RoundingMode.Math, null, Today);
			Assert.Equal(0.6282m, c);
			decimal points = wilks.GetPoints(700m, 93m, Sex.Male, null, Today);
			Assert.InRange(points, 439.6m, 439.8m);
		}
	}
}
