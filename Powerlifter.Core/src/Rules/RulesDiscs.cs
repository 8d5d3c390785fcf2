using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Xml;


namespace Powerlifter.Rules
{
	// Groups of items describing weights (bar weight, collars, discs) that are associated with one measure unit and rules meet standard.
	public sealed class RulesDiscItem
	{
		private StandardWeightValue m_Weight;
		public StandardWeightValue Weight
		{
			get { return m_Weight; }
		}

		private Color? m_Color;
		public Color? Color
		{
			get { return m_Color; }
		}

		private bool m_RecordsOnly;
		public bool RecordsOnly
		{
			get { return m_RecordsOnly; }
		}

		private StandardWeightValue m_Limit;
		public StandardWeightValue Limit
		{
			get { return m_Limit; }
		}

		internal RulesDiscItem(decimal weight, MeasureUnit unit, Color? color, bool recordsOnly, decimal? limit)
		{
			m_Weight = new StandardWeightValue(weight, unit);
			m_Color = color;
			m_RecordsOnly = recordsOnly;
			m_Limit = limit.HasValue ? new StandardWeightValue(limit.Value, unit) : null;
		}

		internal RulesDiscItem(XmlNode node, MeasureUnit defaultUnit)
		{
			var el = (XmlElement)node;

			m_Weight = StandardWeightValue.Parse(el.GetAttribute("weight"), defaultUnit);

			var sColor = el.GetAttribute("color");
			if (!Strings.IsEmpty(sColor))
			{
				m_Color = Utils.ParseColor(sColor);
			}

			m_RecordsOnly = XmlUtils.GetValueFromXml(el.GetAttribute("recordsOnly"), false);

			m_Limit = StandardWeightValue.Parse(el.GetAttribute("limit"), defaultUnit);
		}
	}


	// Complete collection of items:
	// - all measure unit groups of discs and their properties - normal disc, collar and color;
	// - collection of items by measure unit, ordered by the measured weight.
	// This is read-only collection, the content of it is initialized in constructor.
	public sealed class RulesDiscs
	{
		// dictionary of measure units, each unit is associated with dictionary of bar and discs definitions
		private Dictionary<MeasureUnit, Dictionary<decimal, RulesDiscItem>> m_Items;
		
		// dictionary of measure units, each unit is associated with items, ordered by measured weight
		private Dictionary<MeasureUnit, RulesDiscItem[]> m_ItemsAll;

		// dictionary of measure units that have least bar or disc weight, or least standard weight
		// this is used for quick comparison of weights - if the discs weight on the bar is too low then switching to next weight does not make sense
		private Dictionary<MeasureUnit, decimal> m_MinWeights;

		// items, ordered by the measured weight
		public RulesDiscItem[] this[MeasureUnit unit] { get { return GetItems(unit); } }

		internal RulesDiscs(XmlNode node, MeasureUnit defaultUnit)
		{
			m_Items = new Dictionary<MeasureUnit, Dictionary<decimal, RulesDiscItem>>();
			m_ItemsAll = new Dictionary<MeasureUnit, RulesDiscItem[]>();
			m_MinWeights = new Dictionary<MeasureUnit, decimal>();

			if (node != null) // all items are in <discs>
			{
				MeasureUnit[] standardUnits = MeasureHelper.GetUnits(MeasureGroup.Weight);

				foreach (XmlNode subNode in node.SelectNodes("item"))
				{
					var item = new RulesDiscItem(subNode, defaultUnit);

					Dictionary<decimal, RulesDiscItem> unitItems;
					if (!m_Items.TryGetValue(item.Weight.Unit, out unitItems))
					{
						unitItems = new Dictionary<decimal, RulesDiscItem>();
						m_Items.Add(item.Weight.Unit, unitItems);
					}
					unitItems.Add(item.Weight.Value, item);
				} // m_Items contains the definitions

				if (m_Items.Count < standardUnits.Length) // not all standard units are defined by rules meet - they will be calculated
				{
					Dictionary<decimal, RulesDiscItem> itemsDefault;
					if (!m_Items.TryGetValue(defaultUnit, out itemsDefault))
					{
						itemsDefault = new Dictionary<decimal, RulesDiscItem>();
					}

					foreach (var stdUnit in standardUnits)
					{
						if (!m_Items.ContainsKey(stdUnit))
						{
							var items = new Dictionary<decimal, RulesDiscItem>();
							m_Items.Add(stdUnit, items);
							foreach (var item1 in itemsDefault.Values)
							{
								var w = item1.Weight.Convert(stdUnit);
								if (!items.ContainsKey(w)) // if rounding makes conflicts (like 0.5 kg and 1 lb = 0.454 kg) then use first defined item (0.5 kg)
								{
									items.Add(w, item1);
								}
							}
						}
					}
				} // m_Items contains all standard units

				// The weight definitions are taken as unordered collection of values of dictionary m_Items[unit]. Use this now (order it) and fill it to m_ItemsAll.
				foreach (var unit in standardUnits) 
				{
					var unitItems = m_Items[unit].Values;

					var unitItemsSorted = new RulesDiscItem[unitItems.Count];
					if (unitItems.Count > 0)
					{
						unitItems.CopyTo(unitItemsSorted, 0);
						Array.Sort(unitItemsSorted,
							(d1, d2) =>
							{
								if (d1 == d2) return 0;
								var w1 = d1.Weight.Convert(unit);
								var w2 = d2.Weight.Convert(unit);
								if (w1 < w2) return -1;
								if (w1 > w2) return 1;
								return 0;
							});

						var minWeight = unitItemsSorted[0].Weight.Convert(unit);
						m_MinWeights.Add(unit, minWeight);
					}

					m_ItemsAll.Add(unit, unitItemsSorted);
				}
				// m_Items and m_ItemsAll are filled now
			}
		}


		public bool HasDefinition(decimal weight, MeasureUnit unit)
		{
			Dictionary<decimal, RulesDiscItem> unitItems;
			if (!m_Items.TryGetValue(unit, out unitItems))
				return false;

			return unitItems.ContainsKey(weight);
		}

		public RulesDiscItem GetDefinition(decimal weight, MeasureUnit unit)
		{
			Dictionary<decimal, RulesDiscItem> unitItems;
			if (!m_Items.TryGetValue(unit, out unitItems))
				return null;

			RulesDiscItem item;
			if (unitItems.TryGetValue(weight, out item))
				return item;

			return null;
		}

		public RulesDiscItem[] GetItems(MeasureUnit unit)
		{
			return GetItems(unit, null);
		}

		public RulesDiscItem[] GetItems(MeasureUnit unit, bool? recordsOnly)
		{
			RulesDiscItem[] items;
			if (!m_ItemsAll.TryGetValue(unit, out items))
				return MeasureValue.IsWeight(unit) ? new RulesDiscItem[0] : null;

			if (!recordsOnly.HasValue)
				return items;

			var selItems = new List<RulesDiscItem>();
			foreach (var item in items)
			{
				if (!recordsOnly.HasValue || (item.RecordsOnly == recordsOnly.Value))
					selItems.Add(item);
			}
			return selItems.ToArray();
		}

		public decimal GetMinWeight(MeasureUnit unit)
		{
			decimal minWeight;

			if (!m_MinWeights.TryGetValue(unit, out minWeight))
				return 0;

			return minWeight;
		}
	}
}
