/*
 * Computes Sinclair coefficients from an (A, b) constant pair for each four-year period and sex.
 * GetConstants picks the pair from an explicit variant ID, or from the year of the date passed in
 * when the variant is empty. Both the coefficient and the maximal weight depend on that choice.
 * The coefficient is 10^(A·log10(bw/b)²) up to b and 1 above it. GetDefaultVariant uses the same
 * year cut-offs to name a variant.
 */
using System;


namespace Powerlifter.Formulas
{
	public class Sinclair : FormulaImpl
	{
		#region Constants
		// 2001-2004
		private const double m_2001_2004_Men_A = 0.938573813;

		private const double m_2001_2004_Men_b = 157.141;

		private const double m_2001_2004_Women_A = 1.005487664;

		private const double m_2001_2004_Women_b = 112.811;


		// 2005-2008
		private const double m_2005_2008_Men_A = 0.845716976;

		private const double m_2005_2008_Men_b = 168.091;

		private const double m_2005_2008_Women_A = 1.316081431;

		private const double m_2005_2008_Women_b = 107.844;


		// 2009-2012
		private const double m_2009_2012_Men_A = 0.784780654;

		private const double m_2009_2012_Men_b = 173.961;

		private const double m_2009_2012_Women_A = 1.056683941;

		private const double m_2009_2012_Women_b = 125.441;


		// 2013-2016
		private const double m_2013_2016_Men_A = 0.794358141;

		private const double m_2013_2016_Men_b = 174.393;

		private const double m_2013_2016_Women_A = 0.89726074;

		private const double m_2013_2016_Women_b = 148.026;


		// 2017-2020
		private const double m_2017_2020_Men_A = 0.751945030;

		private const double m_2017_2020_Men_b = 175.508;

		private const double m_2017_2020_Women_A = 0.783497476;

		private const double m_2017_2020_Women_b = 153.655;
		#endregion

		#region Properties
		public override MeasureUnit? Unit
		{
			get { return MeasureUnit.Kilogram; }
		}


		public override int CoefficientDecimals
		{
			get { return 6; }
		}
		#endregion

		#region Construction
		public Sinclair() : base()
		{
		}
		#endregion

		#region Methods

		void GetConstants(string variant, DateTime today, Sex sex, out double A, out double b)
		{
			// An empty variant, as judged by Strings.IsEmpty, makes every period test below depend
			// on the date alone.
			bool hasvariant = !Strings.IsEmpty(variant);

			// Because && binds tighter than ||, each test reads "the variant matches, or there is
			// no variant and the year is before the cut-off". The tests run in ascending period
			// order, so the first year bound that fits wins. For example, 2010 with no variant
			// fails the tests for 2005 and 2009 and picks 2009-2012.
			if (hasvariant && variant == "2001-2004" || !hasvariant && today.Year < 2005)
			{
				A = sex == Sex.Female ? m_2001_2004_Women_A : m_2001_2004_Men_A;
				b = sex == Sex.Female ? m_2001_2004_Women_b : m_2001_2004_Men_b;
				return;
			}


			if (hasvariant && variant == "2005-2008" || !hasvariant && today.Year < 2009)
			{
				A = sex == Sex.Female ? m_2005_2008_Women_A : m_2005_2008_Men_A;
				b = sex == Sex.Female ? m_2005_2008_Women_b : m_2005_2008_Men_b;
				return;
			}


			if (hasvariant && variant == "2009-2012" || !hasvariant && today.Year < 2013)
			{
				A = sex == Sex.Female ? m_2009_2012_Women_A : m_2009_2012_Men_A;
				b = sex == Sex.Female ? m_2009_2012_Women_b : m_2009_2012_Men_b;
				return;
			}


			if (hasvariant && variant == "2013-2016" || !hasvariant && today.Year < 2017)
			{
				A = sex == Sex.Female ? m_2013_2016_Women_A : m_2013_2016_Men_A;
				b = sex == Sex.Female ? m_2013_2016_Women_b : m_2013_2016_Men_b;
				return;
			}


			// Reached for 2017 and later when there is no variant, and for any variant text
			// matching none of the earlier periods. Unknown IDs therefore use the 2017-2020
			// constants.
			A = sex == Sex.Female ? m_2017_2020_Women_A : m_2017_2020_Men_A;
			b = sex == Sex.Female ? m_2017_2020_Women_b : m_2017_2020_Men_b;
		}


		public override FormulaVariant[] GetVariants()
		{
			return new FormulaVariant[] { new FormulaVariant("2017-2020", "2017-2020"),
											new FormulaVariant("2013-2016", "2013-2016"),
											new FormulaVariant("2009-2012", "2009-2012"),
											new FormulaVariant("2005-2008", "2005-2008"),
											new FormulaVariant("2001-2004", "2001-2004")
										  };
		}


		public override string GetDefaultVariant(Exercise? ex = null, CompetitionFlags? flags = null, DateTime? today = null)
		{
			// Without a date the newest period is returned; otherwise the year cut-offs are the
			// same as in GetConstants.
			if (today.HasValue && today.Value.Year < 2005)
				return "2001-2004";


			if (today.HasValue && today.Value.Year < 2009)
				return "2005-2008";


			if (today.HasValue && today.Value.Year < 2013)
				return "2009-2012";


			if (today.HasValue && today.Value.Year < 2017)
				return "2013-2016";


			return "2017-2020";
		}


		public override decimal GetMinimalWeight(Sex sex, string variant, DateTime today)
		{
			return sex == Sex.Female ? 28 : 32;
		}


		public override decimal GetMaximalWeight(Sex sex, string variant, DateTime today)
		{
			double A, b;

			GetConstants(variant, today, sex, out A, out b);

			// Truncates b to one decimal place, so the men's 2017-2020 value of 175.508 gives
			// 175.5.
			return (decimal) Math.Floor(b * 10.0) / 10.0M;
		}


		public override decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today)
		{
			double A, b;

			GetConstants(variant, today, sex, out A, out b);
			// Above b the coefficient is fixed at 1. At exactly b the logarithm is 0, so the
			// formula also gives 1.
			if ((double) bodyWeight > b)
				return 1.0M;


			// Base-10 log of bw/b. For example, men 2017-2020 at bw = 87.754 gives bw/b = 0.5 and
			// x ≈ −0.30103. Then g ≈ 0.751945·0.090619 ≈ 0.06814, and the coefficient is 10^g ≈
			// 1.170.
			double x = Math.Log((double) bodyWeight / b) / Math.Log(10);
			double g = A * x * x;
			double v = Math.Pow(10.0, g);

			return Round((decimal) v, decimals, rounding);
		}
		#endregion
	}
}
