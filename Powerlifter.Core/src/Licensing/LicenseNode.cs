/*
 * Abstract base for each part of a license document. It fixes the owning LicenseFile at
 * construction and requires subclasses to implement SetDefaults, Load from an XML node, and Save
 * under a parent node.
 */
using Powerlifter.Binding;
using System.Xml;

namespace Powerlifter.Licensing {
	public abstract class LicenseNode {

		private LicenseFile m_OwnerFile;

		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public LicenseFile OwnerFile {
			get { return m_OwnerFile; }
		}

		protected LicenseNode(LicenseFile ownerFile) {
			m_OwnerFile = ownerFile;
		}

		protected internal abstract void SetDefaults();

		protected internal abstract void Load(XmlNode node);

		protected internal abstract void Save(XmlNode parentNode);

	}
}
