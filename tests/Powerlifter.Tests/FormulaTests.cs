using System;
using Powerlifter;
using Powerlifter.Formulas;
using Xunit;

namespace Powerlifter.Tests
{
	// Expected values are computed independently (python3) from the published formulas:
	// Wilks (1995 polynomial), IPF points 2019 (500 + 100 (T - (c1 ln bw - c2)) / (c3 ln bw - c4)),
	// Sinclair (10^(A log10(bw/b)^2)), Siff (a - b bw^-c), allometric scaling (T bw^-2/3),
	// Glossbrenner ((Schwartz + Wilks) / 2, linear fit above 153.05 kg), McCulloch and Foster age tables.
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

		[Theory]
		[InlineData(FormulaType.Wilks, typeof(Wilks))]
		[InlineData(FormulaType.IPF, typeof(IPF))]
		[InlineData(FormulaType.Glossbrenner, typeof(Glossbrenner))]
		[InlineData(FormulaType.Reshel, typeof(Reshel))]
		[InlineData(FormulaType.Sinclair, typeof(Sinclair))]
		[InlineData(FormulaType.NASA, typeof(NASA))]
		[InlineData(FormulaType.SchwartzMalone, typeof(SchwartzMalone))]
		[InlineData(FormulaType.Siff, typeof(Siff))]
		[InlineData(FormulaType.RELA, typeof(Relative))]
		[InlineData(FormulaType.Allometry, typeof(Allometry))]
		[InlineData(FormulaType.Difference, typeof(Difference))]
		[InlineData(FormulaType.Peidi, typeof(Peidi))]
		[InlineData(FormulaType.Ratio, typeof(Ratio))]
		[InlineData(FormulaType.Wilks | FormulaType.McCullochRevised, typeof(Wilks))]
		public void RegistryFindsFormulaByType(FormulaType type, Type expected)
		{
			Assert.IsType(expected, Formula.GetFormula(type));
			Assert.Same(Formula.GetFormula(type), Formula.GetFormula(type));
		}

		[Fact]
		public void RegistryRefusesTypeWithoutBaseFormula()
		{
			Assert.Throws<ArgumentException>(() => Formula.GetFormula(FormulaType.Foster));
		}

		[Theory]
		[InlineData(FormulaType.Wilks, null, Sex.Female, 60, 400, 445.95, 0.01)]
		[InlineData(FormulaType.IPF, "3LIFT-RAW", Sex.Male, 93, 700, 658.9854, 0.001)]
		[InlineData(FormulaType.IPF, null, Sex.Female, 63, 500, 656.1851, 0.001)]
		[InlineData(FormulaType.IPF, "BP-RAW", Sex.Male, 93, 200, 753.0712, 0.001)]
		[InlineData(FormulaType.Sinclair, "2017-2020", Sex.Male, 81, 300, 364.6848, 0.0001)]
		[InlineData(FormulaType.Siff, null, Sex.Male, 90, 700, 74.327, 0.001)]
		[InlineData(FormulaType.Allometry, null, Sex.Male, 90, 700, 34.8554, 0.0001)]
		[InlineData(FormulaType.Ratio, null, Sex.Male, 90, 700, 7.7778, 0.0001)]
		[InlineData(FormulaType.Difference, null, Sex.Male, 90, 700, 610, 0)]
		[InlineData(FormulaType.Peidi, null, Sex.Male, 200, 700, 164.4436, 0.0001)]
		public void PointsMatchPublishedFormula(FormulaType type, string variant, Sex sex, double bw, double lifted, double expected, double tolerance)
		{
			decimal points = Formula.GetPoints(type, (decimal)lifted, (decimal)bw, null, sex, 6, RoundingMode.Math, 4, RoundingMode.Math, variant, Today);
			Assert.InRange((double)points, expected - tolerance, expected + tolerance);
		}

		[Theory]
		// Sinclair 2013-2016 women (A = 0.89726074, b = 148.026)
		[InlineData(FormulaType.Sinclair, "2013-2016", Sex.Female, 59, 1.390570, 0.000001)]
		// Glossbrenner men: (Schwartz 0.5843 [199 lb] + Wilks(90)) / 2 (Schwartz 0.4833 [353 lb] at 160 kg); above 153.05 kg the Wilks part is the linear fit
		[InlineData(FormulaType.Glossbrenner, null, Sex.Male, 90, 0.611347, 0.000001)]
		[InlineData(FormulaType.Glossbrenner, null, Sex.Male, 160, 0.514387, 0.000001)]
		// Schwartz table against the published fit 3565.9029 bw^-2.2449 + 0.44585 (0.5921 at 90 kg)
		[InlineData(FormulaType.SchwartzMalone, null, Sex.Male, 90, 0.5921, 0.01)]
		// Reshel 0.25 kg table: 90.1 kg takes the 90.25 kg row
		[InlineData(FormulaType.Reshel, "25", Sex.Male, 90.1, 0.967, 0)]
		// NASA table by whole pounds: 198.5 lb takes the 199 lb row
		[InlineData(FormulaType.NASA, null, Sex.Male, 198.5, 1.1266, 0)]
		// Relative (RELA): women 60 kg are taken as 25 kg
		[InlineData(FormulaType.Relative, null, Sex.Female, 60, 25, 0)]
		public void CoefficientsFromFormulaOrTable(FormulaType type, string variant, Sex sex, double bw, double expected, double tolerance)
		{
			decimal c = Formula.GetCoefficient(type, (decimal)bw, null, sex, 6, RoundingMode.Math, variant, Today);
			Assert.InRange((double)c, expected - tolerance, expected + tolerance);
		}

		[Fact]
		public void VariantsAndBodyWeightLimits()
		{
			Assert.Equal(5, Formula.GetVariants(FormulaType.Sinclair).Length);
			Assert.Equal("2013-2016", Formula.GetDefaultVariant(FormulaType.Sinclair, today: new DateTime(2015, 3, 1)));
			Assert.Equal("BP-RAW", Formula.GetDefaultVariant(FormulaType.IPF, Exercise.Benchpress, CompetitionFlags.Raw));
			Assert.Equal("Bench Classic", Formula.GetVariantName(FormulaType.IPF, "bp-raw"));
			Assert.Equal("25", Formula.GetDefaultVariant(FormulaType.Reshel, today: new DateTime(2015, 12, 31)));
			// Sinclair: maximal weight is b (floored to 0.1 kg); heavier lifters keep coefficient 1
			Assert.Equal(175.5m, Formula.GetMaximalWeight(FormulaType.Sinclair, Sex.Male, "2017-2020", Today));
			Assert.Equal(1m, Formula.GetCoefficient(FormulaType.Sinclair, 180m, null, Sex.Male, 6, RoundingMode.Math, "2017-2020", Today));
			Assert.Equal(40m, Formula.GetMinimalWeight(FormulaType.Wilks, Sex.Female, null, Today));
			Assert.Equal(150.9m, Formula.GetMaximalWeight(FormulaType.Wilks, Sex.Female, null, Today));
			Assert.Equal(118.75m, Formula.GetMaximalWeight(FormulaType.Reshel, Sex.Female, "25", Today));
			Assert.Throws<NotSupportedException>(() => Formula.GetMinimalWeight(FormulaType.IPF, Sex.Male, null, Today));
		}

		[Theory]
		[InlineData(RoundingMode.Down, 0.628)]
		[InlineData(RoundingMode.Up, 0.629)]
		[InlineData(RoundingMode.Math, 0.628)]
		public void CoefficientRounding(RoundingMode mode, double expected)
		{
			// Wilks men 93 kg = 0.628190...
			Assert.Equal((decimal)expected, Formula.GetCoefficient(FormulaType.Wilks, 93m, null, Sex.Male, 3, mode, null, Today));
		}

		[Fact]
		public void AgeCoefficientsAndBonification()
		{
			var wilksMc = FormulaType.Wilks | FormulaType.McCullochRevised;
			// McCulloch age 50 = 1.13; Wilks 93 kg (0.6282) x 700 kg x 1.13
			Assert.Equal(496.9062m, Formula.GetPoints(wilksMc, 700m, 93m, 50, Sex.Male, 4, RoundingMode.Math, 4, RoundingMode.Math, null, Today));
			Assert.Equal("W+MCr", Formula.GetShortcut(wilksMc));
			// Foster age 15 = 1.18, bonification +30 points up to 17 years
			var wilksFb = FormulaType.Wilks | FormulaType.Foster | FormulaType.Bonification;
			Assert.Equal(548.8932m, Formula.GetPoints(wilksFb, 700m, 93m, 15, Sex.Male, 4, RoundingMode.Math, 4, RoundingMode.Math, null, Today));
			Assert.Equal(118m, Formula.GetPoints(FormulaType.Foster, 100m, 60m, 15, Sex.Male)); // an age formula alone
			// Difference takes the age coefficient on the lifted weight: 100 x 1.13 - 90
			Assert.Equal(23m, Formula.GetPoints(FormulaType.Difference | FormulaType.McCullochRevised, 100m, 90m, 50, Sex.Male, 4, RoundingMode.Math, 2, RoundingMode.Math, null, Today));
		}

		[Fact]
		public void InverseFormulasGiveLiftedWeight()
		{
			var peidi = new Peidi();
			foreach (var sex in new[] { Sex.Male, Sex.Female })
			{
				decimal points = peidi.GetPoints(500m, 180m, sex, null, Today);
				Assert.Equal(500m, Math.Round(peidi.GetWeight(points, 180m, sex), 2));
			}
			var ipf = new IPF();
			Assert.Equal(700m, Math.Round(ipf.GetWeight(658.985386m, 93m, Sex.Male, "3LIFT-RAW"), 2));
			// AK: lifted x reps / bw x 10
			Assert.Equal(125m, AK.GetPoints(100m, 80m, 10m));
			Assert.Equal(100m, AK.GetWeight(125m, 80m, 10m));
			Assert.Equal(10m, AK.GetRepetitions(100m, 125m, 80m));
		}
	}
}
