using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using Powerlifter;
using Powerlifter.Binding;
using Powerlifter.Collections;
using Powerlifter.Types;
using Xunit;

namespace Powerlifter.Tests
{
	public sealed class HelpersTests : IDisposable
	{
		readonly CultureInfo m_Culture = Thread.CurrentThread.CurrentCulture;

		public HelpersTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		public void Dispose() { Thread.CurrentThread.CurrentCulture = m_Culture; }

		public class Club { public string Name = "TJ Plzen"; }

		public class Lifter
		{
			public string Name { get; set; }
			public decimal Total { get; set; }
			public Sex Sex { get; set; }
			public Club Club { get; set; } = new Club();
		}

		[Fact]
		public void CompetitorNameAndFunctionFromMessages()
		{
			Assert.Equal("NOVÁK Jan", FormatHelper.FormatCompetitorName("Novák Jan"));
			Assert.Equal("NOVÁK Jan, Ing., Ph.D.", FormatHelper.FormatCompetitorName("Ing. Jan NOVÁK, Ph.D."));
			Assert.Equal("Main referee", FormatHelper.FormatFunction(PersonFunction.CenterReferee, CompetitionType.Powerlifting));
			Assert.Equal("Referee 2", FormatHelper.FormatFunction(PersonFunction.Referee, CompetitionType.PoleDance, 3));
			Assert.Equal("Chief referee, Timekeeper", FormatHelper.FormatFunctions(new[] { PersonFunction.Delegate, PersonFunction.Timekeeper }, CompetitionType.Weightlifting));
			Assert.Equal("W", FormatHelper.FormatSex(Sex.Female));
			Assert.Equal("-93 kg", FormatHelper.FormatWeightClass(-93m, MeasureUnit.Kilogram, ""));
			Assert.Equal("3-event total", FormatHelper.FormatExercise(Exercise.Powerlifting, null, true, false));
			Assert.Equal("SQ-F", FormatHelper.FormatExercise(Exercise.Squat, ExerciseVariant.Front));
			Assert.Equal("1:05", FormatHelper.FormatTime(TimeSpan.FromSeconds(64.2)));
			Assert.Equal("9.3", FormatHelper.FormatTime(TimeSpan.FromSeconds(9.21)));
		}

		[Theory]
		[InlineData("Novák Jan", "Jan", "Novák", null)]
		[InlineData("Jan NOVÁK", "Jan", "NOVÁK", null)]
		[InlineData("Van der Berg Piet", "Piet", "Van der Berg", null)]
		[InlineData("Ing. Dvořák Petr, Ph.D.", "Petr", "Dvořák", "Ing., Ph.D.")]
		[InlineData("Novák, Jan", "Jan", "Novák", null)]
		public void NameSplitsIntoFirstNameSurnameAndTitle(string name, string first, string surname, string title)
		{
			ImportHelper.ParseName(name, out string f, out string s, out string t);
			Assert.Equal(new[] { first, surname, title }, new[] { f, s, t });
		}

		[Fact]
		public void DatesParseInFormatAndCount()
		{
			Assert.Equal(new DateTime(2023, 12, 31), "31.12.2023".Parse("dd.MM.yyyy"));
			Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), Dates.Parse("2024-03-05 14:30", "yyyy-MM-dd HH:mm"));
			Assert.Null(Dates.Parse("no date", "dd.MM.yyyy"));
			Assert.Equal(new DateTime(2000, 1, 1), Dates.Parse(" ", new DateTime(2000, 1, 1)));
			Assert.Equal(1, Dates.MonthsDuration(new DateTime(2024, 1, 15), new DateTime(2024, 3, 20)));
			Assert.Equal(3, Dates.MonthsDuration(new DateTime(2024, 1, 15), new DateTime(2024, 3, 20), true));
			Assert.Equal(1, Dates.MonthsDuration(new DateTime(2024, 1, 5), new DateTime(2024, 1, 20), true));
			Assert.Equal(2, Dates.GetWeek(new DateTime(2024, 1, 8)));
			Assert.Equal(new DateTime(2024, 2, 29), Dates.GetLastDayOfMonth(2, 2024));
			Assert.False(Dates.IsDateValid(2023, 2, 29));
		}

		[Theory]
		[InlineData("1.2.*", "1.2.5", 0)]
		[InlineData("1.10", "1.9", 1)]
		[InlineData("2.0.1", "2.1", -1)]
		[InlineData("*", "7.3.1.2", 0)]
		public void WildcardVersionsCompare(string v1, string v2, int expected)
		{
			Assert.Equal(expected, Math.Sign(WildcardVersion.Parse(v1).CompareTo(WildcardVersion.Parse(v2))));
		}

		[Fact]
		public void WildcardVersionFormats()
		{
			Assert.True(WildcardVersion.IsValid("1. 2 .*"));
			Assert.False(WildcardVersion.IsValid("1.x"));
			Assert.Throws<ArgumentException>(() => WildcardVersion.Parse("1.x"));
			Assert.Throws<ArgumentNullException>(() => WildcardVersion.Parse(""));
			Assert.True(WildcardVersion.Parse("3.1") < new Version(3, 2));
			Assert.Equal("3.1.*", WildcardVersion.Parse("3.1.*").ToString());
		}

		[Fact]
		public void TypeConvertersOfSimpleDateAndDivision()
		{
			var dates = TypeDescriptor.GetConverter(typeof(SimpleDate));
			var yearOnly = (SimpleDate)dates.ConvertFrom("1990-00-00");
			Assert.True(yearOnly.HasYearOnly);
			Assert.Equal(1990 << 9, dates.ConvertTo(yearOnly, typeof(int)));
			Assert.Equal("1990", yearOnly.ToString("d"));
			var date = (SimpleDate)dates.ConvertFrom((1990 << 9) + (5 << 5) + 17);
			Assert.Equal(new DateTime(1990, 5, 17), dates.ConvertTo(date, typeof(DateTime)));
			Assert.Equal("1990-05-17", dates.ConvertTo(date, typeof(string)));

			var divisions = TypeDescriptor.GetConverter(typeof(Division));
			var m2 = (Division)divisions.ConvertFrom("Masters 2");
			Assert.Equal(new Division(DivisionCategory.Masters, 2), m2);
			// byte: category << 5 | 0x10 (has subdivision) | subdivision
			Assert.Equal((byte)(5 << 5 | 0x10 | 2), divisions.ConvertTo(m2, typeof(byte)));
			Assert.Equal(m2, divisions.ConvertFrom((byte)178));
			Assert.Equal(Division.Juniors, divisions.ConvertFrom(divisions.ConvertTo(Division.Juniors, typeof(string))));
			Assert.Null(divisions.ConvertFrom(""));
			Assert.True(Division.Open < Division.Masters);
		}

		[Fact]
		public void XmlNodeValuesByPath()
		{
			var doc = new XmlDocument();
			doc.LoadXml("<meet date='2024-06-01 09:00:00Z'><lifter lot='7'><name>Jan</name><total>700.5</total></lifter></meet>");
			var root = doc.DocumentElement;
			Assert.Equal("Jan", root.GetNodeValue("lifter/name"));
			Assert.Equal(7, root.GetNodeValue<int>("lifter/@lot"));
			Assert.Equal(700.5m, root.GetNodeValue<decimal>("lifter/total"));
			Assert.Equal(42, root.GetNodeValue("lifter/missing", 42));
			var date = root.GetNodeValue<DateTime>("@date");
			Assert.Equal(new DateTime(2024, 6, 1, 9, 0, 0, DateTimeKind.Utc).ToLocalTime(), date);
			Assert.Equal(DateTimeKind.Local, date.Kind);
			root.SetNodeValue("lifter/attempts/@count", 3);
			root.SetNodeValue("referee/name", "Eva");
			Assert.Equal("3", doc.SelectSingleNode("/meet/lifter/attempts/@count").Value);
			Assert.Equal("Eva", root.GetNodeValue<string>("referee/name"));
			Assert.Equal("true", XmlUtils.GetValueForXml(true));
			Assert.True(XmlUtils.GetValueFromXml<bool>("ano"));

			var small = new XmlDocument();
			small.LoadXml("<?xml version='1.0'?><r a='1'>Žluť</r>");
			small.DocumentElement.SetNodeValue("@a", null);
			Assert.Equal("<r>Žluť</r>", XmlUtils.DocumentToString(small, true));
			Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-16\"?>\n<r>Žluť</r>", XmlUtils.DocumentToString(small, System.Text.Encoding.Unicode).Replace("\r\n", "\n"));
		}

		[Fact]
		public void DataRowValues()
		{
			var table = new DataTable();
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Total", typeof(decimal));
			var row = table.Rows.Add("Jan", DBNull.Value);
			Assert.Equal("Jan", DbUtils.GetColumnValue<string>(row, "Name"));
			Assert.Equal(-1m, DbUtils.GetColumnValue(row, "Total", -1m));
			Assert.True(DbUtils.IsValueNull(row, "Total"));
			DbUtils.SetColumnValue(row, "Total", 700.5m);
			Assert.Equal(700.5, DbUtils.GetColumnValue<double>(row, "Total"));
			Assert.False(DbUtils.HasColumn(row, "Club"));
			Assert.False(DbUtils.HasColumn(table.CreateDataReader(), "Club"));
			Assert.True(DbUtils.CompareValues(1, 2.5) < 0);
			Assert.Equal(0, DbUtils.CompareValues(2, 2.0m));
			Assert.True(DbUtils.CompareValues(null, 1) < 0);
		}

		[Fact]
		public void SortingObjectsByProperty()
		{
			var list = new List<Lifter>
			{
				new Lifter { Name = "B", Total = 600, Sex = Sex.Female },
				new Lifter { Name = "A", Total = 700, Sex = Sex.Male },
				new Lifter { Name = "C", Total = 650, Sex = Sex.Female },
			};
			list.Sort(new ObjectsComparer<Lifter>("total", SortDirection.Descending));
			Assert.Equal("ACB", list[0].Name + list[1].Name + list[2].Name);
			var array = new ArrayList(list);
			array.Sort(new ObjectsComparer("Name"));
			Assert.Equal("A", ((Lifter)array[0]).Name);
			Utils.Sort(list, new ObjectsComparer<Lifter>("Sex"));
			Assert.Equal(Sex.Male, list[0].Sex);
			list.Sort(new FunctorComparer<Lifter>((x, y) => string.Compare(y.Name, x.Name)));
			Assert.Equal("C", list[0].Name);

			var binder = new Binder();
			object value = null;
			Assert.Equal(BindResult.Success, binder.GetObjectValue(list[0], "Club.Name", ref value));
			Assert.Equal("TJ Plzen", value);
			Assert.Equal(BindResult.Success, binder.SetObjectValue(list[0], "Total", 1m));
			Assert.Equal(1m, list[0].Total);
			Assert.Equal(BindResult.NotFound, binder.GetObjectValue(list[0], "Club.Town", ref value));
		}

		[Fact]
		public void TextAndNumberHelpers()
		{
			Assert.Equal("Plzen Zlutoucky kun", Strings.RemoveDiacritics("Plzeň Žluťoučký kůň"));
			Assert.Equal(1234.5m, Numbers.ParseDecimal("1 234,5"));
			Assert.Equal(2345.00m, "2,345.00 €".ParseMoney());
			Assert.Equal(7, Numbers.ParseInt("x", 7));
			Assert.Equal(12, Utils.ChangeType<int>("12"));
			Assert.Null(Utils.ChangeType<int?>(DBNull.Value));
			Assert.Equal(Sex.Female, Utils.ParseEnum("female", Sex.Undefined));
			Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0).ToArgb(), Utils.ParseColor("#FF0000").ToArgb());
			Assert.Equal(System.Drawing.Color.FromArgb(255, 136, 0).ToArgb(), Utils.ParseColor("#F80").ToArgb());
			// Czech birth number (divisible by 11, women's month + 50) and company number (weights 8..2, mod 11)
			Assert.True(Utils.IsPersonalNumberValid("780123/3540"));
			Assert.True(Utils.IsPersonalNumberValid("8055151236"));
			Assert.True(Utils.IsPersonalNumberValid("505101123")); // nine digits: born before 1954
			Assert.False(Utils.IsPersonalNumberValid("7801233541"));
			Assert.True(Utils.IsCompanyNumberValid("00006947"));
			Assert.False(Utils.IsCompanyNumberValid("00006948"));
			Assert.Equal("Squat 100 kg", Localization.TranslateText("${Squat} 100 ${UnitKg}"));
			Assert.True(Localization.IsValidCultureName("cs-CZ"));
			Assert.False(Localization.IsValidCultureName("x"));
			Assert.Equal(new[] { Exercise.Benchpress, Exercise.Deadlift }, ExerciseList.ToArray(Exercise.PushPull));
		}

		[Fact]
		public void UrlsHtmlAndJs()
		{
			Assert.Equal("mistrovstvi-cr-2024", Urls.TextToUrl("Mistrovství ČR 2024!"));
			Assert.Equal("http://h/a/b/c.html", Urls.MakeUrl("http://h/a", "b", "c.html"));
			Assert.True(Urls.IsUrlsValid("www.example.org; http://h/x"));
			Assert.Equal(2, Urls.ParseUrlList("a.org, http://b.org").Length);
			var uri = new UriEx("http://h:8080/a/b/doc.html?x=1&y=2");
			Assert.Equal("doc.html", uri.Document);
			Assert.Equal("/a/b", uri.LocalPath);
			Assert.Equal("2", uri.QueryCollection["y"]);
			Assert.Equal("2", new UriEx("http://h/p?x=1&flag&y=2").QueryCollection["y"]);
			Assert.Equal("http://h:8080/a/b/doc.html?x=1&y=2&z=3", uri.AddQuery("z", 3).AbsoluteUri);
			Assert.Equal("http://h/a/img/p.png", Urls.MakeAbsoluteUrl("http://h/a/b/doc.html", "../img/p.png"));
			Assert.Equal("a &lt; b<br />&nbsp; c", HtmlUtils.TextToHtml("a < b\n  c"));
			Assert.Equal("<b>x</b>", HtmlUtils.TextToHtml("<b>x</b>"));
			Assert.Equal("&nbsp;", HtmlUtils.HandleEmptyHtml(null));
			Assert.Equal("it\\'s \\\"x\\\"\\n", JsUtils.HandleText("it's \"x\"\n"));
			Assert.Equal("C:\\\\x\\\\", JsUtils.HandleText("C:\\x\\"));
		}

		[Fact]
		public void FilePaths()
		{
			Assert.Equal("a/b/d", Files.CombinePaths('/', "a", "b/c", "../d"));
			Assert.Equal("../../../x", Files.CombinePaths('/', "../..", "../x"));
			Assert.Equal("../x/y", Files.MakeRelativePath("/r/a", "/r/x/y", '/', true));
			Assert.Equal("b", Files.MakeRelativePath("/r/a", "/r/a/b", '/', true));
			var dir = Path.Combine(Path.GetTempPath(), "pl-files-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				var file = Path.Combine(dir, "results.xml");
				File.WriteAllText(file, "x");
				Assert.Equal(Path.Combine(dir, "results(1).xml"), Files.GetUniqueFileName(file));
				Assert.Single(Files.SearchFiles(dir, "*.xml;*.csv", false));
				Directory.CreateDirectory(Path.Combine(dir, "sub"));
				Files.CopyDirectory(dir, Path.Combine(dir, "copy"), false);
				Assert.True(File.Exists(Path.Combine(dir, "copy", "results.xml")) && !Directory.Exists(Path.Combine(dir, "copy", "sub")));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
