/*
 * Class attribute naming a contributor, optionally for a sub-project. Several can be applied to
 * one class, and ToString gives the name alone or "Name (SubProject)" when a sub-project is set.
 */
using System;

namespace Powerlifter.Licensing.Attributes {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class AuthorAttribute : Attribute {

		private String m_Name;
		private String m_SubProject;

		public String Name {
			get { return m_Name; }
		}

		public String SubProject {
			get { return m_SubProject; }
		}

		public AuthorAttribute(String name) {
			m_Name = name;
			m_SubProject = null;
		}

		public AuthorAttribute(String name, String subProject) {
			m_Name = name;
			m_SubProject = subProject;
		}

		public override String ToString() {
			if (this.SubProject == null) return this.Name;
			return this.Name + " (" + this.SubProject + ")";
		}

	}
}
