/*
 * Reads one rules XML node at construction into typed settings and answers rule questions from
 * them. It covers a competitor's age, division, weight class and category label, plus age and sex
 * bonuses, medicine-ball weight and rounding a weight to the plate increment. Load groups
 * weight-class tables by unit and sorts each group so the most specific table comes first. It then
 * fills weight units that are absent from the XML by converting an existing group. Category and
 * weight-class lookups chain through GetAge, the divisions object and GetWeightClasses.
 * Performance tables are looked up lazily under a lock and cached per country, and a miss is
 * cached as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Powerlifter.Formulas;
using Powerlifter.Types;

namespace Powerlifter.Rules
{
	/// <summary>
	/// Created only inside the assembly from one rules node. Load sets every field once, and only
	/// the performance-table cache fields change afterwards.
	/// </summary>
	public sealed class RulesDefinition : IRulesDefinition
	{
		private XmlNode m_Node;

		private CompetitionSystem m_System;

		private bool m_PreferBodyWeightBeforeLot;

		private CompetitorAge m_Age;

		private MeasureUnit m_WeightUnit;

		private RulesFormula m_Formula;

		private RulesBars m_Bars;

		private RulesDiscs m_Discs;

		private bool m_FlagsLongNames;

		private RulesDivisions m_Divisions;

		/// <summary>
		/// Keyed by unit. Each list is sorted by WeightClassesComparison so that GetWeightClasses
		/// can stop at the first, most specific match.
		/// </summary>
		private Dictionary<MeasureUnit, List<RulesWeightClassesItem>> m_WeightClasses;

		private RulesCategoryClassification m_CategoryClassification;

		private RulesContingents m_Contingents;

		private RulesTeamClassification m_TeamClassification;

		private RulesRecords m_Records;

		private IPerformanceTables m_DefaultPerformaceTables;

		/// <summary>
		/// Kept apart from the tables field because the default tables may legitimately be null.
		/// The flag stops the XML from being read again after a miss.
		/// </summary>
		private bool m_DefaultPerformaceTablesLoaded;

		/// <summary>
		/// Country keys compare case-insensitively. A null value records a country already looked
		/// up that has no tables.
		/// </summary>
		private Dictionary<string, IPerformanceTables> m_PerformanceTables;

		private BonificationMode m_BonificationMode;

		private BonificationItem[] m_Bonifications;

		/// <summary>
		/// Guards both the default-tables fields and the per-country dictionary.
		/// </summary>
		private object m_PerformanceTablesLock = new object();

		public XmlNode Node => m_Node;

		public CompetitionSystem System => m_System;

		public bool PreferBodyWeightBeforeLot => m_PreferBodyWeightBeforeLot;

		public CompetitorAge Age => m_Age;

		public MeasureUnit WeightUnit => m_WeightUnit;

		public RulesFormula Formula => m_Formula;

		public RulesBars Bars => m_Bars;

		public RulesDiscs Discs => m_Discs;

		public RulesDivisions Divisions => m_Divisions;

		public RulesCategoryClassification CategoryClassification => m_CategoryClassification;

		public RulesContingents Contingents => m_Contingents;

		public RulesTeamClassification TeamClassification => m_TeamClassification;

		public RulesRecords Records => m_Records;

		/// <summary>
		/// True as soon as any unit holds at least one table, including tables that Load converted
		/// from another unit.
		/// </summary>
		public bool SupportWeightClasses
		{
			get
			{
				foreach (List<RulesWeightClassesItem> value in m_WeightClasses.Values)
				{
					if (value.Count > 0)
					{
						return true;
					}
				}
				return false;
			}
		}

		public BonificationMode BonificationMode => m_BonificationMode;

		public BonificationItem[] Bonifications => m_Bonifications;

		internal RulesDefinition(XmlNode node)
		{
			m_Node = node;
			m_PerformanceTables = new Dictionary<string, IPerformanceTables>(StringComparer.OrdinalIgnoreCase);
			// Load assigns the mode again from the XML, or back to Plus when no bonification
			// section exists.
			m_BonificationMode = BonificationMode.Plus;
			Load();
		}

		private void Load()
		{
			// Every scalar setting is read with a fallback value passed alongside its path.
			m_System = m_Node.GetNodeValue("system", CompetitionSystem.Round);
			m_PreferBodyWeightBeforeLot = m_Node.GetNodeValue("system/@preferBWbeforeLot", defaultValue: false);
			m_Age = m_Node.GetNodeValue("age", CompetitorAge.CalendarYear);
			// A unit text that MeasureHelper cannot parse also falls back to kilograms.
			m_WeightUnit = (MeasureHelper.ParseUnit(m_Node.GetNodeValue("weightUnit", "kg")) ?? MeasureUnit.Kilogram);
			XmlNode xmlNode = m_Node.SelectSingleNode("formula");
			// The formula is left null when its node is absent. The bars, discs, divisions and the
			// sections read at the end are constructed even when SelectSingleNode returns null for
			// them.
			m_Formula = ((xmlNode != null) ? new RulesFormula(xmlNode) : null);
			m_Bars = new RulesBars(m_Node.SelectSingleNode("bars"), m_WeightUnit);
			m_Discs = new RulesDiscs(m_Node.SelectSingleNode("discs"), m_WeightUnit);
			m_FlagsLongNames = m_Node.GetNodeValue("flags/@useLongNames", defaultValue: false);
			m_Divisions = new RulesDivisions(m_Node.SelectSingleNode("divisions"));
			m_WeightClasses = new Dictionary<MeasureUnit, List<RulesWeightClassesItem>>();
			// Each item is filed under its own Unit, and the item is given the rules unit when it
			// is built.
			foreach (XmlNode item in m_Node.SelectNodes("weightClasses/item"))
			{
				RulesWeightClassesItem rulesWeightClassesItem = new RulesWeightClassesItem(item, m_WeightUnit);
				List<RulesWeightClassesItem> value;
				if (!m_WeightClasses.TryGetValue(rulesWeightClassesItem.Unit, out value))
				{
					value = new List<RulesWeightClassesItem>();
					m_WeightClasses.Add(rulesWeightClassesItem.Unit, value);
				}
				value.Add(rulesWeightClassesItem);
			}
			foreach (List<RulesWeightClassesItem> value2 in m_WeightClasses.Values)
			{
				value2.Sort((RulesWeightClassesItem item1, RulesWeightClassesItem item2) => WeightClassesComparison(item1, item2));
			}
			MeasureUnit[] units = MeasureHelper.GetUnits(MeasureGroup.Weight);
			// Runs when some weight unit has no tables of its own. The source is the rules unit's
			// list, or else the first list found. If the XML has no items at all, every missing
			// unit gets an empty list. For example, with only lb tables and a kg rules unit, the
			// lb list is converted for kg.
			if (m_WeightClasses.Count < units.Length)
			{
				if (!m_WeightClasses.TryGetValue(m_WeightUnit, out var value3))
				{
					value3 = m_WeightClasses.Values.FirstOrDefault();
				}
				MeasureUnit[] array = units;
				foreach (MeasureUnit measureUnit in array)
				{
					if (!m_WeightClasses.TryGetValue(measureUnit, out var value4))
					{
						value4 = new List<RulesWeightClassesItem>();
						if (value3 != null)
						{
							foreach (RulesWeightClassesItem item2 in value3)
							{
								// Items are converted one by one in the source's already sorted
								// order, so the new list needs no further sort.
								RulesWeightClassesItem item3 = item2.Convert(measureUnit);
								value4.Add(item3);
							}
						}
						m_WeightClasses.Add(measureUnit, value4);
					}
				}
			}
			XmlNode xmlNode2 = m_Node.SelectSingleNode("bonification");
			if (xmlNode2 != null)
			{
				m_BonificationMode = xmlNode2.GetNodeValue("@mode", BonificationMode.Plus);
				XmlNodeList xmlNodeList = xmlNode2.SelectNodes("item");
				m_Bonifications = new BonificationItem[xmlNodeList.Count];
				for (int j = 0; j < xmlNodeList.Count; j++)
				{
					m_Bonifications[j] = new BonificationItem(xmlNodeList[j]);
				}
				if (m_Bonifications.Length > 1)
				{
					// The order produced by BonificationItem's own comparison decides which item
					// GetBonification matches first.
					Array.Sort(m_Bonifications);
				}
			}
			else
			{
				m_BonificationMode = BonificationMode.Plus;
				// An empty array rather than null, so callers can read Length without a null
				// check.
				m_Bonifications = new BonificationItem[0];
			}
			m_CategoryClassification = new RulesCategoryClassification(m_Node.SelectSingleNode("categoryClassification"));
			m_Contingents = new RulesContingents(m_Node.SelectSingleNode("contingents"));
			m_TeamClassification = new RulesTeamClassification(m_Node.SelectSingleNode("teamClassification"));
			m_Records = new RulesRecords(m_Node.SelectSingleNode("records"));
			// Drops cached per-country tables. The default-tables flag is not reset here.
			m_PerformanceTables.Clear();
		}

		/// <summary>
		/// Scores each item by its Sex, Divisions and Levels settings, and a higher score sorts
		/// first. Ties are broken by having levels before divisions, then a sex value, then the
		/// larger Sex value first. For example, an item with divisions and levels precedes one with
		/// only levels, and a levels-only item precedes a divisions-only item with the same sex
		/// setting.
		/// </summary>
		private int WeightClassesComparison(RulesWeightClassesItem item1, RulesWeightClassesItem item2)
		{
			if (item1 == item2)
			{
				return 0;
			}
			int num = ((item1.Sex != Sex.Undefined) ? 1 : 0) + ((item1.Divisions.Length != 0) ? 1 : 0) + ((item1.Levels.Length != 0) ? 1 : 0);
			int num2 = ((item2.Sex != Sex.Undefined) ? 1 : 0) + ((item2.Divisions.Length != 0) ? 1 : 0) + ((item2.Levels.Length != 0) ? 1 : 0);
			if (num > num2)
			{
				return -1;
			}
			if (num < num2)
			{
				return 1;
			}
			if (item1.Levels.Length != 0 && item2.Levels.Length == 0)
			{
				return -1;
			}
			if (item2.Levels.Length != 0 && item1.Levels.Length == 0)
			{
				return 1;
			}
			if (item1.Divisions.Length != 0 && item2.Divisions.Length == 0)
			{
				return -1;
			}
			if (item2.Divisions.Length != 0 && item1.Divisions.Length == 0)
			{
				return 1;
			}
			if (item1.Sex.HasValue && !item2.Sex.HasValue)
			{
				return -1;
			}
			if (item2.Sex.HasValue && !item1.Sex.HasValue)
			{
				return 1;
			}
			if (item1.Sex.HasValue && item2.Sex.HasValue)
			{
				if ((int)item1.Sex > (int)item2.Sex)
				{
					return -1;
				}
				if ((int)item1.Sex < (int)item2.Sex)
				{
					return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Null or zero gives null. Otherwise the sign is kept as a prefix and the absolute value
		/// is formatted to two decimals with the unit appended directly. For example, -83 with "kg"
		/// gives "-", then FormatNumber(83, 2), then "kg".
		/// </summary>
		private string GetWeightClassString(decimal? weightClass, string weightUnit)
		{
			if (!weightClass.HasValue || weightClass.Value == 0m)
			{
				return null;
			}
			if (weightClass.Value > 0m)
			{
				return "+" + Numbers.FormatNumber(weightClass.Value, 2) + weightUnit;
			}
			return "-" + Numbers.FormatNumber(Math.Abs(weightClass.Value), 2) + weightUnit;
		}

		/// <summary>
		/// Null or None gives null. A value that is exactly EQ or Raw gets its fixed label, and EQ
		/// uses the long form when the rules ask for long names.
		/// </summary>
		public string GetFlagsString(CompetitionFlags? flags)
		{
			if (!flags.HasValue || flags == CompetitionFlags.None)
			{
				return null;
			}
			switch (flags)
			{
			case CompetitionFlags.EQ:
				if (!m_FlagsLongNames)
				{
					return "EQUIP";
				}
				return "EQUIPPED";
			case CompetitionFlags.Raw:
				return "RAW";
			default:
			{
				// For combined values Raw takes precedence over EQ. A value with neither bit
				// yields an empty string, not null.
				string text = string.Empty;
				if (flags.HasValue && (flags.Value & CompetitionFlags.Raw) == CompetitionFlags.Raw)
				{
					text = "RAW";
				}
				else if (flags.HasValue && (flags.Value & CompetitionFlags.EQ) == CompetitionFlags.EQ)
				{
					text += ((text.Length <= 0) ? "" : ", ");
					text += (m_FlagsLongNames ? "EQUIPPED" : "EQUIP");
				}
				return text;
			}
			}
		}

		/// <summary>
		/// Measures age against the current local date.
		/// </summary>
		public int? GetAge(SimpleDate birthDay)
		{
			return GetAge(birthDay, DateTime.Today);
		}

		/// <summary>
		/// Null when the birthday or its year is missing, or when the reference date is before the
		/// birth year. In CalendarYear mode the age is just the difference in years. The two
		/// date-based modes subtract one while the birthday is still ahead in the reference year.
		/// For example, with a December birthday and a June reference date 24 years later, the age
		/// is 24 in calendar mode and 23 in the date modes.
		/// </summary>
		public int? GetAge(SimpleDate birthDay, DateTime? today)
		{
			if (birthDay == null || !birthDay.Year.HasValue)
			{
				return null;
			}
			DateTime dateTime = birthDay.ToDateTime();
			DateTime dateTime2 = today ?? DateTime.Today;
			int num = dateTime2.Year - dateTime.Year;
			if (num < 0)
			{
				return null;
			}
			if (Age == CompetitorAge.CompetitionDate || Age == CompetitorAge.ToPlatformDate)
			{
				if (dateTime.Month > dateTime2.Month || (dateTime.Month == dateTime2.Month && dateTime.Day > dateTime2.Day))
				{
					num--;
					if (num < 0)
					{
						return null;
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Returns 0 when no items exist. Otherwise the first item in sorted order whose age bounds
		/// (inclusive) and sex all fit wins, and a null bound or sex does not restrict. With no
		/// match the result is null in Multiply and Divide modes and 0 in other modes.
		/// </summary>
		public decimal? GetBonification(int age, Sex sex)
		{
			if (m_Bonifications == null || m_Bonifications.Length == 0)
			{
				return 0m;
			}
			BonificationItem[] bonifications = m_Bonifications;
			foreach (BonificationItem bonificationItem in bonifications)
			{
				int? ageFrom = bonificationItem.AgeFrom;
				if (ageFrom.HasValue && age < bonificationItem.AgeFrom)
				{
					continue;
				}
				ageFrom = bonificationItem.AgeTo;
				if (ageFrom.HasValue && age > bonificationItem.AgeTo)
				{
					continue;
				}
				Sex? sex2 = bonificationItem.Sex;
				if (sex2.HasValue && sex != bonificationItem.Sex)
				{
					continue;
				}
				return bonificationItem.Bonus;
			}
			if (m_BonificationMode == BonificationMode.Multiply || m_BonificationMode == BonificationMode.Divide)
			{
				return null;
			}
			return 0m;
		}

		/// <summary>
		/// Reads the medicineBall element from XML on every call. An age outside its optional
		/// ageFrom to ageTo range gives null.
		/// </summary>
		public decimal? GetMedicineBallWeight(int age, decimal bodyWeight)
		{
			XmlElement xmlElement = (XmlElement)m_Node.SelectSingleNode("medicineBall");
			if (xmlElement == null)
			{
				return null;
			}
			int? ageFrom = Numbers.ParseNullableInt(xmlElement.GetAttribute("ageFrom"));
			int? ageTo = Numbers.ParseNullableInt(xmlElement.GetAttribute("ageTo"));
			int? num = ageFrom;
			int? num2;
			if (!(age < num.GetValueOrDefault() && num.HasValue))
			{
				num = ageTo;
				num2 = age;
				if (!(num2.GetValueOrDefault() > num.GetValueOrDefault() && num.HasValue))
				{
					// Items compare against the body weight rounded to two decimals, so 60.004
					// counts as 60.00 and falls inside a bwTo of 60.
					decimal bodyWeight2 = Math.Round(bodyWeight, 2);
					XmlNodeList xmlNodeList = xmlElement.SelectNodes("item");
					// The first item whose inclusive bwFrom to bwTo range holds the weight
					// supplies the result, and a missing bound leaves that side open. Null is
					// returned when no item fits.
					foreach (XmlElement item in xmlNodeList)
					{
						decimal? num3 = Numbers.ParseNullableDecimal(item.GetAttribute("bwFrom"));
						decimal? num4 = Numbers.ParseNullableDecimal(item.GetAttribute("bwTo"));
						if (num3.HasValue)
						{
							if (!(bodyWeight2 >= num3.GetValueOrDefault()))
							{
								continue;
							}
						}
						if (num4.HasValue)
						{
							if (!(bodyWeight2 <= num4.GetValueOrDefault()))
							{
								continue;
							}
						}
						return Numbers.ParseNullableDecimal(item.GetAttribute("weight"));
					}
					return null;
				}
			}
			return null;
		}

		public decimal[] GetWeightClasses(MeasureUnit unit, Sex? sex, Division division, CompetitionLevel? level)
		{
			return GetWeightClasses(unit, sex, division, level, allPossible: false);
		}

		/// <summary>
		/// An unknown unit gives an empty array. In normal mode a missing sex becomes Male and a
		/// missing division becomes Open, and the Classes array of the first matching table is
		/// returned. In allPossible mode, unspecified criteria do not exclude tables, and the
		/// classes of every matching table are merged without duplicates.
		/// </summary>
		public decimal[] GetWeightClasses(MeasureUnit unit, Sex? sex, Division division, CompetitionLevel? level, bool allPossible)
		{
			if (!m_WeightClasses.TryGetValue(unit, out var value))
			{
				return new decimal[0];
			}
			List<decimal> list = null;
			if (!allPossible)
			{
				if (!sex.HasValue)
				{
					sex = Sex.Male;
				}
				if (division == null)
				{
					division = Division.Open;
				}
			}
			else
			{
				list = new List<decimal>();
			}
			foreach (RulesWeightClassesItem item in value)
			{
				if (sex.HasValue && item.Sex.HasValue && item.Sex != sex)
				{
					continue;
				}
				// A table matches on division when one of its divisions has the same Category and
				// either has no SubDivision or the same SubDivision.
				if (division != null && item.Divisions.Length != 0)
				{
					bool flag = false;
					Division[] divisions = item.Divisions;
					foreach (Division division2 in divisions)
					{
						if (division.Category == division2.Category && (!division2.SubDivision.HasValue || division.SubDivision == division2.SubDivision))
						{
							flag = true;
							break;
						}
					}
					if (!flag)
					{
						continue;
					}
				}
				else if (!allPossible && division == null && item.Divisions.Length != 0)
				{
					continue;
				}
				// Levels match by equality. In normal mode a missing level skips any table
				// restricted to levels.
				if (level.HasValue && item.Levels.Length != 0)
				{
					bool flag2 = false;
					CompetitionLevel[] levels = item.Levels;
					foreach (CompetitionLevel competitionLevel in levels)
					{
						if (level == competitionLevel)
						{
							flag2 = true;
							break;
						}
					}
					if (!flag2)
					{
						continue;
					}
				}
				else if (!allPossible && !level.HasValue && item.Levels.Length != 0)
				{
					continue;
				}
				// If no table matches in normal mode, the loop ends and the empty array at the end
				// is returned.
				if (!allPossible)
				{
					return item.Classes;
				}
				decimal[] classes = item.Classes;
				foreach (decimal item2 in classes)
				{
					if (!list.Contains(item2))
					{
						list.Add(item2);
					}
				}
			}
			if (allPossible)
			{
				// Sorts by absolute value, and a negative entry precedes a positive one of equal
				// size. For example, -59, +120, -66, -120 becomes -59, -66, -120, +120.
				list.Sort(delegate(decimal wc1, decimal wc2)
				{
					if (Math.Abs(wc1) < Math.Abs(wc2))
					{
						return -1;
					}
					if (Math.Abs(wc1) > Math.Abs(wc2))
					{
						return 1;
					}
					if (wc1 < 0m && wc2 > 0m)
					{
						return -1;
					}
					return (wc1 > 0m && wc2 < 0m) ? 1 : 0;
				});
				return list.ToArray();
			}
			return new decimal[0];
		}

		/// <summary>
		/// Walks the classes in table order. An entry of -N matches a body weight of N or less, and
		/// +N matches a body weight above N. For example, with -59, -66, +66, a weight of 62 gives
		/// -66 and 70 gives +66. Null is returned when nothing fits, including for an empty table.
		/// </summary>
		public decimal? GetWeightClass(Sex? sex, Division division, CompetitionLevel? level, decimal bodyWeight, MeasureUnit unit)
		{
			decimal[] weightClasses = GetWeightClasses(unit, sex, division, level);
			foreach (decimal num in weightClasses)
			{
				if (num < 0m && bodyWeight <= Math.Abs(num))
				{
					return num;
				}
				if (num > 0m && bodyWeight > num)
				{
					return num;
				}
			}
			return null;
		}

		/// <summary>
		/// The division may be null when the age is unknown. GetWeightClasses then treats it as
		/// Open.
		/// </summary>
		public decimal? GetWeightClass(Sex? sex, SimpleDate birthDay, DivisionUsage usage, CompetitionLevel? level, decimal bodyWeight, MeasureUnit unit, DateTime? today)
		{
			Division division = GetDivision(birthDay, sex, usage, today);
			return GetWeightClass(sex, division, level, bodyWeight, unit);
		}

		/// <summary>
		/// The step is twice the weight of the first qualifying disc, one disc per side. For
		/// records any disc qualifies, and otherwise only discs that are not RecordsOnly qualify.
		/// The fallback is 2.5 kg converted to the unit.
		/// </summary>
		public decimal GetWeightMultiple(MeasureUnit unit, bool forRecords)
		{
			bool? allowHandicap = ((!forRecords) ? ((bool?)false) : default(bool?));
			RulesDiscItem[] items = m_Discs.GetItems(unit);
			foreach (RulesDiscItem rulesDiscItem in items)
			{
				if (!allowHandicap.HasValue || rulesDiscItem.RecordsOnly == allowHandicap.Value)
				{
					return rulesDiscItem.Weight.Convert(unit) * 2m;
				}
			}
			return StandardWeightValue.Convert(2.5m, MeasureUnit.Kilogram, unit);
		}

		/// <summary>
		/// Rounds up to a multiple of the step. For example, with a step of 2.5, 101 * 0.4 = 40.4,
		/// the ceiling is 41, and 41 / 0.4 = 102.5. A weight of exactly 100 returns 100, or 102.5
		/// when includeSelf is false.
		/// </summary>
		public decimal GetNearestWeightUp(decimal weight, MeasureUnit unit, bool forRecord, bool includeSelf)
		{
			decimal weightMultiple = GetWeightMultiple(unit, forRecord);
			decimal num = 1.0m / weightMultiple;
			decimal num2 = Math.Round(Math.Ceiling(weight * num) / num, 2);
			if (num2 == weight)
			{
				if (!includeSelf)
				{
					return num2 + weightMultiple;
				}
				return num2;
			}
			return num2;
		}

		/// <summary>
		/// Mirrors the upward rounding. For example, with a step of 2.5, 101 gives 100, and 100
		/// with includeSelf false gives 97.5.
		/// </summary>
		public decimal GetNearestWeightDown(decimal weight, MeasureUnit unit, bool forRecord, bool includeSelf)
		{
			decimal weightMultiple = GetWeightMultiple(unit, forRecord);
			decimal num = 1.0m / weightMultiple;
			decimal num2 = Math.Round(Math.Floor(weight * num) / num, 2);
			if (num2 == weight)
			{
				if (!includeSelf)
				{
					return num2 - weightMultiple;
				}
				return num2;
			}
			return num2;
		}

		/// <summary>
		/// An empty country uses the default tables, loaded once from the top-level
		/// performanceTables refId, and the result may be null. A named country is served from the
		/// cache, including a cached null. Otherwise its region node is tried, then the top-level
		/// node. Both the found tables and a miss are cached so the XML is read once per country.
		/// </summary>
		public IPerformanceTables GetPerformanceTables(string country)
		{
			XmlNode xmlNode = null;
			if (Strings.IsEmpty(country))
			{
				lock (m_PerformanceTablesLock)
				{
					if (!m_DefaultPerformaceTablesLoaded)
					{
						xmlNode = m_Node.SelectSingleNode("performanceTables");
						if (xmlNode != null)
						{
							string nodeValue = xmlNode.GetNodeValue<string>("@refId");
							if (!Strings.IsEmpty(nodeValue))
							{
								m_DefaultPerformaceTables = PerformanceTables.GetInstance(nodeValue);
							}
						}
						m_DefaultPerformaceTablesLoaded = true;
					}
				}
				return m_DefaultPerformaceTables;
			}
			IPerformanceTables value = null;
			lock (m_PerformanceTablesLock)
			{
				if (m_PerformanceTables.TryGetValue(country, out value))
				{
					return value;
				}
				xmlNode = GetRegionPerformanceTablesNode(country) ?? m_Node.SelectSingleNode("performanceTables");
				if (xmlNode != null)
				{
					string nodeValue = xmlNode.GetNodeValue<string>("@refId");
					if (!Strings.IsEmpty(nodeValue))
					{
						value = PerformanceTables.GetInstance(nodeValue);
						// The Add happens in the same lock as the failed TryGetValue, so two
						// threads cannot add the same key.
						m_PerformanceTables.Add(country, value);
						return value;
					}
				}
				m_PerformanceTables.Add(country, null);
			}
			return null;
		}

		/// <summary>
		/// Returns the performanceTables child of the first region whose country attribute equals
		/// the given string. A matching region without that child is passed over and the search
		/// continues.
		/// </summary>
		private XmlNode GetRegionPerformanceTablesNode(string country)
		{
			foreach (XmlNode region in m_Node.SelectNodes("region"))
			{
				XmlElement regionElement = region as XmlElement;
				if (regionElement != null && regionElement.HasAttribute("country") && regionElement.GetAttribute("country") == country)
				{
					XmlNode tablesNode = region.SelectSingleNode("performanceTables");
					if (tablesNode != null)
					{
						return tablesNode;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Builds the label without flags.
		/// </summary>
		public string GetCategory(Division division, DivisionUsage usage, decimal? weightClass, MeasureUnit? unit, Sex? sex)
		{
			return GetCategory(division, usage, weightClass, unit, sex, null);
		}

		/// <summary>
		/// The parts are joined with spaces, and a null part concatenates as empty text. The result
		/// is trimmed and passed to Strings.NormalizeWhitespaces. The unit defaults to the rules
		/// unit before it is formatted.
		/// </summary>
		public string GetCategory(Division division, DivisionUsage usage, decimal? weightClass, MeasureUnit? unit, Sex? sex, CompetitionFlags? flags)
		{
			string divisionName = m_Divisions.GetDivisionName(division, usage, shortcut: false, useYears: false, sex);
			string unitShortcut = MeasureHelper.FormatUnit(unit ?? m_WeightUnit);
			string weightClassString = GetWeightClassString(weightClass, unitShortcut);
			string flagsString = GetFlagsString(flags);
			return Strings.NormalizeWhitespaces((divisionName + " " + weightClassString + " " + flagsString).Trim());
		}

		public string GetCategory(SimpleDate birthDay, decimal? bodyWeight, MeasureUnit? unit, Sex? sex, DivisionUsage usage, CompetitionLevel? level)
		{
			return GetCategory(birthDay, bodyWeight, unit, sex, usage, level, DateTime.Today);
		}

		/// <summary>
		/// The division comes from the age, falling back to Open when the age or a matching
		/// division is missing. A weight class is computed only when a body weight is given, and
		/// that path derives the division again through GetDivision.
		/// </summary>
		public string GetCategory(SimpleDate birthDay, decimal? bodyWeight, MeasureUnit? unit, Sex? sex, DivisionUsage usage, CompetitionLevel? level, DateTime? today)
		{
			int? age = GetAge(birthDay, today);
			Division division = ((!age.HasValue) ? Division.Open : (m_Divisions.GetDivisionByAge(sex, age.Value, usage) ?? Division.Open));
			decimal? weightClass = ((!bodyWeight.HasValue) ? null : GetWeightClass(sex, birthDay, usage, level, bodyWeight.Value, unit ?? m_WeightUnit, today));
			return GetCategory(division, usage, weightClass, unit ?? m_WeightUnit, sex);
		}

		/// <summary>
		/// Uses the given division for both the weight-class lookup and the label.
		/// </summary>
		public string GetCategoryByDivision(Division division, DivisionUsage usage, decimal? bodyWeight, MeasureUnit? unit, Sex? sex, CompetitionLevel? level)
		{
			decimal? weightClass = ((!bodyWeight.HasValue) ? null : GetWeightClass(sex, division, level, bodyWeight.Value, unit ?? m_WeightUnit));
			return GetCategory(division, usage, weightClass, unit ?? m_WeightUnit, sex);
		}

		public string GetCategoryByWeightClass(SimpleDate birthDay, decimal? weightClass, MeasureUnit? unit, Sex? sex, DivisionUsage usage)
		{
			return GetCategoryByWeightClass(birthDay, weightClass, unit, sex, usage, DateTime.Today);
		}

		/// <summary>
		/// Takes the weight class as given and only derives the division. A null unit is formatted
		/// as the rules unit by GetCategory.
		/// </summary>
		public string GetCategoryByWeightClass(SimpleDate birthDay, decimal? weightClass, MeasureUnit? unit, Sex? sex, DivisionUsage usage, DateTime? today)
		{
			int? age = GetAge(birthDay, today);
			Division division = ((!age.HasValue) ? Division.Open : (m_Divisions.GetDivisionByAge(sex, age.Value, usage) ?? Division.Open));
			return GetCategory(division, usage, weightClass, unit, sex);
		}

		/// <summary>
		/// Null when the age is unknown. Otherwise the result is whatever the divisions lookup
		/// returns, which may also be null.
		/// </summary>
		public Division GetDivision(SimpleDate birthDay, Sex? sex, DivisionUsage usage, DateTime? today)
		{
			int? age = GetAge(birthDay, today);
			if (!age.HasValue)
			{
				return null;
			}
			return m_Divisions.GetDivisionByAge(sex, age.Value, usage);
		}

		public Division GetDivision(SimpleDate birthDay, Sex? sex, DivisionUsage usage)
		{
			return GetDivision(birthDay, sex, usage, DateTime.Today);
		}
	}
}
