using System;
using Powerlifter;
using Powerlifter.Rules;
using Powerlifter.Types;
using Xunit;

namespace Powerlifter.Tests
{
	// Limits are the figures of each federation's tables as the library holds them.
	public class PerformanceTests
	{
		[Fact]
		public void CsstGivesClassAndNameForLifter()
		{
			// ČSST 2017, classic, men open -83 kg: EVT 715, MVT 640
			var tables = PerformanceTables.CSST;
			var pc = tables.GetPerformanceClass(Division.Open, 82.4m, Sex.Male, Exercise.Powerlifting, 715m, 0m, CompetitionFlags.Raw, new DateTime(2024, 5, 1));
			Assert.Equal(PerformanceClass.Elite, pc);
			Assert.Equal("EVT", tables.GetPerformanceClassName(pc.Value));
		}

		[Theory]
		// ČSST 2017 raw masters 3 take the 2014 table (-83 kg: MVT 465)
		[InlineData("ČSST", 5, 3, Sex.Male, Exercise.Powerlifting, 83, 465, 0, true, 2024, "MVT")]
		[InlineData("ČSST", 3, 0, Sex.Male, Exercise.Powerlifting, 83, 639.5, 0, true, 2024, "VT1")]
		// SAST classic men -82.5 kg: SMT 675, MT 597.5
		[InlineData("SAST", 3, 0, Sex.Male, null, 82.5, 600, 0, true, 2024, "MT")]
		// SAFKST 2018 classic men -83 kg: M-SR from 400 kg, REPR from 440 points
		[InlineData("SAFKST", 0, 0, Sex.Male, null, 83, 400, 430, true, 2024, "M-SR")]
		[InlineData("SAFKST", 0, 0, Sex.Male, null, 83, 380, 450, true, 2024, "REPR")]
		// FČST men -90 kg equipped: VT3 540, steps of 15 % rounded to 5 kg: 620, 700, 785, 865
		[InlineData("FČST", 0, 0, Sex.Male, Exercise.Powerlifting, 90, 700, 0, false, 2024, "VT1")]
		[InlineData("FČST", 0, 0, Sex.Male, Exercise.Powerlifting, 90, 865, 0, false, 2024, "PVT")]
		// ČAST men -90 kg classic: 540 x 0.8333, steps of 12.5 %: 450, 505, 560, 620, 675
		[InlineData("ČAST", 3, 0, Sex.Male, null, 90, 620, 0, true, 2024, "MVT")]
		[InlineData("ČAST", 3, 0, Sex.Female, null, 60, 600, 0, true, 2024, null)]
		// ČSV 2017 weightlifting men open -94 kg: MČR 265; no tables before 2015
		[InlineData("ČSV", 3, 0, Sex.Male, Exercise.Weightlifting, 94, 265, 0, false, 2024, "MČR")]
		[InlineData("ČSV", 3, 0, Sex.Male, Exercise.Weightlifting, 94, 265, 0, false, 2014, null)]
		public void TablesGiveClassAndName(string id, int category, int sub, Sex sex, Exercise? exercise, double bw, double lifted, double points, bool raw, int year, string expected)
		{
			var tables = PerformanceTables.GetInstance(id);
			var division = category == 0 ? null : new Division((DivisionCategory)category, sub == 0 ? (int?)null : sub);
			var pc = tables.GetPerformanceClass(division, (decimal)bw, sex, exercise, (decimal)lifted, (decimal)points,
				raw ? CompetitionFlags.Raw : CompetitionFlags.EQ, new DateTime(year, 6, 1));
			Assert.Equal(expected, pc == null ? null : tables.GetPerformanceClassName(pc.Value));
		}

		[Fact]
		public void UnknownTablesAreNoneAndEmptyIdIsRefused()
		{
			Assert.Null(PerformanceTables.GetInstance("XYZ"));
			Assert.Throws<ArgumentException>(() => PerformanceTables.GetInstance(""));
		}
	}
}
