using System;
using System.Globalization;
using System.Threading;
using Powerlifter;
using Xunit;

namespace Powerlifter.Tests
{
	// 1 lb = 0.45359237 kg exactly; standard plates: 20 kg ~ 45 lb, 25 kg ~ 55 lb, 2.5 kg ~ 5 lb.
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

		[Theory]
		[InlineData("181 lb", null, 181.0, MeasureUnit.Pound)]
		[InlineData("181lbs", null, 181.0, MeasureUnit.Pound)]
		[InlineData("82,5 kg", null, 82.5, MeasureUnit.Kilogram)]
		[InlineData("82.5 Kilogram", null, 82.5, MeasureUnit.Kilogram)]
		[InlineData("60", MeasureUnit.Second, 60.0, MeasureUnit.Second)]
		[InlineData("60", null, null, null)]
		[InlineData("kg", null, null, null)]
		[InlineData("", MeasureUnit.Kilogram, null, null)]
		public void ParsesValueAndUnit(string text, MeasureUnit? defaultUnit, double? value, MeasureUnit? unit)
		{
			var v = MeasureValue.Parse(text, defaultUnit);
			Assert.Equal(value, v == null ? (double?)null : (double)v.Value);
			Assert.Equal(unit, v?.Unit);
		}

		[Theory]
		[InlineData(181, MeasureUnit.Pound, MeasureUnit.Kilogram, 82.10)]
		[InlineData(1.5, MeasureUnit.Kilometer, MeasureUnit.Meter, 1500)]
		[InlineData(90, MeasureUnit.Second, MeasureUnit.Minute, 1.5)]
		[InlineData(5, MeasureUnit.Kilogram, MeasureUnit.Meter, 0)]
		public void ConvertsWithinGroup(double value, MeasureUnit from, MeasureUnit to, double expected)
		{
			Assert.Equal((decimal)expected, decimal.Round(MeasureValue.Convert((decimal)value, from, to), 2));
		}

		[Theory]
		[InlineData(20, MeasureUnit.Kilogram, MeasureUnit.Pound, 45)]
		[InlineData(55, MeasureUnit.Pound, MeasureUnit.Kilogram, 25)]
		// no standard plate: kilograms to pounds by 5 lb (100 kg = 220.46 lb), pounds to kilograms by 0.25 kg (300 lb = 136.08 kg)
		[InlineData(100, MeasureUnit.Kilogram, MeasureUnit.Pound, 220)]
		[InlineData(300, MeasureUnit.Pound, MeasureUnit.Kilogram, 136)]
		public void StandardWeightsConvertToStandardPlates(double value, MeasureUnit from, MeasureUnit to, double expected)
		{
			Assert.Equal((decimal)expected, StandardWeightValue.Convert((decimal)value, from, to));
			Assert.Equal((decimal)expected, StandardWeightValue.Parse(value.ToString(CultureInfo.InvariantCulture), from).Convert(to));
		}

		[Theory]
		[InlineData(RoundingMode.Down, 82.25)]
		[InlineData(RoundingMode.Up, 82.5)]
		[InlineData(RoundingMode.Math, 82.25)]
		[InlineData(RoundingMode.None, 82.37)]
		public void RoundsToStep(RoundingMode mode, double expected)
		{
			Assert.Equal((decimal)expected, MeasureValue.Round(82.37m, 0.25m, mode));
		}

		[Fact]
		public void FormatsValuesAndUnits()
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				Assert.Equal("82.5 kg", MeasureValue.Parse("82.5 kg").Format());
				Assert.Equal("181.88 lb", MeasureValue.Parse("82.5 kg").Format(MeasureUnit.Pound, 2));
				Assert.Equal("82.50", new MeasureValue(82.5m, MeasureUnit.Kilogram).FormatValue(2, 2));
				Assert.Equal("pounds", MeasureUnit.Pound.FormatUnit(true, true));
				Assert.Equal(MeasureUnit.Pound, MeasureHelper.ParseUnit("LB"));
				Assert.Null(MeasureHelper.ParseUnit("stone"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Theory]
		[InlineData(75.5, MeasureUnit.Second, 0.01, false, "1:15.50")]
		[InlineData(3725, MeasureUnit.Second, 1, false, "1:02:05")]
		[InlineData(-5.123, MeasureUnit.Second, 0.01, false, "-5.12")]
		[InlineData(9.81, MeasureUnit.Second, 0.1, true, "9.9 s")]
		[InlineData(1500, MeasureUnit.Milisecond, 0.001, false, "1.500")]
		public void FormatsTimes(double value, MeasureUnit unit, double precision, bool includeUnit, string expected)
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				Assert.Equal(expected, MeasureValue.FormatTime((decimal)value, unit, (decimal)precision, includeUnit));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void FormatTimeRefusesOtherUnits()
		{
			Assert.Throws<ArgumentException>(() => MeasureValue.FormatTime(1m, MeasureUnit.Meter));
		}
	}
}
