/*
 * Ordered list of license properties belonging to one product, with case-insensitive lookup by
 * name. Several items may share a name with different conditions; Get with a context picks among
 * them, and the GetValue overloads read through that lookup and fall back to a default.
 */
using Powerlifter.Binding;
using Powerlifter.Collections;
using System;
using System.Xml;

namespace Powerlifter.Licensing {
	public class LicensePropertyList : GenericList<LicenseProperty> {

		private LicenseProduct m_Product;

		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public LicenseFile OwnerFile {
			get { return m_Product?.OwnerFile; }
		}

		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public LicenseProduct Product {
			get { return m_Product; }
		}

		internal LicensePropertyList(LicenseProduct product) {
			m_Product = product;
		}

		protected override void OnListEvent(ListEventType listEvent, Int32 index, LicenseProperty item) {
			// Every item passed to a list event gets this list as its m_List, which is how a
			// property reaches OwnerFile.
			if (item != null) item.m_List = this;
			base.OnListEvent(listEvent, index, item);
		}

		internal void Load(XmlNode node) {
			foreach (XmlNode pNode in node.SelectNodes("item")) {
				LicenseProperty prop = new LicenseProperty(pNode);
				this.Add(prop);
			}
		}

		internal void Save(XmlNode parentNode) {
			foreach (LicenseProperty item in this) {
				item.Save(parentNode);
			}
		}

		public Boolean Has(String name) {
			// A trailing '*' makes a case-insensitive prefix search, e.g. "Export*" matches
			// "ExportPdf"; "*" alone matches any item.
			if (name != null && name.EndsWith("*")) {
				String search = name.Substring(0, name.Length - 1);
				foreach (LicenseProperty item in this) {
					if (item.Name.StartsWith(search, StringComparison.OrdinalIgnoreCase)) return true;
				}
			} else {
				foreach (LicenseProperty item in this) {
					if (String.Compare(item.Name, name, true) == 0) return true;
				}
			}
			return false;
		}

		public Boolean HasAny(params String[] names) {
			if (names == null || names.Length == 0) return false;
			foreach (String name in names) {
				if (this.Has(name)) return true;
			}
			return false;
		}

		public void Remove(String name) {
			// Walking backwards keeps indexes valid while every matching item is removed.
			for (Int32 i = this.Count - 1; i >= 0; i--) {
				if (String.Compare(this[i].Name, name, true) == 0) this.RemoveAt(i);
			}
		}

		public LicenseProperty Get(String name) {
			foreach (LicenseProperty item in this) {
				if (String.Compare(item.Name, name, true) == 0) return item;
			}
			return null;
		}

		public LicenseProperty Get(String name, Object context) {
			// First search items with matching condition, then no-condition items
			for (Int32 attempt = 1; attempt <= 2; attempt++) {
				foreach (LicenseProperty item in this) {
					Boolean hasCondition = !Strings.IsEmpty(item.Condition);
					if (String.Compare(item.Name, name, true) == 0) {
						if (attempt == 1 && !hasCondition) continue;
						if (attempt == 2 && hasCondition) continue;
						// For example, with X (condition c) and X (no condition), the first is
						// returned when c matches the context and the second otherwise; the result
						// is null when neither applies.
						if (!hasCondition || item.IsMatch(context)) return item;
					}
				}
			}
			return null;
		}

		public T GetValue<T>(String name) {
			// Passes a null context, so conditioned items are matched against null.
			return this.GetValue<T>(name, null, default(T));
		}

		public T GetValue<T>(String name, T defaultValue) {
			return this.GetValue<T>(name, null, defaultValue);
		}

		public T GetValue<T>(String name, Object context, T defaultValue) {
			LicenseProperty prop = this.Get(name, context);
			if (prop != null) return prop.GetValue<T>(context, defaultValue);
			return defaultValue;
		}

		public void Add(String name, Object value) {
			this.Add(new LicenseProperty(name, value));
		}

	}
}
