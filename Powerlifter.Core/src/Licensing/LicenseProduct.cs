/*
 * One product section of a license: a restrictions list with a merge flag and a features list,
 * read from and written to an element named after InternalName. Load resets each list before
 * reading, so calling it again replaces the contents rather than appending to them.
 */
using Powerlifter.Binding;
using System;
using System.Xml;

namespace Powerlifter.Licensing {
	public class LicenseProduct : LicenseNode {

		protected String m_InternalName;
		protected Boolean m_MergeRestrictions;
		protected LicensePropertyList m_Restrictions;
		protected LicensePropertyList m_Features;

		public String InternalName {
			get { return m_InternalName; }
		}

		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public Boolean MergeRestrictions {
			get { return m_MergeRestrictions; }
		}
		
		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public LicensePropertyList Restrictions {
			get { return m_Restrictions; }
		}

		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public LicensePropertyList Features {
			get { return m_Features; }
		}

		internal LicenseProduct(LicenseFile ownerFile, String internalName)
			: base(ownerFile) {
			m_InternalName = internalName;
			m_MergeRestrictions = false;
			m_Restrictions = new LicensePropertyList(this);
			m_Features = new LicensePropertyList(this);
		}

		/// <summary>
		/// Clears both lists and the merge flag but keeps the same list instances.
		/// </summary>
		protected internal override void SetDefaults() {
			m_MergeRestrictions = false;
			m_Restrictions.Clear();
			m_Features.Clear();
		}

		protected internal override void Load(XmlNode node) {
			m_Restrictions.Clear();
			XmlNode nursNode = node.SelectSingleNode("restrictions");
			if (nursNode != null) {
				m_Restrictions.Load(nursNode);
				// merge is read as an attribute of the restrictions element and defaults to false.
				m_MergeRestrictions = XmlUtils.GetNodeValue<Boolean>(nursNode, "@merge", false, null);
			} else {
				m_MergeRestrictions = false;
			}
			m_Features.Clear();
			XmlNode featNode = node.SelectSingleNode("features");
			if (featNode != null) m_Features.Load(featNode);
		}

		protected internal override void Save(XmlNode parentNode) {
			// A product with both lists empty writes no element at all, even when
			// MergeRestrictions is set; an empty <restrictions merge="true"/> can only appear when
			// features exist.
			if (m_Restrictions.Count == 0 && m_Features.Count == 0) return;
			XmlNode pNode = XmlUtils.CreateNode(parentNode, m_InternalName);
			if (m_Restrictions.Count > 0 || m_MergeRestrictions) {
				XmlNode qNode = XmlUtils.CreateNode(pNode, "restrictions");
				if (m_MergeRestrictions) XmlUtils.SetNodeValue<Boolean>(qNode, "@merge", m_MergeRestrictions);
				if (m_Restrictions.Count > 0) m_Restrictions.Save(qNode);
			}
			if (m_Features.Count > 0) {
				XmlNode rNode = XmlUtils.CreateNode(pNode, "features");
				m_Features.Save(rNode);
			}
		}
	}
}
