using System;
using System.Xml;

namespace Powerlifter.Rules {

    /// <summary>
    /// Popisuje dodatky k Pravidlům
    /// </summary>
    public sealed class RulesChanges : IComparable<RulesChanges>
    {

        /// <summary>
        /// Kniha pravidel
        /// </summary>
        private RulesBook m_Book;
        /// <summary>
        /// XML uzel těchto dodatků
        /// </summary>
        internal XmlNode m_Node;
        /// <summary>
        /// Definice k těmto dodatkům
        /// </summary>
        private RulesDefinition m_Definition;
        /// <summary>
        /// Počáteční platnost těchto dodatků
        /// </summary>
        private DateTime? m_ValidFrom;
        /// <summary>
        /// Koncová platnost těchto dodatků
        /// </summary>
        private DateTime? m_ValidTo;

        /// <summary>
        /// Počáteční platnost těchto dodatků
        /// </summary>
        public DateTime? ValidFrom => m_ValidFrom;

        /// <summary>
        /// Koncová platnost těchto dodatků
        /// </summary>
        public DateTime? ValidTo => m_ValidTo;

        /// <summary>
        /// Definice k těmto dodatkům
        /// </summary>
        public RulesDefinition Definition
        {
            get
            {
                // Builds the definition once on first use, and the lock keeps two callers from
                // each creating one. m_Lock is set by its field initializer, so it exists before
                // any getter runs.
                lock (m_Lock)
                    if (m_Definition == null)
                        m_Definition = new RulesDefinition(m_Node);
                return m_Definition;
            }
        }
        /// <summary>
        /// Objekt pro thread-safe
        /// </summary>
        private object m_Lock = new object();

        /// <summary>
        /// Vytvoří instanci třídy <see cref="RulesChanges" />, the parent is <paramref name="book" />
        /// </summary>
        internal RulesChanges(RulesBook book, XmlNode node)
        {
            m_Book = book;
            m_Node = node;
            // Throws InvalidCastException if the node is not an element. Both bounds are read as
            // yyyy-MM-dd attributes.
            var xn = (XmlElement)node;
            m_ValidFrom = Dates.Parse(xn.GetAttribute("validFrom"), "yyyy-MM-dd");
            m_ValidTo = Dates.Parse(xn.GetAttribute("validTo"), "yyyy-MM-dd");
        }

        /// <summary>
        /// Je-li na požadované datum platné
        /// </summary>
        public bool IsValid(DateTime today)
        {
            // Both bounds are inclusive, and only the date part of today is compared. A null bound
            // leaves that side open.
            if (m_ValidFrom != null && m_ValidFrom > today.Date) return false;
            if (m_ValidTo != null && m_ValidTo < today.Date) return false;
            return true;
        }

        /// <summary>
        /// Porovnání <see cref="RulesChanges" />
        /// </summary>
        public int CompareTo(RulesChanges other)
        {

            // The same reference compares equal, and any instance sorts after null.
            if (this == other) return 0;
            if (other == null) return +1;

            // The main key is the start date, or the end date when there is no start. An entry
            // with neither sorts first.
            var dat = m_ValidFrom ?? m_ValidTo;
            var dao = other.m_ValidFrom ?? other.m_ValidTo;

            if (dat != null || dao != null)
            {
                if (dat == null && dao != null) return -1;
                if (dat != null && dao == null) return +1;
                if (dat < dao) return -1;
                if (dat > dao) return +1;
            }

            if (m_ValidFrom != null || other.m_ValidFrom != null)
            {
                if (m_ValidFrom == null && other.m_ValidFrom != null) return -1;
                if (m_ValidFrom != null && other.m_ValidFrom == null) return +1;
                if (m_ValidFrom < other.m_ValidFrom) return -1;
                if (m_ValidFrom > other.m_ValidFrom) return +1;
            }

            // The end date is compared in reverse: an earlier end sorts later, and a missing end
            // sorts after any given end.
            if (m_ValidTo != null || other.m_ValidTo != null)
            {
                if (m_ValidTo == null && other.m_ValidTo != null) return +1;
                if (m_ValidTo != null && other.m_ValidTo == null) return -1;
                if (m_ValidTo < other.m_ValidTo) return +1;
                if (m_ValidTo > other.m_ValidTo) return -1;
            }

            return 0;

        }

    }

}
