/*
 * Builds read-only rule settings from XML nodes: weight-class sets, the order of criteria for
 * category classification, and record options. Weight-class items read sex, unit, divisions,
 * levels and limits from attributes. List attributes are split on commas or semicolons, each entry
 * is trimmed, and empty entries are skipped. Convert yields the same set expressed in another unit
 * with rounded limits. Missing nodes or list attributes give empty arrays or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Powerlifter.Types;
using System.Xml;

namespace Powerlifter.Rules
{
    /// <summary>
    /// One weight-class set tied to a sex, divisions and competition levels. An empty Divisions or
    /// Levels array means the attribute was absent or blank.
    /// </summary>
    public sealed class RulesWeightClassesItem
    {
        private Sex? m_Sex;
        private Division[] m_Divisions;
        private CompetitionLevel[] m_Levels;
        private MeasureUnit m_Unit;
        private decimal[] m_Classes;

        public Sex? Sex
        {
            get { return m_Sex; }
        }

        public Division[] Divisions
        {
            get { return m_Divisions; }
        }

        public CompetitionLevel[] Levels
        {
            get { return m_Levels; }
        }

        public MeasureUnit Unit
        {
            get { return m_Unit; }
        }

        public decimal[] Classes
        {
            get { return m_Classes; }
        }

        private RulesWeightClassesItem()
        { }

        /// <summary>
        /// The node must be an XmlElement, because the cast throws otherwise.
        /// </summary>
        internal RulesWeightClassesItem(XmlNode node, MeasureUnit defaultUnit)
        {
            var element = (XmlElement)node;

            m_Sex = Utils.ParseNullableEnum<Sex?>(element.GetAttribute("sex"));
            // When ParseUnit yields null, the unit passed in by the caller is used.
            m_Unit = MeasureHelper.ParseUnit( element.GetAttribute("unit") ) ?? defaultUnit;

            var divisions = new List<Division>();
            var div_str = element.GetAttribute("divisions");
            if (!Strings.IsEmpty(div_str))
            {
                // Empty entries, such as those left by doubled separators or a trailing comma, are
                // dropped before parsing.
                foreach (var s in div_str.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var d = Division.FromString(s.Trim());
                    divisions.Add(d);
                }
            }
            m_Divisions = divisions.ToArray();

            var levels = new List<CompetitionLevel>();
            var lvl_str = element.GetAttribute("levels");
            if (!Strings.IsEmpty(lvl_str))
            {
                foreach (var s in lvl_str.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var l = Utils.ChangeType<CompetitionLevel>(s.Trim());
                    levels.Add(l);
                }
            }
            m_Levels = levels.ToArray();

            // Class limits keep the order they have in the attribute. An absent or empty attribute
            // gives an empty array.
            var cls = element.GetAttribute("classes");
            if (Strings.IsEmpty(cls))
                m_Classes = new decimal[0];
            else
            {
                var strs = cls.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                m_Classes = new decimal[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                    m_Classes[i] = Numbers.ParseDecimal(strs[i].Trim());
            }
        }

        /// <summary>
        /// Returns this same instance when the unit already matches, so callers must not assume
        /// they get a new object.
        /// </summary>
        internal RulesWeightClassesItem Convert(MeasureUnit targetUnit)
        {
            if (targetUnit == m_Unit)
                return this;

            var res = new RulesWeightClassesItem();
            res.m_Sex = m_Sex;
            // The divisions and levels arrays are shared with the source item, not copied.
            res.m_Divisions = m_Divisions;
            res.m_Levels = m_Levels;
            res.m_Unit = targetUnit;

            res.m_Classes = new decimal[m_Classes.Length];
            // Converted limits are rounded to steps of 0.25 in pounds and 0.5 in any other unit.
            var roundTo = targetUnit == MeasureUnit.Pound ? 0.25M : 0.5M;

            for (int i = 0; i < m_Classes.Length; i++)
            {
                var w = m_Classes[i];
                // Negative limits use RoundingMode.Down, and zero or positive ones use
                // RoundingMode.Up.
                var v = MeasureValue.Round(MeasureValue.Convert(w, m_Unit, targetUnit), roundTo, w < 0M ? RoundingMode.Down : RoundingMode.Up);
                res.m_Classes[i] = v;
            }

            return res;
        }
    }

    /// <summary>
    /// Holds whether places are split and the ordered list of classification criteria.
    /// UseBodyWeight and UseBodyWeight2 report whether that list contains each criterion.
    /// </summary>
    public sealed class RulesCategoryClassification
    {
        private bool m_SplitPlace;
        private CategoryClassificationValue[] m_Order;

        public bool SplitPlace
        {
            get { return m_SplitPlace; }
        }

        public CategoryClassificationValue[] Order
        {
            get { return m_Order; }
        }

        public bool UseBodyWeight
        {
            get { return m_Order.Contains(CategoryClassificationValue.BodyWeight); }
        }

        public bool UseBodyWeight2
        {
            get { return m_Order.Contains(CategoryClassificationValue.BodyWeight2); }
        }

        internal RulesCategoryClassification(XmlNode node)
        {
            // A missing node gives no split place and an empty order.
            if (node == null)
            {
                m_SplitPlace = false;
                m_Order = new CategoryClassificationValue[0];
                return;
            }

            m_SplitPlace = XmlUtils.GetNodeValue<bool>(node, "@splitPlace", false);

            // If the node has child elements, the order is read from its order child; otherwise it
            // comes from the node's own text.
            var hasElements = XmlUtils.HasElements(node);

            var order_str = XmlUtils.GetNodeValue(node, hasElements ? "order" : ".");

            if (Strings.IsEmpty(order_str))
            {
                m_Order = new CategoryClassificationValue[0];
                return;
            }

            // The order keeps the sequence of the text, and each trimmed entry is parsed as a
            // CategoryClassificationValue.
            var strs = order_str.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            m_Order = new CategoryClassificationValue[strs.Length];
            for (int i = 0; i < strs.Length; i++)
                m_Order[i] = Utils.ParseEnum<CategoryClassificationValue>(strs[i].Trim());
        }
    }

    public sealed class RulesRecords
    {
        private bool m_NearestLowerAsBest;

        public bool NearestLowerAsBest
        {
            get { return m_NearestLowerAsBest; }
        }

        internal RulesRecords(XmlNode node)
        {
            m_NearestLowerAsBest = false;

            // A null node or a missing attribute leaves the flag false.
            if (node != null)
                m_NearestLowerAsBest = XmlUtils.GetNodeValue<bool>(node, "@nearestLowerAsBest", false);
        }
    }
}
