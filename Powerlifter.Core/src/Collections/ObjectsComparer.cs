/*
 * Orders two objects by the value of one named property or field, read by reflection. Direction
 * negates the result for descending order, and ObjectsComparer<T> wraps this class for typed
 * collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Powerlifter.Collections
{
	public class ObjectsComparer : IComparer
	{
		private string m_FieldName;
		private SortDirection m_Direction;

		public string FieldName
		{
			get { return m_FieldName; }
			set { m_FieldName = value; }
		}

		public SortDirection Direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		public ObjectsComparer() : this(null, SortDirection.Ascending)
		{
		}

		public ObjectsComparer(string fieldName) : this(fieldName, SortDirection.Ascending)
		{
		}

		public ObjectsComparer(string fieldName, SortDirection direction)
		{
			m_FieldName = fieldName;
			m_Direction = direction;
		}

		public int Compare(object obj1, object obj2)
		{
			// Null objects sort first and objects of different runtime types compare equal; both
			// return before the Direction flip, so nulls stay first in descending order too.
			if (obj1 == obj2) return 0;
			if (obj1 == null && obj2 != null) return -1;
			if (obj1 != null && obj2 == null) return 1;
			if (obj1.GetType() != obj2.GetType()) return 0;
			object value1 = GetFieldValue(obj1);
			object value2 = GetFieldValue(obj2);
			if (value1 == value2) return 0;
			if (value1 == null && value2 != null) return -1;
			if (value1 != null && value2 == null) return 1;
			// Guids are compared as strings and enums as their underlying numbers, converted
			// through Utils.ChangeType, before the IComparable test.
			if (value1 is Guid) value1 = value1.ToString();
			if (value2 is Guid) value2 = value2.ToString();
			if (value1 is Enum) value1 = Utils.ChangeType(value1, Enum.GetUnderlyingType(value1.GetType()));
			if (value2 is Enum) value2 = Utils.ChangeType(value2, Enum.GetUnderlyingType(value2.GetType()));
			int value = -1;
			if (value1 is IComparable)
			{
				value = (value1 as IComparable).CompareTo(value2);
			}
			else
			{
				// object == is reference equality, so two separately boxed equal values reach the
				// branches below; each branch yields only 1 or -1, and other types fall back to
				// comparing their ToString text.
				if (value1 == value2) return 0;
				if (value1 is byte) value = (byte)value1 > (byte)value2 ? 1 : -1; else
				if (value1 is short) value = (short)value1 > (short)value2 ? 1 : -1; else
				if (value1 is int) value = (int)value1 > (int)value2 ? 1 : -1; else
				if (value1 is long) value = (long)value1 > (long)value2 ? 1 : -1; else
				if (value1 is float) value = (float)value1 > (float)value2 ? 1 : -1; else
				if (value1 is double) value = (double)value1 > (double)value2 ? 1 : -1; else
				if (value1 is decimal) value = (decimal)value1 > (decimal)value2 ? 1 : -1; else
				if (value1 is DateTime) value = (DateTime)value1 > (DateTime)value2 ? 1 : -1; else
				value = String.Compare(value1.ToString(), value2.ToString());
			}
			// Example: ascending values 3 and 5 give a negative result; Descending makes it
			// positive.
			if (this.Direction == SortDirection.Descending) value *= -1;
			return value;
		}

		/// <summary>
		/// A property wins over a field of the same name; when neither exists the value is null, so
		/// such objects all compare equal.
		/// </summary>
		private object GetFieldValue(object obj)
		{
			if (obj == null) return null;
			object value = null;
			Type type = obj.GetType();
			PropertyInfo pi = Utils.GetProperty(type, m_FieldName, true);
			if (pi != null) value = pi.GetValue(obj, null);
			else
			{
				FieldInfo fi = Utils.GetField(type, m_FieldName, true);
				if (fi != null) value = fi.GetValue(obj);
			}
			return value;
		}
	}
}
