/*
 * Holds the customer section of a license: contact, organization, email, phone and a
 * case-insensitive set of extra properties. LicenseFile creates it and calls Load with the
 * customer XML element, or SetDefaults when that element is absent. When writing, LicenseFile
 * calls Save to append a customer element, and ToString supplies the display name.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Powerlifter.Licensing
{
	public class LicenseCustomer : LicenseNode
	{
		private string m_Contact;
		private string m_Organization;
		private string m_Email;
		private string m_Phone;
		/// <summary>
		/// Keys compare case-insensitively, as set in the constructor. Values loaded from XML are
		/// strings, but callers may store any object, which Save converts to text.
		/// </summary>
		protected Dictionary<string, object> m_Properties;

		public string Contact
		{
			get { return m_Contact; }
			set { m_Contact = value; }
		}

		public string Organization
		{
			get { return m_Organization; }
			set { m_Organization = value; }
		}

		public string Email
		{
			get { return m_Email; }
			set { m_Email = value; }
		}

		public string Phone
		{
			get { return m_Phone; }
			set { m_Phone = value; }
		}

		[Powerlifter.Binding.ObjectViewSettings(Powerlifter.Binding.ObjectViewUsage.Ignore)]
		public Dictionary<string, object> Properties
		{
			get { return m_Properties; }
		}

		internal LicenseCustomer(LicenseFile ownerFile)
			: base(ownerFile)
		{
			m_Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		}

		protected internal override void SetDefaults()
		{
			m_Contact = null;
			m_Organization = null;
			m_Email = null;
			m_Phone = null;
			m_Properties.Clear();
		}

		protected internal override void Load(XmlNode node)
		{
			m_Contact = XmlUtils.GetNodeValue(node, "contact");
			m_Organization = XmlUtils.GetNodeValue(node, "organization");
			m_Email = XmlUtils.GetNodeValue(node, "email");
			m_Phone = XmlUtils.GetNodeValue(node, "phone");
			// Each properties/item element gives a key from its key attribute and a value from its
			// own text, which also covers the CDATA that Save writes.
			XmlNode props = node.SelectSingleNode("properties");
			if (props != null)
			{
				foreach (XmlNode item in props.SelectNodes("item"))
				{
					string key = XmlUtils.GetNodeValue<string>(item, "@key");
					string val = XmlUtils.GetNodeValue<string>(item, ".");
					// Load does not clear the dictionary, so a key already present, or one
					// repeated in the XML in any letter case, makes Add throw ArgumentException.
					m_Properties.Add(key, val);
				}
			}
		}

		protected internal override void Save(XmlNode parentNode)
		{
			XmlNode node = XmlUtils.CreateNode(parentNode, "customer");
			// Empty fields are omitted rather than written as empty elements.
			if (!Strings.IsEmpty(m_Contact))
				XmlUtils.SetNodeValue(node, "contact", m_Contact);
			if (!Strings.IsEmpty(m_Organization))
				XmlUtils.SetNodeValue(node, "organization", m_Organization);
			if (!Strings.IsEmpty(m_Email))
				XmlUtils.SetNodeValue(node, "email", m_Email);
			if (!Strings.IsEmpty(m_Phone))
				XmlUtils.SetNodeValue(node, "phone", m_Phone);
			if (m_Properties.Count > 0)
			{
				XmlNode props = XmlUtils.CreateNode(node, "properties");
				foreach (KeyValuePair<string, object> item in m_Properties)
				{
					XmlNode itmNode = XmlUtils.CreateNode(props, "item");
					XmlUtils.SetNodeValue<string>(itmNode, "@key", item.Key);
					string val = Utils.ChangeType<string>(item.Value);
					// An empty value leaves an item carrying only its key attribute.
					if (!Strings.IsEmpty(val))
						itmNode.AppendChild(itmNode.OwnerDocument.CreateCDataSection(val));
				}
			}
		}

		public override string ToString()
		{
			// The display name falls back in order: contact and organization joined as "contact /
			// organization", then whichever one is set, then the email, which may be null.
			if (Strings.IsEmpty(m_Organization) && Strings.IsEmpty(m_Contact))
				return m_Email;
			if (Strings.IsEmpty(m_Organization))
				return m_Contact;
			if (Strings.IsEmpty(m_Contact))
				return m_Organization;
			return m_Contact + " / " + m_Organization;
		}
	}
}
