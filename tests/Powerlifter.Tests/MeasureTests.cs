using Powerlifter;
using Xunit;

namespace Powerlifter.Tests
{
	public class MeasureTests
	{
		[Fact]
		public void ParsesKilogramsAndConvertsToPounds()
		{
			var v = MeasureValue.Parse("82.5 kg");
			Assert.Equal(82.5m, v.Value);
			Assert.Equal(MeasureUnit.Kilogram, v.Unit);
			Assert.Equal(181.88m, decimal.Round(v.Convert(MeasureUnit.Pound), 2));
		}
	}
}
