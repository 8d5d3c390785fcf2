using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Powerlifter.Rules
{

    public sealed class RulesBook : IRules
    {

        #region Attributes

        /// <summary>
        /// Defaultní kniha pravidel
        /// </summary>
        private static readonly RulesBook m_Default;
        /// <summary>
        /// Nastavené knihy pravidel
        /// </summary>
        private static readonly Dictionary<RulesType, IRules> m_Rules = new Dictionary<RulesType, IRules>();
        /// <summary>
        /// Objekt pro zajištění thread-safe u <see cref="m_Rules" />
        /// </summary>
        private static readonly object m_RulesLock = new object();
        /// <summary>
        /// Kniha pravidel
        /// </summary>
        public XmlDocument m_Book;
        /// <summary>
        /// Definice aktuálních pravidel
        /// </summary>
        private XmlNode m_Current;
        /// <summary>
        /// Definice aktuálních pravidel
        /// </summary>
        private RulesDefinition m_Definition;
        /// <summary>
        /// Dodatky k aktuálním pravidlům
        /// </summary>
        private List<RulesChanges> m_Changes;
        /// <summary>
        /// Dodatky k aktuálním pravidlům
        /// </summary>
        private RulesChanges[] m_Changes_Array;

        #endregion


        #region Public

        /// <summary>
        /// Defaultní kniha pravidel
        /// </summary>
        public static IRules Default => m_Default;

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>International Powerlifting Federation</para>
        /// </summary>
        public static IRules IPF => GetInstance(RulesType.IPF);

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>Global Powerlifting Committee</para>
        /// </summary>
        public static IRules GPC => GetInstance(RulesType.GPC);

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>World Powerlifting Congress</para>
        /// </summary>
        public static IRules WPC => GetInstance(RulesType.WPC);

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>World Powerlifting Federation</para>
        /// </summary>
        public static IRules WPF => GetInstance(RulesType.WPF);

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>World United Amateur Powerlifting Union</para>
        /// </summary>
        public static IRules WUAP => GetInstance(RulesType.WUAP);

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>International Powerlifting Council</para>
        /// </summary>
        public static IRules IPC => GetInstance(RulesType.IPC);

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>International Raw Powerlifting Federation</para>
        /// </summary>
        public static IRules IRP => GetInstance(RulesType.IRP);

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>The International Weightlifting Federation</para>
        /// </summary>
        public static IRules IWF => GetInstance(RulesType.IWF);

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>International Association of Athletics Federations</para>
        /// </summary>
        public static IRules IAAF => GetInstance(RulesType.IAAF);

        /// <summary>
        /// Pravidla podle požadované federace
        /// <para>The International Pole Sports Federation</para>
        /// </summary>
        public static IRules IPSF => GetInstance(RulesType.IPSF);

        static RulesBook()
        {
            m_Default = new RulesBook();
        }

        /// <summary>
        /// Vytvoří instanci třídy <see cref="RulesBook" /> a prostřednictvím vstupního parametru <paramref name="type" />
        /// nahraje data otisknutá pravidel daného typu federace z interního, lokálního úložiště. Požadovaná instance je
        /// chráněna proti změnám - pro každý typ pravidel je vytvořena přesně jedna instance.
        /// </summary>
        /// <param name="type">Typ pravidel</param>
        /// <returns>Objekt požadovaných pravidel</returns>
        public static IRules GetInstance(RulesType type)
        {

            IRules ret = null;

            lock (m_RulesLock)
                if (!m_Rules.TryGetValue(type, out ret))
                    m_Rules.Add(type, ret = new RulesBook(type.ToString()));

            return ret;

        }

        /// <summary>
        /// Defaultní pravidla podle toho, o kterou soutěž se jedná
        /// </summary>
        /// <param name="competitionType">Typ soutěže</param>
        public static RulesType GetDefaultRules(CompetitionType competitionType)
        {
            if (competitionType == CompetitionType.PoleDance) return RulesType.IPSF;
            if (competitionType == CompetitionType.Athletics) return RulesType.IAAF;
            if (competitionType == CompetitionType.Weightlifting) return RulesType.IWF;
            else return RulesType.IPF;
        }

        /// <summary>
        /// Aktuální (nejaktualizovanější verze) definice pravidel v požadované federaci
        /// </summary>
        public static IRulesDefinition GetDefinition(RulesType? rulesType, CompetitionType? competitionType, DateTime? today)
        {
            var rules = rulesType.HasValue ? GetInstance(rulesType.Value) :
                        competitionType == CompetitionType.PoleDance ? IPSF :
                        competitionType == CompetitionType.Athletics ? IAAF :
                        competitionType == CompetitionType.Weightlifting ? IWF : Default;
            return rules.GetDefinition(today);
        }

        /// <summary>
        /// Stringový název pravidel
        /// </summary>
        public static string GetName(RulesType? rulesType)
        {
            if (rulesType == null) return Powerlifter.Properties.Messages.Custom.ToLower();
            else if (rulesType == RulesType.GPC_FCST_SAST) return "FČST + SAST";
            else if (rulesType == RulesType.IWF_CSV) return "ČSV";
            else if (rulesType == RulesType.IWF_SZV) return "SZV";
            else if (rulesType == RulesType.IPF_FPF) return "FPF";
            else if (rulesType == RulesType.WPF) return "WPF/EPC";
            else if (rulesType == RulesType.WRPF) return "WRPF/WEPF";
            else if (rulesType == RulesType.IAAF_CAS) return "ČAS";
            else return rulesType.ToString().ToUpper();
        }

        /// <summary>
        /// Není-li null, je to řetězec identifikující tyto konkrétní pravidla
        /// </summary>
        public string ID => m_Book.DocumentElement.GetAttribute("id");
        /// <summary>
        /// Není-li null, je to řetězec identifikující předlohu, z níž tyto pravidla vychází
        /// </summary>
        public string BasedOnID => m_Book.DocumentElement.GetAttribute("basedOnId");

        /// <summary>
        /// Definice aktuálních pravidel
        /// </summary>
        public IRulesDefinition Latest => GetDefinition(null);

        /// <summary>
        /// Dodatky k aktuálním pravidlům
        /// </summary>
        public RulesChanges[] Changes
        {
            get
            {
                if (m_Changes_Array == null || m_Changes_Array.Length != m_Changes.Count)
                    m_Changes_Array = m_Changes.ToArray();
                return m_Changes_Array;
            }
        }

        /// <summary>
        /// Vychozí pravidla
        /// </summary>
        public RulesBook()
        {
            this.Load(typeof(RulesBook), "Books.Default.xml");
        }

        /// <summary>
        /// Vytvoří instanci třídy <see cref="RulesBook" />, zdrojem dat bude interně lokální soubor
        /// </summary>
        internal RulesBook(string bookName)
        {
            this.Load(typeof(RulesBook), "Books." + bookName + ".xml");
        }

        /// <summary>
        /// Vrátí definici pravidel platnou k požadovanému časovému okamžiku
        /// </summary>
        public IRulesDefinition GetDefinition(DateTime? today)
        {

            if (today == null) return m_Definition;

            RulesChanges last = null;
            for (int i = m_Changes.Count - 1; i >= 0; i--)
            {

                var change = m_Changes[i];
                if (!change.IsValid(today.Value))
                {
                    if (last != null) return last.Definition;
                    continue;
                }

                if (change.ValidFrom != null && change.ValidTo != null) return change.Definition;
                last = change;

            }

            return last?.Definition ?? m_Definition;

        }

        /// <summary>
        /// Načte a případně doplní data z knihy pravidel podle vstupních parametrů
        /// </summary>
        private void Prepare()
        {

            var current = m_Book.DocumentElement.SelectSingleNode("current");
            if (current == null)
            {
                current = m_Book.CreateElement("current");
                m_Book.DocumentElement.AppendChild(current);
            }

            foreach (XmlNode n in m_Book.DocumentElement.SelectNodes("changes"))
            {
                var ch = new RulesChanges(this, n);
                m_Changes.Add(ch);
            }
            m_Changes.Sort();

            for (int i = m_Changes.Count - 1; i >= 0; i--)
            {
                var root = m_Changes[i].m_Node;
                var last = i == m_Changes.Count - 1 ? current : m_Changes[i + 1].m_Node;
                Extend(root, last);
            }

            var baseID = XmlUtils.GetNodeValue<string>(m_Book.DocumentElement, "@basedOnId");
            if (baseID != null)
            {

                var typeBase = Utils.ChangeType<RulesType>(baseID);
                var rulesBase = (RulesBook)GetInstance(typeBase);

                var currentBase = current.CloneNode(true);
                Extend(current, rulesBase.m_Current);

                var m_Changes_Array = m_Changes.ToArray();
                var handledChanges = new List<RulesChanges>();

                var m_Changes_Array_CurrBase = new List<XmlNode>();
                foreach (var change in m_Changes_Array)
                    m_Changes_Array_CurrBase.Add(change.m_Node.CloneNode(true));

                foreach (var baseChange in rulesBase.m_Changes)
                {

                    var unmergedBaseChange = true;

                    foreach (var rulesChange in m_Changes_Array)
                    {

                        if (baseChange.ValidFrom == rulesChange.ValidFrom && baseChange.ValidTo == rulesChange.ValidTo)
                        {
                            Extend(rulesChange.m_Node, baseChange.m_Node);
                            handledChanges.Add(rulesChange);
                            unmergedBaseChange = false;
                            break;
                        }

                    }

                    if (unmergedBaseChange)
                    {

                        var date = (baseChange.ValidFrom ?? baseChange.ValidTo);
                        XmlNode before = null, unmergedChange = null;
                        int beforeIndex = -1;

                        if (date != null)
                        {
                            for (int i = 0; i < m_Changes_Array.Length; i++)
                            {
                                if (m_Changes_Array[i].IsValid(date.Value))
                                {
                                    before = m_Changes_Array_CurrBase[i];
                                    beforeIndex = i;
                                    break;
                                }
                            }
                        }

                        if (before == null)
                        {
                            before = currentBase;
                            unmergedChange = m_Book.CreateElement("changes");
                            XmlUtils.MoveChildNodes(before.CloneNode(true), unmergedChange);
                        }
                        else
                        {
                            unmergedChange = before.CloneNode(true);
                        }
                        XmlUtils.CopyAttributes(baseChange.m_Node, unmergedChange, true);

                        before = beforeIndex >= 0 ? m_Changes_Array[beforeIndex].m_Node : current;
                        m_Book.DocumentElement.InsertAfter(unmergedChange, before);
                        Extend(unmergedChange, baseChange.m_Node);

                        m_Changes.Add(new RulesChanges(this, unmergedChange));

                    }

                }

                foreach (var rulesChange in m_Changes_Array)
                {

                    var date = (rulesChange.ValidFrom ?? rulesChange.ValidTo);
                    if (!handledChanges.Contains(rulesChange) && date != null)
                    {

                        var extended = false;
                        foreach (var currentBaseChange in rulesBase.m_Changes)
                        {

                            if (currentBaseChange.IsValid(date.Value))
                            {
                                Extend(rulesChange.m_Node, currentBaseChange.m_Node);
                                extended = true;
                                break;
                            }

                        }

                        if (!extended)
                        {
                            Extend(rulesChange.m_Node, rulesBase.m_Current);
                        }

                    }

                }

                if (m_Changes_Array.Length != m_Changes.Count)
                    m_Changes.Sort();

            }

        }

        /// <summary>
        /// Vytvoří bloky pro doplnění pravidel v požadované federaci z bloků vstupního parametru <paramref name="nLast" /> 
        /// </summary>
        internal static void Extend(XmlNode nChanges, XmlNode nLast)
        {

            var nodes = new List<string>();
            nodes.Add(".");

            while (nodes.Count > 0)
            {

                var nodeName = nodes[0];
                
                var changes = nChanges.SelectSingleNode(nodeName);
                var last = nLast.SelectSingleNode(nodeName);

                var forceOverwrite = string.Compare(((XmlElement)changes).GetAttribute("overwrite"), "Merge", true) == 0;
                if (((XmlElement)changes).HasAttribute("overwrite")) ((XmlElement)changes).RemoveAttribute("overwrite");

                foreach (XmlNode i in last.ChildNodes)
                {

                    if (i.NodeType != XmlNodeType.Element) continue;
                    if (i.LocalName == "item" && !forceOverwrite) continue;

                    var nodeName2 = i.LocalName;
                    if (i.LocalName == "region")
                    {
                        var country = ((XmlElement)i).GetAttribute("country");
                        nodeName2 += "[@country='" + country + "']";
                    }

                    var d = !forceOverwrite ? changes.SelectSingleNode(nodeName2) : null;
                    if (d == null)
                    {
                        d = changes.OwnerDocument.ImportNode(i, true);
                        changes.AppendChild(d);
                    }
                    else
                    {
                        nodes.Add(nodeName + "/" + nodeName2);
                    }

                }

                nodes.RemoveAt(0);

            }

        }

        /// <summary>
        /// Nahraje pravidla z předané knihy pravidel
        /// </summary>
        public void Load(XmlDocument bookData)
        {

            if (bookData == null) throw new ArgumentNullException(nameof(bookData));

            m_Book = bookData;
            m_Changes = new List<RulesChanges>();
            Prepare();

            m_Current = m_Book.DocumentElement.SelectSingleNode("current");
            m_Definition = new RulesDefinition(m_Current);

        }

        /// <summary>
        /// Nahraje a parsuje data z tohoto <see cref="Stream" />
        /// </summary>
        public void Load(Stream stream)
        {

            if (stream == null) throw new ArgumentNullException(nameof(stream));

            var book = new XmlDocument();
            book.Load(stream);
            this.Load(book);

        }

        /// <summary>
        /// Nahraje data z tohoto <see cref="FileStream" />
        /// </summary>
        public void Load(string fileName)
        {

            if (Strings.IsEmpty(fileName)) throw new ArgumentException("File name is null or empty!", nameof(fileName));

            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                this.Load(fs);

        }

        /// <summary>
        /// Nahraje data z tohoto XML resources
        /// </summary>
        public void Load(Type baseType, string relativeResourceName)
        {

            if (baseType == null) throw new ArgumentNullException(nameof(baseType));
            if (Strings.IsEmpty(relativeResourceName)) throw new ArgumentException("Relative resource name is null or empty!", nameof(relativeResourceName));

            using (var stream = ResUtils.GetStream(baseType, relativeResourceName))
                this.Load(stream);

        }

        /// <summary>
        /// Nahraje data z tohoto XML resources
        /// </summary>
        public void Load(Assembly assembly, string resourceName)
        {

            if (assembly == null) throw new ArgumentNullException(nameof(assembly));
            if (Strings.IsEmpty(resourceName)) throw new ArgumentException("Resource name is null or empty!", nameof(resourceName));

            using (var stream = ResUtils.GetStream(assembly, resourceName))
                this.Load(stream);

        }

        #endregion

    }

}
