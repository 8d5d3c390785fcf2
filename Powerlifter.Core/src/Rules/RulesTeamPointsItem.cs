/*
 * Parses one row of the team points table: a place range and a points rule that is either a fixed
 * number or a number plus or minus the place, stored as Operator 0, 1 or 2 for
 * RulesTeamClassification.GetPoints.
 */
using System.Text.RegularExpressions;
using System.Xml;

namespace Powerlifter.Rules
{
	public sealed class RulesTeamPointsItem
	{
		private int? m_MinPlace;

		private int? m_MaxPlace;

		private int m_Points;

		private int m_Operator;

		public int? MinPlace
		{
			get
			{
				return this.m_MinPlace;
			}
		}

		public int? MaxPlace
		{
			get
			{
				return this.m_MaxPlace;
			}
		}

		public int Points
		{
			get
			{
				return this.m_Points;
			}
		}

		public int Operator
		{
			get
			{
				return this.m_Operator;
			}
		}

		/// <summary>
		/// Matches text such as 10 + {place} or 10-{place}, with optional spaces; the placeholder
		/// matches case-insensitively.
		/// </summary>
		private static readonly Regex m_RxTeamPoints = new Regex("^\\s*(?<cislo>\\d+)\\s*(?<op>[\\+\\-])\\s*(?<place>\\{place\\})\\s*$", RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);

		internal RulesTeamPointsItem(XmlNode node)
		{
			XmlElement xe = (XmlElement)node;
			this.m_MinPlace = Numbers.ParseNullableInt(xe.GetAttribute("minPlace"));
			this.m_MaxPlace = Numbers.ParseNullableInt(xe.GetAttribute("maxPlace"));
			// A single place attribute sets both bounds, so the item matches that place only.
			if (!this.m_MinPlace.HasValue && !this.m_MaxPlace.HasValue)
			{
				this.m_MinPlace = (this.m_MaxPlace = Numbers.ParseNullableInt(xe.GetAttribute("place")));
			}
			string pointsItemValue = xe.GetAttribute("points");
			if (Numbers.IsInt(pointsItemValue))
			{
				this.m_Points = Numbers.ParseInt(pointsItemValue);
				this.m_Operator = 0;
				return;
			}
			Match m = m_RxTeamPoints.Match(pointsItemValue);
			if (!m.Success)
			{
				// A points value that is neither an integer nor this pattern leaves Points and
				// Operator at 0, so the range scores 0.
				return;
			}
			this.m_Points = Numbers.ParseInt(m.Groups["cislo"].Value);
			string text = m.Groups["op"].Value;
			switch (text)
			{
			case "+":
				this.m_Operator = 1;
				break;
			case "-":
				this.m_Operator = 2;
				break;
			}
		}
	}
}
