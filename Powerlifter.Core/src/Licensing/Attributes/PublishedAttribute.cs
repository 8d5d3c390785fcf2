/*
 * Class attribute holding a single release date for a class, defaulting to today; ToString gives
 * the current culture's short date.
 */
using System;

namespace Powerlifter.Licensing.Attributes {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class PublishedAttribute : Attribute {

		public DateTime m_Date;

		public DateTime Date {
			get { return m_Date; }
		}

		public PublishedAttribute() {
			m_Date = DateTime.Today;
		}

		public PublishedAttribute(String date) {
			// The formats are tried in this order and the first non-null result wins; if all three
			// give null, construction fails.
			DateTime? released = date.Parse("yyyy-MM-dd") ?? date.Parse("d.M.yyyy") ?? date.Parse();
			if (released == null) throw new ArgumentException("Invalid release date format!", "date");
			m_Date = released.Value;
		}

		public PublishedAttribute(DateTime date) {
			m_Date = date;
		}

		public override String ToString() {
			return m_Date.ToShortDateString();
		}

	}
}
