/*
 * Holds the fixed set of product sections Global, PowerLIVE, PowerMP and PowerSIGNAL, all created
 * with the same owner file, and loads or saves them as children of a products element. GetProduct
 * picks a section from an executable name.
 */
using System;
using System.IO;
using System.Xml;

namespace Powerlifter.Licensing {
	public class LicenseProducts : LicenseNode {

		private LicenseProduct m_Global;
		private LicenseProduct m_PowerLIVE;
		private LicenseProduct m_PowerMP;
		private LicenseProduct m_PowerSIGNAL;

		public LicenseProduct Global {
			get { return m_Global; }
		}

		public LicenseProduct PowerLIVE {
			get { return m_PowerLIVE; }
		}

		public LicenseProduct PowerMP {
			get { return m_PowerMP; }
		}

		public LicenseProduct PowerSIGNAL {
			get { return m_PowerSIGNAL; }
		}

		internal LicenseProducts(LicenseFile ownerFile)
			: base(ownerFile) {
			m_Global = new LicenseProduct(ownerFile, "Global");
			m_PowerLIVE = new LicenseProduct(ownerFile, "PowerLIVE");
			m_PowerMP = new LicenseProduct(ownerFile, "PowerMP");
			m_PowerSIGNAL = new LicenseProduct(ownerFile, "PowerSIGNAL");
		}

		protected internal override void SetDefaults() {
			m_Global.SetDefaults();
			m_PowerLIVE.SetDefaults();
			m_PowerMP.SetDefaults();
			m_PowerSIGNAL.SetDefaults();
		}

		protected internal override void Load(XmlNode node) {
			// Defaults are applied first, so a product missing from the XML ends up empty. Child
			// elements with other names are ignored, and a repeated product element replaces the
			// earlier one because LicenseProduct.Load clears its lists.
			SetDefaults();
			foreach (XmlNode pNode in node.ChildNodes) {
				switch (pNode.LocalName) {
					case "Global":
						m_Global.Load(pNode);
						break;
					case "PowerLIVE":
						m_PowerLIVE.Load(pNode);
						break;
					case "PowerMP":
						m_PowerMP.Load(pNode);
						break;
					case "PowerSIGNAL":
						m_PowerSIGNAL.Load(pNode);
						break;
				}
			}
		}

		protected internal override void Save(XmlNode parentNode) {
			XmlNode xparent = XmlUtils.CreateNode(parentNode, "products");
			m_Global.Save(xparent);
			m_PowerLIVE.Save(xparent);
			m_PowerMP.Save(xparent);
			m_PowerSIGNAL.Save(xparent);
		}

		public LicenseProduct GetProduct(String exeName) {
			// Matching is case-insensitive on the file name without its extension, e.g.
			// "powermp.exe" gives PowerMP; any other name, including "Global", falls back to
			// PowerLIVE.
			exeName = Path.GetFileNameWithoutExtension(exeName);
			if (String.Compare(exeName, "PowerSIGNAL", true) == 0) return m_PowerSIGNAL;
			if (String.Compare(exeName, "PowerMP", true) == 0) return m_PowerMP;
			return m_PowerLIVE;
		}

	}
}
