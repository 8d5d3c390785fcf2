using System;
using System.Collections.Generic;
using System.Xml;
using Powerlifter.Types;
using System.Drawing;

namespace Powerlifter.Rules
{
  /// <summary>
  /// Encapsulates values for a Definition of a rules bar for a sex or competition
  /// </summary>
  public sealed class RulesBarItem
  {
    private StandardWeightValue m_Weight;
    private Color? m_Color;

    public StandardWeightValue Weight { get { return m_Weight; } }
    public Color? Color { get { return m_Color; } }

    /// <summary>
    /// Creates an RulesBarItem instance with specific values
    /// </summary>
    internal RulesBarItem(decimal weight, MeasureUnit unit, Color? color)
    {
      m_Weight = new StandardWeightValue(weight, unit);
      m_Color = color;
    }

    /// <summary>
    /// Creates the RulesBarItem instance by diserialization of the DOM node
    /// </summary>
    internal RulesBarItem(XmlNode node, MeasureUnit defaultUnit)
    {
      XmlElement element = (XmlElement)node;
      m_Weight = StandardWeightValue.Parse(element.InnerText, defaultUnit);
      string attribute = element.GetAttribute("color");
      if (!Strings.IsEmpty(attribute)) m_Color = Utils.ParseColor(attribute);
    }
  }

  /// <summary>
  /// Encapsulates values for a bar of a rules set for a given sex
  /// </summary>
  public sealed class RulesBars
  {
    private static readonly RulesBarItem m_Default = new RulesBarItem(20, MeasureUnit.Kilogram, null);

    private bool m_DividedBySex;
    private StandardWeightValue m_Collar;
    private StandardWeightValue m_LimitPerMen;
    private StandardWeightValue m_LimitPerWomen;
    private StandardWeightValue m_LimitPerKids;

    private Dictionary<int, RulesBarItem> m_Items;

    public bool DividedBySex { get { return m_DividedBySex; } }
    public StandardWeightValue Collar { get { return m_Collar; } }
    public StandardWeightValue LimitPerMen { get { return m_LimitPerMen; } }
    public StandardWeightValue LimitPerWomen { get { return m_LimitPerWomen; } }
    public StandardWeightValue LimitPerKids { get { return m_LimitPerKids; } }
    public bool DividedByEvent { get { return !m_DividedBySex; } }

    public RulesBarItem this[Exercise ex] {
      get { return GetDefinition(ex); }
    }
    public RulesBarItem this[Sex sex] {
      get { return GetDefinition(sex, null); }
    }

    /// <summary>
    /// Creates the RulesBars instance by diserialization of the DOM node
    /// </summary>
    internal RulesBars(XmlNode node, MeasureUnit defaultUnit)
    {
      m_Collar = new StandardWeightValue(2.5M, MeasureUnit.Kilogram);
      m_Items = new Dictionary<int, RulesBarItem>();
      if (node != null)
      {
        XmlElement el = (XmlElement)node;
        m_DividedBySex = String.Compare(el.GetAttribute("dividedBy"), nameof(Sex), true) == 0;
        m_Collar = StandardWeightValue.Parse(el.GetAttribute("collar"), defaultUnit);
        m_LimitPerMen = StandardWeightValue.Parse(el.GetAttribute("limitPerMen"), defaultUnit);
        m_LimitPerWomen = StandardWeightValue.Parse(el.GetAttribute("limitPerWomen"), defaultUnit);
        m_LimitPerKids = StandardWeightValue.Parse(el.GetAttribute("limitPerKids"), defaultUnit);

        foreach (XmlNode child in node.ChildNodes)
        {
          // skip innner texts
          if (child.NodeType != XmlNodeType.Element) continue;
          
          // get key (Sex or Exercise)
          int key;
          if (m_DividedBySex)
          {
            // Sex dependent kits
            if(String.Compare(child.LocalName, "youth", true) == 0 || String.Compare(child.LocalName, "youths", true) == 0)
              key = (int)Sex.SubJuniors;
            else if(String.Compare(child.LocalName, "children", true) == 0 || String.Compare(child.LocalName, "kids", true) == 0)
              key = (int)Sex.Children;
            else
              key = (int)Enum.Parse(typeof(Sex), child.LocalName, true);
          }
          else
          {
            // Event dependent kits
            key = (int)Enum.Parse(typeof(Exercise), child.LocalName, true);
          }

          RulesBarItem item = new RulesBarItem(child, defaultUnit);
          m_Items.Add(key, item);
        }
      }
    }

    /// <summary>
    /// Gets a Bar definitions for a given key (Sex or Exercise typecasted to an integer)
    /// </summary>
    public RulesBarItem GetDefinition(int? key)
    {
      if (key == null) return m_Default;
      
      RulesBarItem result;
      if (m_Items.TryGetValue(key.Value, out result)) return result ?? m_Default;
      
      return m_Default;
    }

    /// <summary>
    /// Gets a Bar definitions for an exercise
    /// </summary>
    public RulesBarItem GetDefinition(Exercise? ex)
    {
      return GetDefinition((int?)ex);
    }

    /// <summary>
    /// Gets a Bar definitions for a sex
    /// </summary>
    public RulesBarItem GetDefinition(Sex? sex, Division division)
    {
      RulesBarItem weight = null;
      if (division != null && division.Category == DivisionCategory.SubJuniors)
      {
        m_Items.TryGetValue((int)Sex.SubJuniors, out weight);
      }
      if (weight == null) weight = GetDefinition((int?)sex);
      return weight;
    }

    /// <summary>
    /// Gets a weight for a given key (Sex or Exercise typecasted to an integer)
    /// </summary>
    public StandardWeightValue GetWeight(int? key)
    {
      return GetDefinition(key).Weight;
    }

    /// <summary>
    /// Gets a weight for an exercise
    /// </summary>
    public StandardWeightValue GetWeight(Exercise? ex)
    {
      return GetDefinition(ex).Weight;
    }

    /// <summary>
    /// Gets a weight for a sex
    /// </summary>
    public StandardWeightValue GetWeight(Sex? sex, Division division)
    {
      return GetDefinition(sex, division).Weight;
    }
  }
}
