/*
 * A named license value with an optional condition, both kept as given or as read from an item
 * element, and evaluated against a caller's context. Values written as "#{…}" and non-empty
 * conditions are parsed into filter expressions on first use and cached, so later calls only
 * evaluate them. The owning list sets m_List, which links the property to its license file.
 */
using Powerlifter.Binding;
using Powerlifter.Formats.Filters;
using System;
using System.Xml;

namespace Powerlifter.Licensing {
	public class LicenseProperty : ICloneable {

		internal LicensePropertyList m_List;

		private String m_Name;
		private Object m_Value;
		private String m_Condition;
		private FilterExpression m_ExprValue;
		private FilterExpression m_ExprCondition;

		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public LicenseFile OwnerFile {
			get { return m_List?.OwnerFile; }
		}

		public String Name {
			get { return m_Name; }
		}

		public Object Value {
			get { return m_Value; }
		}

		public String Condition {
			get { return m_Condition; }
		}

		private LicenseProperty() {
			// NOTE: for internal use only !!!
		}

		public LicenseProperty(String name, Object value, String condition)
			: this() {
			m_Name = name;
			m_Value = value;
			m_Condition = condition;
		}

		public LicenseProperty(String name, Object value)
			: this(name, value, null) {
		}

		internal LicenseProperty(XmlNode node) {
			m_Name = XmlUtils.GetNodeValue<String>(node, "@key");
			// Two XML forms are read: child value and condition elements, or the element's own
			// text with a condition attribute. Either way the value is stored as a string.
			if (XmlUtils.HasElements(node)) {
				m_Value = XmlUtils.GetNodeValue<String>(node, "value");
				m_Condition = XmlUtils.GetNodeValue<String>(node, "condition");
			} else {
				m_Value = XmlUtils.GetNodeValue<String>(node, ".");
				m_Condition = XmlUtils.GetNodeValue<String>(node, "@condition");
			}
		}

		internal void Save(XmlNode parentNode) {
			XmlNode itemNode = XmlUtils.CreateNode(parentNode, "item");
			XmlUtils.SetNodeValue<String>(itemNode, "@key", m_Name);
			String strValue = m_Value.ChangeType<String>();
			// Text containing a quote, '<', '>' or '&' is written as CDATA. When a condition
			// exists and either part needs CDATA, both go into child elements; otherwise the
			// condition is an attribute and the value is the item's text. Empty values are not
			// written.
			Boolean valNeedsCDATA = strValue == null ? false : strValue.IndexOfAny(new Char[] { '\"', '<', '>', '&' }) >= 0;
			Boolean cndNeedsCDATA = m_Condition == null ? false : m_Condition.IndexOfAny(new Char[] { '\"', '<', '>', '&' }) >= 0;
			if (!Strings.IsEmpty(m_Condition)) {
				if (cndNeedsCDATA || valNeedsCDATA) {
					if (cndNeedsCDATA) XmlUtils.CreateNode(itemNode, "condition").AppendChild(itemNode.OwnerDocument.CreateCDataSection(m_Condition));
					else XmlUtils.CreateNode(itemNode, "condition").AppendChild(itemNode.OwnerDocument.CreateTextNode(m_Condition));
					if (!Strings.IsEmpty(strValue)) {
						if (valNeedsCDATA) XmlUtils.CreateNode(itemNode, "value").AppendChild(itemNode.OwnerDocument.CreateCDataSection(strValue));
						else XmlUtils.CreateNode(itemNode, "value").AppendChild(itemNode.OwnerDocument.CreateTextNode(strValue));
					}
				} else {
					XmlUtils.SetNodeValue(itemNode, "@condition", m_Condition);
					if (!Strings.IsEmpty(strValue)) itemNode.AppendChild(itemNode.OwnerDocument.CreateTextNode(strValue));
				}
			} else if (!Strings.IsEmpty(strValue)) {
				if (valNeedsCDATA) itemNode.AppendChild(itemNode.OwnerDocument.CreateCDataSection(strValue));
				else itemNode.AppendChild(itemNode.OwnerDocument.CreateTextNode(strValue));
			}
		}

		public T GetValue<T>(Object context) {
			return this.GetValue<T>(context, default(T));
		}

		public T GetValue<T>(Object context, T defaultValue) {
			if (m_ExprValue != null) return m_ExprValue.GetValue(context).ChangeType<T>(defaultValue);
			if (m_Value is String && m_Value != null) {
				String strValue = ((String)m_Value).Trim();
				// For example, "#{ a + b }" is trimmed and its inner text " a + b " is parsed once
				// into m_ExprValue.
				if (strValue.StartsWith("#{") && strValue.EndsWith("}")) {
					m_ExprValue = FilterExpression.Parse(strValue.Substring(2, strValue.Length - 3));
					return m_ExprValue.GetValue(context).ChangeType<T>(defaultValue);
				}
			}
			return m_Value.ChangeType<T>(defaultValue);
		}

		public Boolean IsMatch(Object context) {
			// An empty condition matches any context.
			if (Strings.IsEmpty(m_Condition)) return true;
			if (m_ExprCondition == null) m_ExprCondition = FilterExpression.Parse(m_Condition);
			return m_ExprCondition.Match(context);
		}

		public Object Clone() {
			// The copy has no list link and no cached expressions, which are parsed again on first
			// use. An ICloneable value is cloned; any other value is shared.
			LicenseProperty ret = new LicenseProperty();
			ret.m_Name = (String)m_Name?.Clone();
			if (m_Value != null && m_Value is ICloneable) ret.m_Value = ((ICloneable)m_Value).Clone();
			else ret.m_Value = m_Value;
			ret.m_Condition = (String)m_Condition?.Clone();
			return ret;
		}

	}
}
