/*
 * Enumerates an IList by index and keeps the element just read as the current value. The list's
 * Count is captured at construction. If Count later differs, MoveNext and Reset throw; changes
 * that leave Count the same are not detected.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Powerlifter.Collections
{
	[Serializable]
	public class GenericEnumerator<T> : IEnumerator<T>
	{
		private IList<T> m_List = null;
		private int m_Index = 0;
		private int m_IntitialCount = 0;
		private T m_Current = default(T);

		public GenericEnumerator(IList<T> list)
		{
			m_List = list;
			m_Index = 0;
			m_IntitialCount = list.Count;
			m_Current = default(T);
		}

		#region IEnumerator Members

		public void Dispose()
		{ }

		public bool MoveNext()
		{
			if ((m_IntitialCount == m_List.Count) && (m_Index < m_List.Count))
			{
				m_Current = m_List[m_Index];
				m_Index += 1;
				return true;
			}
			else
				return MoveNextRare();
		}

		private bool MoveNextRare()
		{
			if (m_IntitialCount != m_List.Count)
				throw new InvalidOperationException("Enumerator's underline list has been modified");

			// Setting the index past the end (Count + 1) lets the non-generic Current tell a
			// finished enumeration from an active one, and it throws at index 0 or Count + 1; for
			// a two-item list the index becomes 3.
			m_Index = m_List.Count + 1;
			m_Current = default(T);
			return false;
		}

		public T Current
		{
			get
			{
				return m_Current;
			}
		}

		Object IEnumerator.Current
		{
			get
			{
				if ((m_Index == 0) || (m_Index == m_List.Count + 1))
				{
					throw new InvalidOperationException();
				}

				return Current;
			}
		}

		void IEnumerator.Reset()
		{
			if (m_IntitialCount != m_List.Count)
				throw new InvalidOperationException("Enumerator's underline list has been modified");

			m_Index = 0;
			m_Current = default(T);
		}

		#endregion
	}
}
