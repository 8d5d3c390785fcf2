/*
 * Wraps one division text item from the rules XML, keyed by the Division built from its required
 * category attribute and optional subDivision, and keeps the raw node so GetDivisionName can read
 * its name elements.
 */
using System;
using System.Xml;
using Powerlifter.Types;

namespace Powerlifter.Rules
{
	public sealed class RulesDivisionText
	{
		internal XmlNode m_Node;

		private Division m_Division;

		public Division Division
		{
			get
			{
				return this.m_Division;
			}
		}

		internal RulesDivisionText(XmlNode node)
		{
			this.m_Node = node;
			XmlElement xe = (XmlElement)node;
			DivisionCategory category = (DivisionCategory)Enum.Parse(typeof(DivisionCategory), xe.GetAttribute("category"));
			int? subDivision = Numbers.ParseNullableInt(xe.GetAttribute("subDivision"));
			Division division = new Division(category, subDivision);
			this.m_Division = division;
		}
	}
}
