/*
 * Holds the scoring formula a rules file selects and how its coefficient and points are rounded.
 * The constructor accepts a missing node, which means Wilks, a text-only node naming the type, or
 * an element with type, variant and rounding children. Without a rounding element, the four
 * rounding settings are copied from the formula object that Formula.GetFormula returns for the
 * type.
 */
using System;
using System.Xml;
using Powerlifter.Formulas;

namespace Powerlifter.Rules
{
	public sealed class RulesFormula : IRulesFormula
	{
		private FormulaType m_Type;

		private string m_Variant;

		private int? m_CoefficientDecimals;

		private RoundingMode m_CoefficientRounding;

		private int? m_PointsDecimals;

		private RoundingMode m_PointsRounding;

		public FormulaType Type
		{
			get
			{
				return this.m_Type;
			}
		}

		public string Variant
		{
			get
			{
				return this.m_Variant;
			}
		}

		/// <summary>
		/// FormulaType is tested as bit flags; each of these properties is true when any bit of its
		/// mask is set.
		/// </summary>
		public bool HasAgeAdjustment
		{
			get
			{
				return (this.m_Type & FormulaType.AgeMask) != 0;
			}
		}

		public bool HasAgeAdjustmentNoBonification
		{
			get
			{
				return (this.m_Type & FormulaType.AgeMaskNoBonification) != 0;
			}
		}

		public bool HasBonification
		{
			get
			{
				return (this.m_Type & FormulaType.Bonification) != 0;
			}
		}

		public int? CoefficientDecimals
		{
			get
			{
				return this.m_CoefficientDecimals;
			}
		}

		public RoundingMode CoefficientRounding
		{
			get
			{
				return this.m_CoefficientRounding;
			}
		}

		public int? PointsDecimals
		{
			get
			{
				return this.m_PointsDecimals;
			}
		}

		public RoundingMode PointsRounding
		{
			get
			{
				return this.m_PointsRounding;
			}
		}

		internal RulesFormula(XmlNode node)
		{
			bool autodetectDecimals = true;
			if (node != null)
			{
				if (XmlUtils.HasElements(node))
				{
					this.m_Type = Utils.ParseEnum(XmlUtils.GetNodeValue(node, "type"), FormulaType.Wilks);
					this.m_Variant = XmlUtils.GetNodeValue<string>(node, "variant", null, null);
					XmlElement xe = (XmlElement)node.SelectSingleNode("rounding");
					if (xe != null)
					{
						autodetectDecimals = false;
						this.m_CoefficientDecimals = Numbers.ParseNullableInt(xe.GetAttribute("coefficient"));
						RoundingMode? cm = Utils.ParseNullableEnum<RoundingMode?>(xe.GetAttribute("coefficientMode"));
						// An absent mode follows the decimals: coefficient="3" alone gives 3
						// decimals with Math rounding, no decimals gives None. The points pair
						// below works the same way.
						this.m_CoefficientRounding = ((cm.HasValue) ? cm.Value : ((this.m_CoefficientDecimals.HasValue) ? RoundingMode.Math : RoundingMode.None));
						this.m_PointsDecimals = Numbers.ParseNullableInt(xe.GetAttribute("points"));
						RoundingMode? pm = Utils.ParseNullableEnum<RoundingMode?>(xe.GetAttribute("pointsMode"));
						this.m_PointsRounding = ((pm.HasValue) ? pm.Value : ((this.m_PointsDecimals.HasValue) ? RoundingMode.Math : RoundingMode.None));
					}
				}
				else
				{
					this.m_Type = Utils.ParseEnum(node.InnerText, FormulaType.Wilks);
				}
			}
			else
			{
				this.m_Type = FormulaType.Wilks;
			}
			// A rounding element takes precedence over the formula's own settings even if it sets
			// only some attributes; a type of zero without one leaves all four fields at their
			// defaults.
			if (autodetectDecimals && this.m_Type != 0)
			{
				IFormula formula = Formula.GetFormula(this.m_Type);
				this.m_CoefficientDecimals = formula.CoefficientDecimals;
				this.m_PointsDecimals = formula.PointsDecimals;
				this.m_CoefficientRounding = formula.CoefficientRounding;
				this.m_PointsRounding = formula.PointsRounding;
			}
		}
	}
}
