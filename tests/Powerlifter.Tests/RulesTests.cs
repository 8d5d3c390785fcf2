using System;
using System.Linq;
using System.Xml;
using Powerlifter;
using Powerlifter.Formulas;
using Powerlifter.Rules;
using Powerlifter.Rules.Performance;
using Powerlifter.Types;
using Xunit;

namespace Powerlifter.Tests
{
	// Expected figures are the federations' books: IPF Technical Rules (classes, divisions, plates,
	// team points 12-9-8...1) and IWF Technical and Competition Rules (categories since June 2025).
	public class RulesTests
	{
		static readonly DateTime Today = new DateTime(2024, 6, 1);

		[Fact]
		public void BooksGiveTheirCurrentDefinitions()
		{
			var ipf = RulesBook.IPF.GetDefinition(null);
			Assert.Contains(-93m, ipf.GetWeightClasses(MeasureUnit.Kilogram, Sex.Male, Division.Open, null));
			Assert.Equal(1.25m, ipf.Discs.GetItems(MeasureUnit.Kilogram, false).First().Weight.Value);
			Assert.Equal(FormulaType.IPF, ipf.Formula.Type);
			// the default book and books based on another (WPC on IPF, GPC_FCST_SAST on GPC on IPF) take IPF's current rules
			foreach (var rules in new[] { RulesBook.Default, RulesBook.WPC, RulesBook.GetInstance(RulesType.GPC_FCST_SAST) })
			{
				var def = rules.Latest;
				Assert.Equal(ipf.GetWeightClasses(MeasureUnit.Kilogram, Sex.Female, Division.Juniors, null), def.GetWeightClasses(MeasureUnit.Kilogram, Sex.Female, Division.Juniors, null));
				Assert.Equal(0.25m, def.Discs.GetMinWeight(MeasureUnit.Kilogram));
			}
			var iwf = RulesBook.GetDefinition(null, CompetitionType.Weightlifting, null);
			Assert.Equal(CompetitionSystem.Progressive, iwf.System);
			Assert.Equal(new[] { -48m, -53m, -58m, -63m, -69m, -77m, -86m, 86m }, iwf.GetWeightClasses(MeasureUnit.Kilogram, Sex.Female, null, null));
			Assert.IsType<CSV>(RulesBook.GetInstance(RulesType.IWF_CSV).Latest.GetPerformanceTables(null));
			Assert.Null(RulesBook.IPF.Latest.GetPerformanceTables(null));
		}

		[Theory]
		[InlineData(Sex.Male, 3, 92.5, -93)]
		[InlineData(Sex.Male, 3, 120.05, 120)]
		[InlineData(Sex.Male, 2, 52.9, -53)]
		[InlineData(Sex.Male, 3, 52.9, -59)]
		[InlineData(Sex.Female, 1, 43, -43)]
		[InlineData(Sex.Female, 5, 85, 84)]
		public void WeightClassOfLifter(Sex sex, int category, double bodyWeight, double expected)
		{
			var def = RulesBook.IPF.Latest;
			Assert.Equal((decimal)expected, def.GetWeightClass(sex, new Division((DivisionCategory)category), null, (decimal)bodyWeight, MeasureUnit.Kilogram));
		}

		[Theory]
		[InlineData(2008, Sex.Female, "Sub-Juniors")]
		[InlineData(1990, Sex.Male, "Open")]
		[InlineData(1970, Sex.Female, "Masters 2")]
		[InlineData(1950, Sex.Male, "Masters 4")]
		public void DivisionByAgeInCalendarYear(int birthYear, Sex sex, string expected)
		{
			var def = RulesBook.IPF.Latest;
			var division = def.GetDivision(new SimpleDate(birthYear, 12, 31), sex, DivisionUsage.Competition, Today);
			Assert.Equal(expected, def.GetCategory(division, DivisionUsage.Competition, null, null, sex));
		}

		[Fact]
		public void CategoryNamesDivisionClassAndFlags()
		{
			var def = RulesBook.IPF.Latest;
			Assert.Equal("Masters 1 -93kg RAW", def.GetCategory(new Division(DivisionCategory.Masters, 1), DivisionUsage.Competition, -93m, MeasureUnit.Kilogram, Sex.Male, CompetitionFlags.Raw));
			Assert.Equal("Juniors +84kg", def.GetCategory(new SimpleDate(2003, 1, 1), 90m, null, Sex.Female, DivisionUsage.Competition, null, Today));
			Assert.Equal("M3", def.Divisions.GetDivisionName(new Division(DivisionCategory.Masters, 3), DivisionUsage.Any, true, false, null));
		}

		[Fact]
		public void BarsAndLoadingDiscs()
		{
			var ipf = RulesBook.IPF.Latest;
			Assert.Equal(20m, ipf.Bars.GetWeight(Sex.Female, null).Value);
			Assert.Equal(15m, RulesBook.IWF.Latest.Bars.GetWeight(Sex.Female, null).Value);
			Assert.Equal(2.5m, ipf.Bars.Collar.Value);
			// the smallest competition disc is 1.25 kg (2.5 kg a step), record discs go to 0.25 kg (0.5 kg a step)
			Assert.Equal(2.5m, ipf.GetWeightMultiple(MeasureUnit.Kilogram, false));
			Assert.Equal(202.5m, ipf.GetNearestWeightUp(201m, MeasureUnit.Kilogram, false, true));
			Assert.Equal(200m, ipf.GetNearestWeightDown(201m, MeasureUnit.Kilogram, false, true));
			Assert.Equal(205m, ipf.GetNearestWeightUp(202.5m, MeasureUnit.Kilogram, false, false));
			Assert.Equal(200.5m, ipf.GetNearestWeightUp(200.1m, MeasureUnit.Kilogram, true, true));
			// in pounds the plates are the standard ones: 1.25 kg -> 2.5 lb, 25 kg -> 55 lb
			Assert.Equal(5m, ipf.GetWeightMultiple(MeasureUnit.Pound, false));
			Assert.Equal(55m, ipf.Discs.GetItems(MeasureUnit.Pound).Last().Weight.Convert(MeasureUnit.Pound));
		}

		[Theory]
		[InlineData(RulesType.IPF, 1, 12)]
		[InlineData(RulesType.IPF, 3, 8)]
		[InlineData(RulesType.IPF, 10, 1)]
		[InlineData(RulesType.IPF, 14, 1)]
		[InlineData(RulesType.IWF, 3, 23)]
		[InlineData(RulesType.IWF, 26, 0)]
		public void TeamPointsForPlace(RulesType type, int place, int expected)
		{
			Assert.Equal(expected, RulesBook.GetInstance(type).Latest.TeamClassification.GetPoints(place));
		}

		[Fact]
		public void BookWithChangesByDate()
		{
			var doc = new XmlDocument();
			doc.LoadXml(@"<rules id='TEST'>
  <current>
    <formula><type>Wilks</type><rounding coefficient='3' points='1' pointsMode='Down'/></formula>
    <records nearestLowerAsBest='true'/>
    <contingents><lifters min='2' max='8'/></contingents>
    <bonification mode='Plus'><item ageTo='17' bonus='30'/><item ageFrom='18' ageTo='20' bonus='20'/></bonification>
    <weightClasses><item classes='-60,-80,+80'/></weightClasses>
  </current>
  <changes validTo='2019-12-31'><weightClasses><item classes='-70,+70'/></weightClasses><records nearestLowerAsBest='false'/></changes>
</rules>");
			var book = new RulesBook();
			book.Load(doc);
			var now = book.GetDefinition(Today);
			Assert.True(now.Records.NearestLowerAsBest);
			Assert.Equal(-80m, now.GetWeightClass(null, null, null, 75m, MeasureUnit.Kilogram));
			Assert.Equal(8, now.Contingents.MaxLifters);
			Assert.Equal(RoundingMode.Down, now.Formula.PointsRounding);
			Assert.Equal(3, now.Formula.CoefficientDecimals);
			Assert.Equal(20m, now.GetBonification(19, Sex.Female));
			Assert.Equal(0m, now.GetBonification(30, Sex.Male));
			var old = book.GetDefinition(new DateTime(2018, 1, 1));
			Assert.False(old.Records.NearestLowerAsBest);
			Assert.Equal(70m, old.GetWeightClass(null, null, null, 75m, MeasureUnit.Kilogram));
			Assert.Equal(2, old.Contingents.MinLifters);
		}
	}
}
