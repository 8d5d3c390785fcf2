namespace Powerlifter
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
    using System.Linq;
	using System.Text;
    using System.Xml;
	using System.Xml.XPath;
    using System.Xml.Serialization;

    /// <summary>
	/// Contains utility methods for working with XML.
	/// </summary>
	public static class XmlUtils
	{
	    /// <summary>
        /// Number format provider for XML value conversions.
        /// </summary>
        private static readonly NumberFormatInfo m_XmlNumber;



        static XmlUtils()
        {
            m_XmlNumber = new NumberFormatInfo();
            m_XmlNumber.NumberDecimalSeparator = ".";
            m_XmlNumber.NumberGroupSeparator = "";
            m_XmlNumber.CurrencyDecimalSeparator = ".";
            m_XmlNumber.CurrencyGroupSeparator = "";
            m_XmlNumber.CurrencySymbol = "";
        }



	    /// <summary>
	    /// Removes all control characters which do not pass the XML specification from all nodes in the document
	    /// </summary>
	    /// <param name="doc">The XmlDocument whose nodes will be cleared</param>
	    public static void RemoveControlCharacters(XmlDocument doc)
	    {
	      if (doc == null)
	      {
	        throw new ArgumentNullException("doc");
	      }

	      List<XmlNode> queue = new List<XmlNode>(100);
	      queue.Add(doc);

	      while (queue.Count > 0)
	      {
	        XmlNode node = queue[0];

	        switch (node.NodeType)
	        {
	          case XmlNodeType.Attribute:
	            XmlAttribute attribute = ((XmlAttribute)node);
	            if (attribute.Value != null)
	              attribute.Value = Strings.RemoveControlCharacters(attribute.Value);
	            break;
	          case XmlNodeType.Text:
	            XmlText text = ((XmlText)node);
	            if (text.Data != null)
	              text.Data = Strings.RemoveControlCharacters(text.Data);
	            break;
	          default:
	            if (node.NodeType == XmlNodeType.Element)
	            {
	              foreach (XmlAttribute attr in ((XmlElement)node).Attributes)
	              {
	                queue.Add(attr);
	              }
	            }
	            if (node.HasChildNodes)
	            {
	              foreach (XmlNode childNode in node.ChildNodes)
	              {
	                queue.Add(childNode);
	              }
	            }
	          break;
	        }

	        queue.RemoveAt(0);
	      }
	    }

	    /// <summary>
        /// Returns string representation of XML document.
        /// </summary>
        /// <param name="doc">An instance of document which should be converted to text.</param>
        /// <param name="encoding">
        /// Encoding that will be used for XML text representation. If null then specified
        /// document encoding is used or UTF-8 by default.
        /// </param>
        /// <param name="excludeXmlPI">Specifies whether to exclude XmlPI(&lt;?xml ?>) declaration from resultant string</param>
        public static string DocumentToString(XmlDocument doc, Encoding encoding, bool excludeXmlPI)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            RemoveControlCharacters(doc);

            string xml = "";
            using (MemoryStream ms = new MemoryStream())
            {
                doc.Save(ms);
                ms.Seek(0, SeekOrigin.Begin);
                if (encoding == null)
                {
                    Encoding enc = Encoding.UTF8;
                    XmlDeclaration decl = doc.FirstChild as XmlDeclaration;
                    if (decl != null && !Strings.IsEmpty(decl.Encoding))
                    {
                        enc = Encoding.GetEncoding(decl.Encoding);
                    }

                    byte[] ab = ms.ToArray();
                    xml = enc.GetString(ab, 0, ab.Length).TrimStart('\uFEFF').Trim(); // without the byte order mark that Save writes
                }
                else
                {
                    ms.SetLength(0);
                    StreamWriter sw = new StreamWriter(ms, encoding);
                    doc.Save(sw);
                    sw.Flush();
                    byte[] ab = ms.ToArray();
                    xml = encoding.GetString(ab, 0, ab.Length).TrimStart('\uFEFF').Trim(); // without the byte order mark that Save writes
                }
            }

            if (excludeXmlPI)
            {
                if (xml.IndexOf("<?xml") == 0)
                {
                    xml = xml.Substring(xml.IndexOf("?>") + 2).TrimStart();
                }
            }

            return xml;
        }

        /// <summary>
        /// Returns string representation of XML document.
        /// </summary>
        /// <param name="doc">An instance of document which should be converted to text.</param>
        /// <param name="excludeXmlPI">Specifies whether to exclude XmlPI(&lt;?xml ?>) declaration from resultant string</param>
        public static string DocumentToString(XmlDocument doc, bool excludeXmlPI)
        {
            return DocumentToString(doc, null, excludeXmlPI);
        }

        /// <summary>
        /// Returns string representation of XML document. XmlPI(&lt;?xml ?>) declaration is included.
        /// </summary>
        /// <param name="doc">An instance of document which should be converted to text.</param>
        /// <param name="encoding">
        /// Encoding that will be used for XML text representation. If null then specified
        /// document encoding is used or UTF-8 by default.
        /// </param>
        public static string DocumentToString(XmlDocument doc, Encoding encoding)
        {
            return DocumentToString(doc, encoding, false);
        }

        /// <summary>
        /// Returns string representation of XML document. XmlPI(&lt;?xml ?>) declaration is included.
        /// </summary>
        /// <param name="doc">An instance of document which should be converted to text.</param>
        public static string DocumentToString(XmlDocument doc)
        {
            return DocumentToString(doc, false);
        }

        /// <summary>
        /// Returns binary representation of XML document.
        /// </summary>
        public static byte[] DocumentToBytes(XmlDocument doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            RemoveControlCharacters(doc);

            using (MemoryStream stream = new MemoryStream())
            {
                doc.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Loads document from string.
        /// </summary>
        /// <param name="xmlData">Document data to read.</param>
        public static XmlDocument DocumentFromString(string xmlData)
        {
            if (xmlData == null)
            {
                throw new ArgumentNullException("xmlData");
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlData);
            return doc;
        }

        /// <summary>
        /// Loads document from binary representation.
        /// </summary>
        /// <param name="xmlData">Document data to read.</param>
        public static XmlDocument DocumentFromBytes(byte[] xmlData)
        {
            if (xmlData == null)
            {
                throw new ArgumentNullException("xmlData");
            }

            XmlDocument doc = new XmlDocument();
            using (MemoryStream ms = new MemoryStream(xmlData))
            {
                doc.Load(ms);
                return doc;
            }
        }

        /// <summary>
        /// Renames XML node while preserves all child nodes and own attributes.
        /// </summary>
        /// <param name="element">XML node to rename.</param>
        /// <param name="newName">Name which should be set for the XML node.</param>
        /// <returns>Element which instead of old node. Older instance object is not usable!</returns>
        public static XmlElement RenameElement(XmlElement element, string newName)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (Strings.IsEmpty(newName))
            {
                throw new ArgumentException("NewName is null or empty!", "newName");
            }

            XmlElement newElement = element.OwnerDocument.CreateElement(newName);
            MoveChildNodes(element, newElement);
            CopyAttributes(element, newElement, false);

            XmlNode parent = element.ParentNode;
            if (parent.NodeType == XmlNodeType.Element)
            {
                parent.InsertAfter(newElement, element);
                parent.RemoveChild(element);
            }
            else
            {
                parent.RemoveChild(element);
                parent.AppendChild(newElement);
            }

            return newElement;
        }

        /// <summary>
        /// Copies node attributes to another element. Attributes are cloned.
        /// </summary>
        /// <param name="sourceElement">Node from which attributes should be copied.</param>
        /// <param name="targetElement">Target node where attributes should be set.</param>
        /// <param name="removeExisting">Specifies whether to remove all attributes on destination node before setting new ones.</param>
        public static void CopyAttributes(XmlNode sourceElement, XmlNode targetElement, bool removeExisting)
        {
            if (removeExisting)
            {
                targetElement.Attributes.RemoveAll();
            }

            bool externalElement = sourceElement.OwnerDocument != targetElement.OwnerDocument;
            foreach (XmlAttribute attr in sourceElement.Attributes)
            {
                XmlAttribute newAttr;
                if (externalElement)
                {
                    newAttr = (XmlAttribute)targetElement.OwnerDocument.ImportNode(attr, true);
                }
                else
                {
                    newAttr = (XmlAttribute)attr.Clone();
                }

                targetElement.Attributes.Append(newAttr);
            }
        }

        /// <summary>
        /// Moves all child nodes of source element to destination element.
        /// </summary>
        /// <param name="source">Source element.</param>
        /// <param name="destination">Destination element.</param>
        public static void MoveChildNodes(XmlNode source, XmlNode destination)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            if (source.HasChildNodes)
            {
                while (source.HasChildNodes)
                {
                    XmlNode childNode = source.ChildNodes[0];
                    destination.AppendChild(source.RemoveChild(childNode));
                }
            }
        }

        /// <summary>
        /// Imports node to XML document.
        /// </summary>
        /// <param name="target">Target XML document where node should be imported.</param>
        /// <param name="node">Node which should be imported.</param>
        /// <param name="deep">Specifies whether child nodes should be imported.</param>
        /// <param name="except">Paths to nodes which should be skipped. Path must be separated by slashes. If attribute needs to be specified use AT(@attr) sign for it.</param>
        public static XmlNode ImportNode(XmlDocument target, XmlNode node, bool deep = true, string[] except = null)
        {
            if (except == null || except.Length == 0)
            {
                return target.ImportNode(node, deep);
            }

            XmlNode ret = target.ImportNode(node, false);

            foreach (string imp in except)
            {
                if (imp.StartsWith("@"))
                {
                    RemoveNode(ret, imp);
                }
            }

            if (deep)
            {
                foreach (XmlNode innerNode in node.ChildNodes)
                {
                    if (innerNode.NodeType == XmlNodeType.Element)
                    {
                        if (!except.Contains(innerNode.Name))
                        {
                            List<string> exceptions = new List<string>();
                            foreach (string exc in except)
                            {
                                if (exc.StartsWith(innerNode.Name + "/"))
                                {
                                    exceptions.Add(exc.Substring(innerNode.Name.Length + 1));
                                }
                            }

                            {
                                XmlNode impNode = ImportNode(target, innerNode, true, exceptions.ToArray());
                                ret.AppendChild(impNode);
                            }
                        }
                    }
                    else
                    {
                        XmlNode impNode = target.ImportNode(innerNode, true);
                        ret.AppendChild(impNode);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns value of the specified node.
        /// </summary>
        /// <param name="node">Node whose value should be returned.</param>
        public static string GetNodeValue(this XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            switch (node.NodeType)
            {
                case XmlNodeType.Attribute:
                    return (node as XmlAttribute).Value;
                case XmlNodeType.CDATA:
                    return (node as XmlCDataSection).Data;
                case XmlNodeType.Text:
                    return (node as XmlText).Value;
                case XmlNodeType.Element:
                    return (node as XmlElement).InnerText;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns value from selected node. Path to node can be specified in relation of specified node.
        /// </summary>
        /// <param name="ANode">Base node for the relation.</param>
        /// <param name="APath">Path to node which value should be returned.</param>
        /// <param name="mgr">XML Namspace manager which maps used prefixes</param>
        public static string GetNodeValue(this XmlNode ANode, string APath, XmlNamespaceManager mgr)
        {
            if (mgr == null && ANode.NodeType == XmlNodeType.Element && APath.StartsWith("@"))
            {
                return ((XmlElement)ANode).GetAttribute(APath.Substring(1));
            }

            XmlNode tmp = (mgr != null) ? ANode.SelectSingleNode(APath, mgr) : ANode.SelectSingleNode(APath); 
            if (tmp == null)
            {
                return null;
            }

            return GetNodeValue(tmp);
        }

        /// <summary>
        /// Returns value from selected node. Path to node can be specified in relation of specified
        /// node.
        /// </summary>
        /// <param name="ANode">Base node for the relation.</param>
        /// <param name="APath">Path to node which value should be returned.</param>
        public static string GetNodeValue(this XmlNode ANode, string APath)
        {
            return GetNodeValue(ANode, APath, (XmlNamespaceManager)null);
        }

        /// <summary>
        /// Returns converted value of the specified node.
        /// </summary>
        /// <typeparam name="T">Specifies value type which should be returned.</typeparam>
        /// <param name="node">Node whose value should be returned.</param>
        public static T GetNodeValue<T>(this XmlNode node)
        {
            return GetValueFromXml<T>(GetNodeValue(node), default(T));
        }

        /// <summary>
        /// Returns converted value of the specified node.
        /// </summary>
        /// <typeparam name="T">Specifies value type which should be returned.</typeparam>
        /// <param name="node">Node whose value should be returned.</param>
        /// <param name="defaultValue">Value which will be returned if selected value is empty.</param>
        public static T GetNodeValue<T>(this XmlNode node, T defaultValue)
        {
            return GetValueFromXml<T>(GetNodeValue(node), defaultValue);
        }

        /// <summary>
        /// Returns converted value from selected node.
        /// </summary>
        /// <typeparam name="T">Specifies value type which should be returned.</typeparam>
        /// <param name="ANode">Base node for the relation.</param>
        /// <param name="APath">Path to node which value should be returned.</param>
        public static T GetNodeValue<T>(this XmlNode ANode, string APath)
        {
            return GetNodeValue<T>(ANode, APath, default(T), (XmlNamespaceManager)null);
        }

        /// <summary>
        /// Returns converted value from selected node.
        /// </summary>
        /// <typeparam name="T">Specifies value type which should be returned.</typeparam>
        /// <param name="ANode">Base node for the relation.</param>
        /// <param name="APath">Path to node which value should be returned.</param>
        /// <param name="defaultValue">Value which will be returned if selected value is empty.</param>
        /// <param name="mgr">XML Namespace manager which maps used prefixes</param>
        public static T GetNodeValue<T>(this XmlNode ANode, string APath, T defaultValue, XmlNamespaceManager mgr = null)
        {
            return GetValueFromXml<T>(GetNodeValue(ANode, APath, mgr), defaultValue);
        }

        /// <summary>
        /// Creates node(s) by specified path.
        /// </summary>
        /// <param name="AParentNode">Base node where path to node should be created.</param>
        /// <param name="APath">Path where node should be created. Path is separated by slashes. To specify attribute use AT sign(@attrName).</param>
        /// <param name="mgr">XML Namespace manager which is used to define used prefixes</param>
        public static XmlNode CreateNode(XmlNode AParentNode, string APath, XmlNamespaceManager mgr)
        {
            XmlNode node = null;
            XmlNode parentNode = AParentNode;
            XmlDocument doc = (AParentNode.NodeType == XmlNodeType.Document) ? (XmlDocument)AParentNode : AParentNode.OwnerDocument;
            string[] nodes = APath.Split(new char[] { '/' });
            string checkPath = "";
            for (int i = 0; i < nodes.Length; i++)
            {
                string s = nodes[i];
                if (s.Length == 0)
                {  // slash
                    checkPath += "/";
                    continue;
                }

                checkPath += s;

                if (i == nodes.Length - 1)
                {  // if this node should be create tried to selected
                    node = null;
                }
                else
                {
                    node = (mgr == null
                                ? AParentNode.SelectSingleNode(checkPath)
                                : AParentNode.SelectSingleNode(checkPath, mgr));
                }

                if (node != null)
                {
                    parentNode = node;
                }
                else
                {
                    if (parentNode == null)
                    {
                        throw new Exception("Node couldn't be selected or created!");
                    }

                    int colIdx = s.IndexOf(':');
                    if (mgr != null && colIdx > 0)
                    {
                        if (s.StartsWith("@"))
                        {
                            string uri = mgr.LookupNamespace(s.Substring(1, colIdx - 1));
                            node = doc.CreateAttribute(s.Substring(1), uri);
                            parentNode.Attributes.Append((XmlAttribute)node);
                        }
                        else
                        {
                            string uri = mgr.LookupNamespace(s.Substring(0, colIdx));
                            node = doc.CreateElement(s, uri);
                            parentNode.AppendChild(node);
                        }
                    }
                    else if (s.StartsWith("@"))
                    {
                        node = doc.CreateAttribute(s.Substring(1));
                        parentNode.Attributes.Append((XmlAttribute)node);
                    }
                    else
                    {
                        node = doc.CreateElement(s);
                        parentNode.AppendChild(node);
                    }
                    
                    parentNode = node;
                }

                checkPath += "/";
            }

            return node;
        }

        /// <summary>
        /// Creates node(s) by specified path.
        /// </summary>
        /// <param name="AParentNode">Base node where path to node should be created.</param>
        /// <param name="APath">Path where node should be created. Path is separated by slashes. To specify attribute use AT sign(@attrName).</param>
        public static XmlNode CreateNode(XmlNode AParentNode, string APath)
        {
            return CreateNode(AParentNode, APath, (XmlNamespaceManager)null);
        }

        /// <summary>
        /// Sets node value by specified path. If element is not created it will be created. Path is separated by slashes. Slashes at begin or end of string are ignored. To specify attribute use (at) sign.
        /// </summary>
        /// <param name="AParentNode">Base node path to node is defined.</param>
        /// <param name="APath">Path to node including this node name.</param>
        /// <param name="AValue">Value of selected node.</param>
        public static void SetNodeValue(this XmlNode AParentNode, string APath, string AValue, 
                XmlNamespaceManager mgr)
        {
            XmlNode node = null;
            XmlNode parentNode = AParentNode;
            XmlDocument doc = (AParentNode.NodeType == XmlNodeType.Document) ? (XmlDocument)AParentNode : AParentNode.OwnerDocument;
            string[] nodes = APath.Split(new char[] { '/' });
            string checkPath = "";
            for (int i = 0; i < nodes.Length; i++)
            {
                string s = nodes[i];
                if (s.Length == 0)
                {  // slash
                    checkPath += "/";
                    continue;
                }

                checkPath += s;
                node = (mgr != null)
                            ? AParentNode.SelectSingleNode(checkPath, mgr)
                            : AParentNode.SelectSingleNode(checkPath);

                if (node != null)
                {
                    parentNode = node;
                }
                else
                {
                    if (parentNode == null)
                    {
                        throw new Exception("Value couldn't be set!");
                    }

                    int colIdx = s.IndexOf(':');
                    if (mgr != null && colIdx > 0)
                    {
                        if (s.StartsWith("@"))
                        {
                            string uri = mgr.LookupNamespace(s.Substring(1, colIdx - 1));
                            node = doc.CreateAttribute(s.Substring(1), uri);
                            parentNode.Attributes.Append((XmlAttribute)node);
                        }
                        else
                        {
                            string uri = mgr.LookupNamespace(s.Substring(0, colIdx));
                            node = doc.CreateElement(s, uri);
                            parentNode.AppendChild(node);
                        }
                    }
                    else if (s.StartsWith("@"))
                    {
                        node = doc.CreateAttribute(s.Substring(1));
                        parentNode.Attributes.Append((XmlAttribute)node);
                    }
                    else
                    {
                        node = doc.CreateElement(s);
                        parentNode.AppendChild(node);
                    }

                    parentNode = node;
                }

                checkPath += "/";
            }

            if (AValue == null)
            {
                switch (node.NodeType)
                {
                    case XmlNodeType.Element:
                        node.ParentNode.RemoveChild(node);
                        break;
                    case XmlNodeType.Attribute:
                        ((XmlAttribute)node).OwnerElement.Attributes.Remove((XmlAttribute)node);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (node.NodeType)
                {
                    case XmlNodeType.Element:
                        (node as XmlElement).InnerText = AValue;
                        break;
                    case XmlNodeType.Attribute:
                        (node as XmlAttribute).Value = AValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets node value by specified path. If element is not created it will be created. Path is separated by slashes. Slashes at begin or end of string are ignored. To specify attribute use (at) sign.
        /// </summary>
        /// <param name="AParentNode">Base node path to node is defined.</param>
        /// <param name="APath">Path to node including this node name.</param>
        /// <param name="AValue">Value of selected node.</param>
        public static void SetNodeValue(this XmlNode AParentNode, string APath, string AValue)
        {
            SetNodeValue(AParentNode, APath, AValue, (XmlNamespaceManager)null);
        }

        /// <summary>
        /// Sets node value by specified path. If element is not created it will be created. Path is separated by slashes. Slashes at begin or end of string are ignored. To specify attribute use (at) sign.
        /// </summary>
        /// <typeparam name="T">Type of value to set.</typeparam>
        /// <param name="parentNode">Base node path is defined from.</param>
        /// <param name="path">Path to node including this node name.</param>
        /// <param name="value">Value of selected node.</param>
        public static void SetNodeValue<T>(this XmlNode parentNode, string path, T value, XmlNamespaceManager mgr)
        {
            SetNodeValue(parentNode, path, GetValueForXml(value), mgr);
        }

        /// <summary>
        /// Sets node value by specified path. If element is not created it will be created. Path is separated by slashes. Slashes at begin or end of string are ignored. To specify attribute use (at) sign.
        /// </summary>
        /// <typeparam name="T">Type of value to set.</typeparam>
        /// <param name="parentNode">Base node path is defined from.</param>
        /// <param name="path">Path to node including this node name.</param>
        /// <param name="value">Value of selected node.</param>
        public static void SetNodeValue<T>(this XmlNode parentNode, string path, T value)
        {
            SetNodeValue(parentNode, path, GetValueForXml(value), (XmlNamespaceManager)null);
        }

        /// <summary>
        /// Removes node in specified by path. If node is not found nothing happens.
        /// </summary>
        /// <param name="ANode">Base node which path must be from.</param>
        /// <param name="APath">Path to node which should be remove.</param>
        /// <param name="mgr">XML Namespace manager which defines used prefixes</param>
        /// <returns>Removed node or attribute.</returns>
        public static XmlNode RemoveNode(XmlNode ANode, string APath, XmlNamespaceManager mgr)
        {
            XmlNode node = ANode.SelectSingleNode(APath, mgr);
            if (node == null)
            {
                return null;
            }

            if (node.NodeType == XmlNodeType.Attribute)
            {
                XmlAttribute attr = (XmlAttribute)node;
                return attr.OwnerElement.Attributes.Remove(attr);
            }

            return node.ParentNode.RemoveChild(node);
        }

        /// <summary>
        /// Removes node in specified by path. If node is not found nothing happens.
        /// </summary>
        /// <param name="ANode">Base node which path must be from.</param>
        /// <param name="APath">Path to node which should be remove.</param>
        /// <returns>Removed node or attribute.</returns>
        public static XmlNode RemoveNode(XmlNode ANode, string APath)
        {
            return RemoveNode(ANode, APath, (XmlNamespaceManager)null);
        }

        /// <summary>
        /// Formats value to be able set it to XML as string.
        /// </summary>
        /// <param name="value">Value to format.</param>
        public static string GetValueForXml(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if ((value is Guid) && ((Guid)value == Guid.Empty))
            {
                return string.Empty;
            }

            if ((value is DateTime) && ((DateTime)value == DateTime.MinValue))
            {
                return string.Empty;
            }

            if ((value is DateTime) && ((DateTime)value == DateTime.MaxValue))
            {
                return string.Empty;
            }

            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                dt = dt.ToUniversalTime();
                return dt.ToString("u");  // "2002-05-30 09:00:00Z"
            }

            if (value is bool)
            {
                return (bool)value
                           ? "true"
                           : "false";
            }

            if (value is byte)
            {
                return ((byte)value).ToString(m_XmlNumber);
            }

            if (value is short)
            {
                return ((short)value).ToString(m_XmlNumber);
            }

            if (value is int)
            {
                return ((int)value).ToString(m_XmlNumber);
            }

            if (value is long)
            {
                return ((long)value).ToString(m_XmlNumber);
            }

            if (value is float)
            {
                return Numbers.FormatNumber((float)value, 0, 7, m_XmlNumber);
            }

            if (value is double)
            {
                return Numbers.FormatNumber((double)value, 0, 15, m_XmlNumber);
            }

            if (value is decimal)
            {
                return Numbers.FormatNumber((decimal)value, 0, 28, m_XmlNumber);
            }

            if (value is TimeSpan)
            {
                return ((TimeSpan)value).Ticks.ToString(m_XmlNumber);
            }

            if (value is Point)
            {
                Point p = (Point)value;
                return string.Format("{0},{1}", p.X, p.Y);
            }

            if (value is Size)
            {
                Size s = (Size)value;
                return string.Format("{0},{1}", s.Width, s.Height);
            }

            if (value is Rectangle)
            {
                Rectangle r = (Rectangle)value;
                return string.Format("{0},{1},{2},{3}", r.X, r.Y, r.Width, r.Height);
            }

            return value.ToString();
        }

        /// <summary>
        /// Formats string value to be able convert it to specified type.
        /// </summary>
        /// <param name="value">String value to format.</param>
        /// <param name="dataType">Target type of this value.</param>
        /// <param name="defaultValue">Value which will be used if string <paramref name="value"/> is empty.</param>
        /// <returns>Formated value. If <paramref name="value"/> is empty string <paramref name="defaultValue"/> will be returned.</returns>
        public static object GetValueFromXml(string value, Type dataType, object defaultValue)
        {
            if (dataType == null)
            {
                return value;
            }

            if (Strings.IsEmpty(value))
            {
                return Utils.ChangeType(defaultValue, dataType);
            }

            if (dataType.IsGenericType && (dataType.GetGenericTypeDefinition() == typeof(Nullable<>)))
            {
                Type subType = dataType.GetGenericArguments()[0];
                object subValue = GetValueFromXml(value, subType);
                return Activator.CreateInstance(dataType, subValue);
            }

            if (dataType == typeof(Guid))
            {
                return new Guid(value);
            }

            if (dataType == typeof(DateTime))
            {
                DateTime dt;
                if (value.EndsWith("Z") ||
                         (value.Length >= 6 && value[value.Length - 3] == ':' &&
                                   (value[value.Length - 6] == '+' || value[value.Length - 6] == '-')))
                {
                    if (value.IndexOf('T') >= 0)
                    {
                        if (DateTime.TryParseExact(value, "yyyy-MM-ddTHH:mm:sszzz", CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                        {
                            return dt;
                        }
                        if (DateTime.TryParseExact(value, "yyyy-MM-ddTHH:mmzzz", CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                        {
                            return dt;
                        }
                    }
                    else if (value.IndexOf(' ') >= 0)
                    {
                        if (DateTime.TryParseExact(value, "yyyy-MM-dd HH:mm:sszzz", CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                        {
                            return dt;
                        }
                        if (DateTime.TryParseExact(value, "yyyy-MM-dd HH:mmzzz", CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                        {
                            return dt;
                        }
                    }

                    if (DateTime.TryParseExact(value, "o", CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                    {
                        return dt;
                    }
                }

                if (value.IndexOf('T') >= 0 && DateTime.TryParseExact(value, "yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                {
                    return dt;
                }
                if (value.IndexOf('T') >= 0 && DateTime.TryParseExact(value, "yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                {
                    return dt;
                }

                return DateTime.ParseExact(value, "u", CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal);
            }

            if (dataType == typeof(TimeSpan))
            {
                return TimeSpan.FromTicks(Numbers.ParseLong(value));
            }

            if (dataType == typeof(bool))
            {
                if (string.Compare(value, "true", true) == 0)
                {
                    return true;
                }

                if (string.Compare(value, "yes", true) == 0)
                {
                    return true;
                }

                if (string.Compare(value, "y", true) == 0)
                {
                    return true;
                }

                if (string.Compare(value, "ano", true) == 0)
                {
                    return true;
                }

                if (string.Compare(value, "a", true) == 0)
                {
                    return true;
                }

                if (Numbers.ParseInt(value, 0) > 0)
                {
                    return true;
                }

                return false;
            }

            if (dataType == typeof(byte))
            {
                return Numbers.ParseByte(value);
            }

            if (dataType == typeof(short))
            {
                return Numbers.ParseShort(value);
            }

            if (dataType == typeof(int))
            {
                return Numbers.ParseInt(value);
            }

            if (dataType == typeof(long))
            {
                return Numbers.ParseLong(value);
            }

            if (dataType == typeof(float))
            {
                return Numbers.ParseFloat(value);
            }

            if (dataType == typeof(double))
            {
                return Numbers.ParseDouble(value);
            }

            if (dataType == typeof(decimal))
            {
                return Numbers.ParseDecimal(value);
            }

            if (dataType == typeof(Point))
            {
                string[] points = value.Split(',');
                return new Point(Numbers.ParseInt(points[0].Trim()), Numbers.ParseInt(points[1].Trim()));
            }

            if (dataType == typeof(Size))
            {
                string[] sizes = value.Split(',');
                return new Size(Numbers.ParseInt(sizes[0].Trim()), Numbers.ParseInt(sizes[1].Trim()));
            }

            if (dataType == typeof(Rectangle))
            {
                string[] rects = value.Split(',');
                return new Rectangle(Numbers.ParseInt(rects[0].Trim()), Numbers.ParseInt(rects[1].Trim()), Numbers.ParseInt(rects[2].Trim()), Numbers.ParseInt(rects[3].Trim()));
            }

            return Utils.ChangeType(value, dataType);
        }

        /// <summary>
        /// Converts value to specified type.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="dataType">Target type of value.</param>
        /// <returns>Converted value.</returns>
        public static object GetValueFromXml(string value, Type dataType)
        {
            return GetValueFromXml(value, dataType, null);
        }

        /// <summary>
        /// Converts string value to typed one using generics.
        /// </summary>
        /// <typeparam name="T">Target type.</typeparam>
        /// <param name="value">String value to convert.</param>
        /// <param name="defaultValue">Value which will be used if <paramref name="value"/> is empty.</param>
        /// <returns>Converted value. If <paramref name="value"/> is empty <paramref name="defaultValue"/> will be returned.</returns>
        public static T GetValueFromXml<T>(string value, T defaultValue)
        {
            return (T)GetValueFromXml(value, typeof(T), defaultValue);
        }

        /// <summary>
        /// Converts string value to typed one using generics.
        /// </summary>
        /// <typeparam name="T">Target type.</typeparam>
        /// <param name="value">String value which should be converted.</param>
        /// <returns>Converted value.</returns>
        public static T GetValueFromXml<T>(string value)
        {
            return (T)GetValueFromXml(value, typeof(T), default(T));
        }

        /// <summary>
        /// Returns prefixes definition for documents namespaces.
        /// </summary>
        /// <param name="doc">XML document whose namespaces should be resolved.</param>
        /// <param name="defaultPrefixes">List of prefixes which should be used if default namespace is defined in document.</param>
        public static XmlNamespaceManager GetDocumentNamespaces(XmlDocument doc, params string[] defaultPrefixes)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            XPathNavigator navigator = doc.CreateNavigator();
            navigator.MoveToFollowing(XPathNodeType.Element);
            IDictionary<string, string> nss = navigator.GetNamespacesInScope(XmlNamespaceScope.All);
            XmlNamespaceManager mgr = new XmlNamespaceManager(new NameTable());
            foreach (KeyValuePair<string, string> ns in nss)
            {
                mgr.AddNamespace(ns.Key, ns.Value);
                if (Strings.IsEmpty(ns.Key) && defaultPrefixes != null)
                {
                    foreach (string prefix in defaultPrefixes)
                    {
                        if (!mgr.HasNamespace(prefix))
                        {
                            mgr.AddNamespace(prefix, ns.Value);
                        }
                    }
                }
            }

            return mgr;
        }

        /// <summary>
        /// Returns prefixes definition for documents namespaces. Prefixes returned by default namespace are d, def and default.
        /// </summary>
        /// <param name="doc">XML document whose namespaces should be resolved.</param>
        public static XmlNamespaceManager GetDocumentNamespaces(XmlDocument doc)
        {
            return GetDocumentNamespaces(doc, "d", "def", "default");
        }

        public static XmlDocument ListToXml(IEnumerable list)
        {
            return ListToXml(list, null);
        }

        public static XmlDocument ListToXml(IEnumerable list, Type conversionType)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<list />");
            IEnumerator ie = list.GetEnumerator();
            while (ie.MoveNext())
            {
                XmlElement item = doc.CreateElement("item");

                object val = ie.Current;
                if (conversionType != null)
                {
                    val = Utils.ChangeType(val, conversionType);
                }

                string vstr = GetValueForXml(val);
                if (vstr != null)
                {
                    XmlText text = doc.CreateTextNode(vstr);
                    item.AppendChild(text);
                }

                doc.DocumentElement.AppendChild(item);
            }

            return doc;
        }

        /// <summary>
        /// Checks whether node has any child nodes which are elements.
        /// </summary>
        /// <param name="node">Node which should be checked.</param>
        public static bool HasElements(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether node has all specified elements as childs.
        /// </summary>
        /// <param name="node">Node to test.</param>
        /// <param name="nodeNames">List of element names (e.g. "node1/node2").</param>
        public static bool HasElements(XmlNode node, params string[] nodeNames)
        {
            foreach (string s in nodeNames)
            {
                if (node.SelectSingleNode(s) == null)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
