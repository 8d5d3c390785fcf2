/*
 * Reads a contingent's lifter-count limits from the "lifters" child element of a rules XML node
 * into read-only values.
 */
using System.Xml;

namespace Powerlifter.Rules
{
    public sealed class RulesContingents
    {

        private int m_MinLifters;
        private int m_MaxLifters;
        private int m_CalculatedLifters;
        private bool m_CalculatedByEvents;

        public int MinLifters => m_MinLifters;
        public int MaxLifters => m_MaxLifters;

        public int CalculatedLifters => m_CalculatedLifters;
        public bool CalculatedByEvents => m_CalculatedByEvents;

        internal RulesContingents(XmlNode node)
        {
            // A null node or a missing "lifters" element leaves every count at zero and
            // CalculatedByEvents false.
            if (node == null) return;
            var xe = (XmlElement)node.SelectSingleNode("lifters");
            if (xe != null)
            {
                m_MinLifters = Numbers.ParseInt(xe.GetAttribute("min"), 0);
                m_MaxLifters = Numbers.ParseInt(xe.GetAttribute("max"), 0);
                m_CalculatedLifters = Numbers.ParseInt(xe.GetAttribute("calculated"), 0);
                // The "@" path reads byEvents as an attribute of the lifters element, not as a
                // child element.
                m_CalculatedByEvents = XmlUtils.GetNodeValue<bool>(xe, "@byEvents");
            }
        }

    }

}
