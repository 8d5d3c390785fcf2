/*
 * Reads team classification settings from a rules node: how many lifters count, an ordered list of
 * classification values, whether places are split, and a table mapping a place to team points.
 * GetPoints walks that table in document order and uses the first item whose place range contains
 * the place, otherwise the default points.
 */
using System;
using System.Xml;
using Powerlifter.Properties;

namespace Powerlifter.Rules
{
	public sealed class RulesTeamClassification
	{
		/// <summary>
		/// Stays null when no lifters value is given, including when the node is missing.
		/// </summary>
		private int? m_Lifters;

		private TeamClassificationValue[] m_Order;

		private int m_DefaultPoints;

		private RulesTeamPointsItem[] m_PlacesPoints;

		private bool m_SplitPlace;

		public int? Lifters
		{
			get
			{
				return this.m_Lifters;
			}
		}

		public TeamClassificationValue[] Order
		{
			get
			{
				return this.m_Order;
			}
		}

		public int DefaultPoints
		{
			get
			{
				return this.m_DefaultPoints;
			}
		}

		public RulesTeamPointsItem[] PlacesPoints
		{
			get
			{
				return this.m_PlacesPoints;
			}
		}

		public bool SplitPlace
		{
			get
			{
				return this.m_SplitPlace;
			}
		}

		internal RulesTeamClassification(XmlNode node)
		{
			if (node != null)
			{
				XmlElement xe = (XmlElement)node;
				this.m_SplitPlace = node.GetNodeValue<bool>("@splitPlace", false, null);
				this.m_Lifters = Numbers.ParseNullableInt(node.GetNodeValue("lifters"));
				string orderValue = node.GetNodeValue("order");
				if (Strings.IsEmpty(orderValue))
				{
					this.m_Order = new TeamClassificationValue[0];
				}
				else
				{
					// Entries may be separated by commas or semicolons with spaces around them;
					// empty entries are dropped, so "a;;b" yields two values in that order.
					string[] arr = orderValue.Split(new char[2]
					{
						',',
						';'
					}, StringSplitOptions.RemoveEmptyEntries);
					this.m_Order = new TeamClassificationValue[arr.Length];
					for (int i = 0; i < arr.Length; i++)
					{
						this.m_Order[i] = Utils.ParseEnum<TeamClassificationValue>(arr[i].Trim());
					}
				}
				XmlElement xeChild = (XmlElement)node.SelectSingleNode("placesPoints");
				if (xeChild != null)
				{
					this.m_DefaultPoints = Numbers.ParseInt(xeChild.GetAttribute("default"), 0);
					XmlNodeList itemNodes = xeChild.SelectNodes("item");
					this.m_PlacesPoints = new RulesTeamPointsItem[itemNodes.Count];
					for (int j = 0; j < itemNodes.Count; j++)
					{
						this.m_PlacesPoints[j] = new RulesTeamPointsItem(itemNodes[j]);
					}
				}
				else
				{
					this.m_DefaultPoints = 0;
					this.m_PlacesPoints = new RulesTeamPointsItem[0];
				}
			}
			else
			{
				this.m_DefaultPoints = 0;
				this.m_PlacesPoints = new RulesTeamPointsItem[0];
				this.m_Order = new TeamClassificationValue[0];
				this.m_SplitPlace = false;
			}
		}

		/// <summary>
		/// Operator 1 adds the place and 2 subtracts it: an item with points 10-{place} gives 7 for
		/// place 3. A missing MinPlace or MaxPlace leaves that side open; an unmatched place gets
		/// DefaultPoints, 0 without a placesPoints element.
		/// </summary>
		public int GetPoints(int place)
		{
			RulesTeamPointsItem[] placesPoints = this.m_PlacesPoints;
			foreach (RulesTeamPointsItem item in placesPoints)
			{
				if ((!item.MinPlace.HasValue || !(item.MinPlace > place)) && (!item.MaxPlace.HasValue || !(item.MaxPlace < place)))
				{
					switch (item.Operator)
					{
					case 1:
						return item.Points + place;
					case 2:
						return item.Points - place;
					default:
						return item.Points;
					}
				}
			}
			return this.m_DefaultPoints;
		}
	}
}
