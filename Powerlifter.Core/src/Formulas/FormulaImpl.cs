/*
 * Stores sex-specific coefficient tables keyed by whole body weight, and provides a base that
 * turns a coefficient into points. FormulaIndex is filled by LoadCsvTable, which parses
 * semicolon-separated rows and tracks the lowest and highest key per sex. GetCoefficient then
 * picks a column from the fractional part of the body weight. FormulaImpl leaves the coefficient
 * to subclasses, multiplies the lifted weight by it and rounds both values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Powerlifter.Formulas {
	public sealed class FormulaIndex {
		public FormulaIndex(decimal unit) {
			m_Male = new Dictionary<int, decimal[]>(200);
			m_Female = new Dictionary<int, decimal[]>(200);
			m_Unit = unit;
		}

		Dictionary<int, decimal[]> m_Male, m_Female;
		int m_MaleMinKey, m_MaleMaxKey, m_FemaleMinKey, m_FemaleMaxKey;
		decimal m_Unit;

		public decimal GetCoefficient(Sex sex, decimal bodyWeight) {
			var src = (sex == Sex.Female ? m_Female : m_Male);
			var key = (int)Math.Truncate(bodyWeight);
			if (src.TryGetValue(key, out var data)) {
				// The fraction, rounded to two decimals and divided by the unit step, selects the
				// column. For example, with unit 0.1 and weight 82.37: key 82, 0.37 / 0.1 = 3.7,
				// which rounds to index 4. An index past the row's end falls back to the last
				// value.
				var pos = (int)Math.Round(Math.Round(bodyWeight - key, 2) / m_Unit);
				if (pos > data.Length - 1) {
					pos = data.Length - 1;
				}
				return data[pos];
			}
			// Weights below the smallest key get the first value of the smallest row, and weights
			// above the largest key get the last value of the largest row. A key missing between
			// them, or an empty table, yields 1.
			if (src.Count > 0) {
				var minKey = (sex == Sex.Female ? m_FemaleMinKey : m_MaleMinKey);
				if (key < minKey) {
					return src[minKey][0];
				}
				var maxKey = (sex == Sex.Female ? m_FemaleMaxKey : m_MaleMaxKey);
				if (key > maxKey) {
					data = src[maxKey];
					return data[data.Length - 1];
				}
			}
			return 1;
		}

		private void AddCoefficientList(Sex sex, int key, decimal[] keyData) {
			var src = (sex == Sex.Female ? m_Female : m_Male);
			// Loading the same key again replaces its row.
			if (src.ContainsKey(key)) {
				src[key] = keyData;
			} else {
				src.Add(key, keyData);
			}

			if (sex == Sex.Female) {
				// The min and max fields start at 0, so the first key stored becomes both bounds.
				if (m_FemaleMinKey <= 0 || key < m_FemaleMinKey) { m_FemaleMinKey = key; }
				if (m_FemaleMaxKey <= 0 || key > m_FemaleMaxKey) { m_FemaleMaxKey = key; }
			} else {
				if (m_MaleMinKey <= 0 || key < m_MaleMinKey) { m_MaleMinKey = key; }
				if (m_MaleMaxKey <= 0 || key > m_MaleMaxKey) { m_MaleMaxKey = key; }
			}
		}

		public void LoadCsvTable(Sex sex, string resourceName) {
			var splitter = new[] { ';' };
			using (Stream stream = ResUtils.GetStream(typeof(FormulaIndex), "Tables." + resourceName))
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8)) { 
				string line;
				while ((line = reader.ReadLine()) != null) {
					if (line.Length == 0) { continue; }
					// Rows not starting with a digit are skipped. In a data row, field 0 is the
					// key and the remaining fields are the columns for fractions 0, unit, 2×unit
					// and so on.
					if (!char.IsDigit(line[0])) { continue; }
					var data = line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
					var key = Numbers.ParseInt(data[0]);
					if (key <= 0) { continue; }
					var values = new decimal[data.Length - 1];
					for (int i = 0;i < values.Length; i++) {
						values[i] = Numbers.ParseDecimal(data[i + 1]);
					}
					AddCoefficientList(sex, key, values);
				}
			}
		}
	}
	public abstract class FormulaImpl : IFormula {
		public abstract MeasureUnit? Unit { get; }
		public abstract decimal GetMinimalWeight(Sex sex, string variant, DateTime today);
		public abstract decimal GetMaximalWeight(Sex sex, string variant, DateTime today);
		public abstract decimal GetCoefficient(decimal bodyWeight, Sex sex, int? decimals, RoundingMode rounding, string variant, DateTime today);
		public virtual int CoefficientDecimals => 4;
		public virtual RoundingMode CoefficientRounding => RoundingMode.Math;
		public virtual int PointsDecimals => 4;
		public virtual RoundingMode PointsRounding => RoundingMode.Math;

		public virtual FormulaVariant[] GetVariants() { return new FormulaVariant[0]; }
		public virtual string GetDefaultVariant(Exercise? ex = null, CompetitionFlags? flags = null, DateTime? today = null) { return null; }
		public virtual decimal GetPrecision(string variant, DateTime today) { return 0.1m; }

		public decimal GetCoefficient(decimal bodyWeight, Sex sex, string variant, DateTime today) {
			return GetCoefficient(bodyWeight, sex, CoefficientDecimals, CoefficientRounding, variant, today);
		}

		/// <summary>
		/// Applies the class defaults to both the coefficient and the points rounding.
		/// </summary>
		public decimal GetPoints(decimal liftedWeight, decimal bodyWeight, Sex sex, string variant, DateTime today) {
			return GetPoints(liftedWeight, bodyWeight, sex, CoefficientDecimals, CoefficientRounding, PointsDecimals, PointsRounding, variant, today);
		}

		public virtual decimal GetPoints(
			decimal liftedWeight,
			decimal bodyWeight,
			Sex sex,
			int? coefficientDecimals, RoundingMode coefficientRounding,
			int? pointsDecimals, RoundingMode pointsRounding,
			string variant,
			DateTime today
		) {
			// The coefficient is rounded before the multiplication, so points come from the
			// rounded value.
			var coefficient = GetCoefficient(bodyWeight, sex, coefficientDecimals, coefficientRounding, variant, today);
			var result = liftedWeight * coefficient;
			return Round(result, pointsDecimals, pointsRounding);
		}

		internal static decimal Round(decimal value, int? decimals, RoundingMode rounding) {
			// A null decimals value means no rounding at all.
			if (decimals == null) { return value; }

			decimal ten, floating;
			switch (rounding) {
				case RoundingMode.Math: return Math.Round(value, decimals.Value);

				// Scales by 10^decimals, applies ceiling or truncation, then scales back. For
				// example, 12.341 rounded Up to 2 decimals gives 1234.1 → 1235 → 12.35. Truncation
				// moves toward zero.
				case RoundingMode.Up:
					if (decimals.Value == 0) { return Math.Ceiling(value); }
					ten = (decimal)Math.Pow(10, decimals.Value);
					floating = Math.Ceiling(value * ten) / ten;
					return Math.Round(floating, decimals.Value);

				case RoundingMode.Down:
					if (decimals.Value == 0) { return Math.Truncate(value); }
					ten = (decimal)Math.Pow(10, decimals.Value);
					floating = Math.Truncate(value * ten) / ten;
					return Math.Round(floating, decimals.Value);

				default: return value;
			}
		}
	}
}
