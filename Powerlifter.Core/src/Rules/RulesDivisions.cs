/*
 * Loads the division table from a rules XML node and answers lookups over it: the division that
 * fits a lifter's sex and age, the subdivision range of a category, the divisions offered for a
 * usage, and a division's display name. The constructor builds two orderings of the same items
 * plus a map of text entries keyed by Division. GetDivisionName combines the text entry from
 * GetTextsDefinition with the age range of the item found by GetByDivision. Usage is matched as
 * bit flags, so an item qualifies when it shares any bit with the requested usage, and a null sex
 * on either side matches both sexes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Powerlifter.Types;
using Powerlifter.Properties;

namespace Powerlifter.Rules
{
	public sealed class RulesDivisions
	{
		private XmlNode m_Node;

		/// <summary>
		/// Dictionary.Add throws when two text items resolve to the same Division.
		/// </summary>
		private Dictionary<Division, RulesDivisionText> m_Texts;

		private RulesDivisionItem[] m_List;

		public RulesDivisionItem[] List
		{
			get
			{
				return this.m_List;
			}
		}

		/// <summary>
		/// Holds the same items as m_List, with age-bounded items first; GetByAge takes the first
		/// match, so narrower bounds win.
		/// </summary>
		private RulesDivisionItem[] m_ListByAge;

		internal RulesDivisions(XmlNode node)
		{
			this.m_Node = node;
			this.m_Texts = new Dictionary<Division, RulesDivisionText>();
			// A null node leaves both arrays and the text map empty, so every lookup returns null
			// or an empty array.
			if (node != null)
			{
				foreach (XmlNode textNode in node.SelectNodes("texts/item"))
				{
					RulesDivisionText rdt = new RulesDivisionText(textNode);
					this.m_Texts.Add(rdt.Division, rdt);
				}
				List<RulesDivisionItem> list = new List<RulesDivisionItem>();
				foreach (XmlNode itemNode in this.m_Node.SelectNodes("list/item"))
				{
					list.Add(new RulesDivisionItem(itemNode));
				}
				list.Sort();
				this.m_List = list.ToArray();
				// Resulting order: items with both AgeFrom and AgeTo, then only AgeFrom, then only
				// AgeTo, then neither, with ties in natural order. For example a 40-49 item sorts
				// before an open 40+ item, so age 45 picks 40-49. ToArray above copied the list,
				// so this sort leaves m_List untouched.
				list.Sort(delegate (RulesDivisionItem item1, RulesDivisionItem item2)
				{
					if (item1 == item2)
					{
						return 0;
					}
					if (item1.AgeFrom.HasValue && item1.AgeTo.HasValue && (!item2.AgeFrom.HasValue || !item2.AgeTo.HasValue))
					{
						return -1;
					}
					if (item2.AgeFrom.HasValue && item2.AgeTo.HasValue && (!item1.AgeFrom.HasValue || !item1.AgeTo.HasValue))
					{
						return 1;
					}
					if (item1.AgeFrom.HasValue && !item2.AgeFrom.HasValue)
					{
						return -1;
					}
					if (item2.AgeFrom.HasValue && !item1.AgeFrom.HasValue)
					{
						return 1;
					}
					if (item1.AgeTo.HasValue && !item2.AgeTo.HasValue)
					{
						return -1;
					}
					if (item2.AgeTo.HasValue && !item1.AgeTo.HasValue)
					{
						return 1;
					}
					return item1.CompareTo(item2);
				});
				this.m_ListByAge = list.ToArray();
				return;
			}
			this.m_List = new RulesDivisionItem[0];
			this.m_ListByAge = new RulesDivisionItem[0];
		}

		/// <summary>
		/// Returns the first item in natural order with an equal division, a shared usage bit and a
		/// compatible sex; null for a null division or no match.
		/// </summary>
		public RulesDivisionItem GetByDivision(Division division, DivisionUsage usage, Sex? sex)
		{
			if (division == null)
			{
				return null;
			}
			foreach (RulesDivisionItem item in this.m_List)
			{
				if (!(item.Division != division) && (item.Usage & usage) != 0 && (!sex.HasValue || !item.Sex.HasValue || item.Sex.GetValueOrDefault() == sex.GetValueOrDefault()))
				{
					return item;
				}
			}
			return null;
		}

		public RulesDivisionItem GetByAge(Sex? sex, int age, DivisionUsage usage)
		{
			// The RecordsFrom..RecordsTo window is applied only when usage is exactly Records, not
			// when Records is combined with other bits.
			bool usageRecords = usage == DivisionUsage.Records;
			RulesDivisionItem[] listByAge = this.m_ListByAge;
			foreach (RulesDivisionItem item in listByAge)
			{
				// Bounds are inclusive and a missing bound is open: AgeFrom 40 with no AgeTo
				// accepts 40 and every higher age.
				if ((item.Usage & usage) != 0 && (!sex.HasValue || !item.Sex.HasValue || item.Sex.GetValueOrDefault() == sex.GetValueOrDefault()) && (!item.AgeFrom.HasValue || age >= item.AgeFrom.Value) && (!item.AgeTo.HasValue || age <= item.AgeTo.Value) && (!usageRecords || ((!item.RecordsFrom.HasValue || age >= item.RecordsFrom.Value) && (!item.RecordsTo.HasValue || age <= item.RecordsTo.Value))))
				{
					return item;
				}
			}
			return null;
		}

		public Division GetDivisionByAge(Sex? sex, int age, DivisionUsage usage)
		{
			RulesDivisionItem item = this.GetByAge(sex, age, usage);
			if (item == null)
			{
				return null;
			}
			return item.Division;
		}

		/// <summary>
		/// Keeps the lowest non-null subdivision among matching items of the category; null when
		/// none has one. GetMaxSubDivision mirrors this with the highest.
		/// </summary>
		public int? GetMinSubDivision(DivisionCategory category, DivisionUsage usage, Sex? sex)
		{
			int? subDivision = null;
			RulesDivisionItem[] list = this.m_List;
			foreach (RulesDivisionItem item in list)
			{
				if ((item.Usage & usage) != 0 && (!sex.HasValue || !item.Sex.HasValue || item.Sex.GetValueOrDefault() == sex.GetValueOrDefault()))
				{
					Division div = item.Division;
					if (div != null && div.Category == category && div.SubDivision.HasValue && (!subDivision.HasValue || (div.SubDivision < subDivision)))
					{
						subDivision = div.SubDivision;
					}
				}
			}
			return subDivision;
		}

		public int? GetMaxSubDivision(DivisionCategory category, DivisionUsage usage, Sex? sex)
		{
			int? subDivision = null;
			RulesDivisionItem[] list = this.m_List;
			foreach (RulesDivisionItem item in list)
			{
				if ((item.Usage & usage) != 0 && (!sex.HasValue || !item.Sex.HasValue || item.Sex.GetValueOrDefault() == sex.GetValueOrDefault()))
				{
					Division div = item.Division;
					if (div != null && div.Category == category && div.SubDivision.HasValue && (!subDivision.HasValue || (div.SubDivision > subDivision)))
					{
						subDivision = div.SubDivision;
					}
				}
			}
			return subDivision;
		}

		public Division[] GetDivisionList(Sex? sex, DivisionUsage usage)
		{
			return this.GetDivisionList(sex, null, usage);
		}

		public Division[] GetDivisionList(Sex? sex, int? age, DivisionUsage usage)
		{
			bool usageRecords = usage == DivisionUsage.Records;
			List<Division> ret = new List<Division>();
			RulesDivisionItem[] list = this.m_List;
			foreach (RulesDivisionItem item in list)
			{
				// With an age, the check depends on the category's numeric value: below 3 the age
				// must not exceed AgeTo, above 3 it must reach AgeFrom, and 3 has no age check;
				// Records usage also applies the records window. A null age, as from the overload
				// above, skips all of this. Each division is added once, in m_List order.
				if ((item.Usage & usage) != 0 && (!sex.HasValue || !item.Sex.HasValue || item.Sex.GetValueOrDefault() == sex.GetValueOrDefault()) && (!age.HasValue || ((int)item.Division.Category >= 3 || (!item.AgeTo.HasValue || !(item.AgeTo < age))) && ((int)item.Division.Category <= 3 || (!item.AgeFrom.HasValue || !(item.AgeFrom > age))) && (!usageRecords || ((!item.RecordsFrom.HasValue || !(age < item.RecordsFrom)) && (!item.RecordsTo.HasValue || !(age > item.RecordsTo))))) && !ret.Contains(item.Division))
				{
					ret.Add(item.Division);
				}
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Tries the exact division, then for a subdivided division the text entry of its category
		/// alone, so one entry can serve every subdivision.
		/// </summary>
		public RulesDivisionText GetTextsDefinition(Division division)
		{
			if (division == null)
			{
				return null;
			}
			if (this.m_Texts.TryGetValue(division, out RulesDivisionText rdt))
			{
				return rdt;
			}
			if (division.SubDivision.HasValue)
			{
				Division div = new Division(division.Category);
				if (this.m_Texts.TryGetValue(div, out rdt))
				{
					return rdt;
				}
			}
			return null;
		}

		public string GetDivisionName(Division division, DivisionUsage usage, bool shortcut, bool useYears, Sex? sex)
		{
			if (division == null)
			{
				return null;
			}
			RulesDivisionText divText = this.GetTextsDefinition(division);
			int? subDivision = division.SubDivision;
			// These defaults hold when there is no text entry: shortName is shown only for a
			// subdivided division, and the append writes the subdivision number, or nothing.
			bool useShortcut = subDivision.HasValue;
			string subDivisionAppend = subDivision.HasValue ? "subDivision" : "none";
			string shortName, longName;
			if (divText != null)
			{
				XmlNode shortNode = divText.m_Node.SelectSingleNode("short");
				// Short form uses the short element; long form prefers combined for a subdivided
				// division and falls back to long when combined is absent.
				XmlNode node = shortcut ? shortNode : divText.m_Node.SelectSingleNode((subDivision.HasValue) ? "combined" : "long");
				if (node == null && !shortcut && subDivision.HasValue)
				{
					node = divText.m_Node.SelectSingleNode("long");
				}
				// The short element is read in long form too: it supplies shortName, which the
				// long form shows when useShortcut is set, and an append default the chosen
				// element can override.
				shortName = shortNode.GetNodeValue<string>("@name");
				subDivisionAppend = shortNode.GetNodeValue<string>("@append", subDivisionAppend, null);
				if (!shortcut)
				{
					subDivisionAppend = node.GetNodeValue<string>("@append", subDivisionAppend, null);
				}
				longName = node.GetNodeValue<string>("@name");
				useShortcut = node.GetNodeValue<bool>("@useShortcut", useShortcut, null);
				// Sex-specific attributes, named by appending the Sex enum name to the attribute
				// name, override the general values; each falls back to the value already read.
				if (sex.HasValue)
				{
					XmlNode xmlNode = shortNode;
					string name = "@name";
					Sex value = sex.Value;
					shortName = xmlNode.GetNodeValue<string>(name + value.ToString(), shortName, null);
					XmlNode xmlNode2 = shortNode;
					string name2 = "@append";
					Sex value2 = sex.Value;
					subDivisionAppend = xmlNode2.GetNodeValue<string>(name2 + value2.ToString(), subDivisionAppend, null);
					if (!shortcut)
					{
						XmlNode xmlNode3 = node;
						string name3 = "@append";
						Sex value3 = sex.Value;
						subDivisionAppend = xmlNode3.GetNodeValue<string>(name3 + value3.ToString(), subDivisionAppend, null);
					}
					XmlNode xmlNode4 = node;
					string name4 = "@name";
					Sex value4 = sex.Value;
					longName = xmlNode4.GetNodeValue<string>(name4 + value4.ToString(), longName, null);
					XmlNode xmlNode5 = node;
					string name5 = "@useShortcut";
					Sex value5 = sex.Value;
					useShortcut = xmlNode5.GetNodeValue<bool>(name5 + value5.ToString(), useShortcut, null);
				}
				shortName = Localization.TranslateText(shortName);
				longName = Localization.TranslateText(longName);
			}
			else
			{
				// A category name of two characters or fewer is swapped for a longer enum name
				// with the same value, when one exists.
				DivisionCategory category = division.Category;
				longName = category.ToString();
				if (longName.Length <= 2)
				{
					string[] names = Enum.GetNames(typeof(DivisionCategory));
					foreach (string name6 in names)
					{
						if (name6.Length > 2 && (DivisionCategory)Enum.Parse(typeof(DivisionCategory), name6, ignoreCase: true) == division.Category)
						{
							longName = name6;
							break;
						}
					}
				}
				// Takes the first letter and the next capital, at most two characters: a name like
				// OpenClass gives OC, a name with no further capitals gives one letter.
				shortName = longName[0].ToString().ToUpper();
				for (int j = 1; j < longName.Length; j++)
				{
					if (char.IsUpper(longName[j]))
					{
						shortName += longName[j].ToString().ToUpper();
					}
					if (shortName.Length >= 2)
					{
						break;
					}
				}
			}
			string catName = shortcut ? shortName : longName;
			// Retrying with a null sex lets an item for either sex supply the age range.
			RulesDivisionItem divItem = this.GetByDivision(division, usage, sex);
			if (divItem == null && sex.HasValue)
			{
				divItem = this.GetByDivision(division, usage, null);
			}
			int? ageFrom = divItem?.AgeFrom;
			int? ageTo = divItem?.AgeTo;
			string subDivisionAppendValue = "";
			// Matched case-insensitively. For AgeFrom 40 and AgeTo 49: age or agerange gives 40-49
			// (only 40 gives +40, only 49 gives -49); agefrom gives 40, agefromplus 40+,
			// plusagefrom +40; ageto gives 49, both minus forms -49. Other values, including none,
			// append nothing.
			switch (subDivisionAppend.ToLower())
			{
				case "age":
				case "agerange":
					if (ageFrom.HasValue && ageTo.HasValue)
					{
						subDivisionAppendValue = ageFrom.ToString() + "-" + ageTo.ToString();
					}
					else if (ageFrom.HasValue && !ageTo.HasValue)
					{
						subDivisionAppendValue = "+" + ageFrom.ToString();
					}
					else if (!ageFrom.HasValue && ageTo.HasValue)
					{
						subDivisionAppendValue = "-" + ageTo.ToString();
					}
					break;
				case "subdivision":
					if (subDivision.HasValue)
					{
						subDivisionAppendValue = subDivision.ToString();
					}
					break;
				case "agefrom":
				case "agefromplus":
				case "plusagefrom":
					if (ageFrom.HasValue)
					{
						subDivisionAppendValue = ageFrom.ToString();
						if (subDivisionAppend.StartsWith("plus", StringComparison.OrdinalIgnoreCase))
						{
							subDivisionAppendValue = "+" + subDivisionAppendValue;
						}
						else if (subDivisionAppend.EndsWith("plus", StringComparison.OrdinalIgnoreCase))
						{
							subDivisionAppendValue += "+";
						}
					}
					break;
				case "ageto":
				case "agetominus":
				case "minusageto":
					if (ageTo.HasValue)
					{
						subDivisionAppendValue = ageTo.ToString();
						if (Strings.Contains(subDivisionAppend, "minus", true))
						{
							subDivisionAppendValue = "-" + subDivisionAppendValue;
						}
					}
					break;
				default:
					break;
			}
			// Short form drops the append value and joins the range directly, as 40-49, +40 or
			// -49; long form adds it in parentheses with the localized from, to and years words.
			if (useYears)
			{
				if (!shortcut)
				{
					catName = catName + " " + ((!useShortcut) ? "" : shortName) + subDivisionAppendValue;
				}
				if (!ageFrom.HasValue && ageTo.HasValue)
				{
					catName += (shortcut ? ("-" + ageTo.ToString()) : (" (" + Messages.to + " " + ageTo.ToString() + " " + Messages.years + ")"));
				}
				else if (ageFrom.HasValue && !ageTo.HasValue)
				{
					catName += (shortcut ? ("+" + ageFrom.ToString()) : (" (" + Messages.from + " " + ageFrom.ToString() + " " + Messages.years + ")"));
				}
				else if (ageFrom.HasValue && ageTo.HasValue)
				{
					catName += (shortcut ? (ageFrom.ToString() + "-" + ageTo.ToString()) : (" (" + ageFrom.ToString() + "-" + ageTo.ToString() + " " + Messages.years + ")"));
				}
			}
			else
			{
				// Short form is shortName plus the append value, e.g. OC with subdivision 2 gives
				// OC2; long form inserts a space and, when useShortcut is set, shortName.
				catName = catName + (shortcut ? "" : (" " + ((!useShortcut) ? "" : shortName))) + subDivisionAppendValue;
			}
			return catName;
		}
	}
}
