using System;
using System.Globalization;
using System.Threading;
using Powerlifter.Formats.Filters;
using Powerlifter.Formats.Syntax;
using Xunit;

namespace Powerlifter.Tests
{
	public class FilterTests
	{
		public class Lifter
		{
			public string Name { get; set; } = "Jana Novakova";
			public string Sex { get; set; } = "Female";
			public int Age { get; set; } = 19;
			public decimal Weight { get; set; } = 62.5m;
			public string Club { get; set; }
			public int Flags = 6;
		}

		public class Extension
		{
			public double Max(double a, double b) { return Math.Max(a, b); }
		}

		[Fact]
		public void ExpressionMatchesObject()
		{
			var filter = FilterExpression.Parse("Weight > 60 AND (Sex = 'Male' OR Age < 20)");
			Assert.True(filter.Match(new Lifter()));
			Assert.False(filter.Match(new Lifter { Age = 20 }));
		}

		[Theory]
		[InlineData("Name LIKE '^Jana'", true)]
		[InlineData("Name NOT LIKE 'ova$'", false)]
		[InlineData("Club IS NULL", true)]
		[InlineData("Club IS NOT NULL OR Age >= 19", true)]
		[InlineData("Weight * 2 = 125", true)]
		[InlineData("Weight - 2.5 <= 60", true)]
		[InlineData("Flags & 2 = 2", true)]
		[InlineData("Flags | 1 <> 7", false)]
		[InlineData("Age != 19 OR Sex = 'Female' AND Weight < 60", false)]
		[InlineData("(Age > 18) AND (Weight / 2 > 31)", true)]
		[InlineData("Max(Weight, 70) = 70", true)]
		public void OperatorsConditionsAndFunctions(string expression, bool expected)
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				var filter = FilterExpression.Parse(expression);
				filter.Extensions.Add(new Extension());
				Assert.Equal(expected, filter.Match(new Lifter()));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void ValuesOfExpressions()
		{
			Assert.Equal(72.5, FilterExpression.Parse("Weight + 10").GetValue(new Lifter()));
			Assert.Equal("JanaX", FilterExpression.Parse("'Jana' + 'X'").GetValue(new Lifter()));
		}

		[Theory]
		[InlineData("Weight > 60 #")]
		[InlineData("Weight > 60)")]
		[InlineData("()")]
		[InlineData("Weight 60")]
		[InlineData(" ")]
		[InlineData("Max(, 70) = 70")]
		public void MalformedExpressionIsRefused(string expression)
		{
			Assert.ThrowsAny<ArgumentException>(() => FilterExpression.Parse(expression).Match(new Lifter()));
		}

		[Fact]
		public void LexerGivesTokens()
		{
			using (var lexer = new FilterLexer("Age >= 18 AND Name LIKE 'J''s'"))
			{
				var names = "";
				Token token;
				while ((token = lexer.NextToken()) != null)
					names += token.Name + ":" + token.Value + " ";
				Assert.Equal("Field:Age Operator:>= Number:18 Condition:AND Field:Name Operator:LIKE String:'J''s' ", names);
			}
		}
	}
}
