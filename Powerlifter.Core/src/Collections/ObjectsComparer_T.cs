/*
 * Typed IComparer<T> forwarding to one inner ObjectsComparer; FieldName and Direction read and
 * write that inner instance, so changes apply to later comparisons.
 */
using System.Collections;
using System.Collections.Generic;

namespace Powerlifter.Collections
{
	public class ObjectsComparer<T> : IComparer<T>
	{
		private ObjectsComparer m_Comparer;

		public string FieldName
		{
			get { return m_Comparer.FieldName; }
			set { m_Comparer.FieldName = value; }
		}

		public SortDirection Direction
		{
			get { return m_Comparer.Direction; }
			set { m_Comparer.Direction = value; }
		}

		public ObjectsComparer() : this(null, SortDirection.Ascending)
		{
		}

		public ObjectsComparer(string fieldName) : this(fieldName, SortDirection.Ascending)
		{
		}

		public ObjectsComparer(string fieldName, SortDirection direction)
		{
			m_Comparer = new ObjectsComparer(fieldName, direction);
		}

		public int Compare(T obj1, T obj2)
		{
			// Values are passed on as object, so null ordering, type checks and member lookup
			// follow the untyped rules.
			return m_Comparer.Compare(obj1, obj2);
		}
	}
}
