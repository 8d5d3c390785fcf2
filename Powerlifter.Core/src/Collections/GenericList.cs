using System;
using System.Collections;
using System.Collections.Generic;

namespace Powerlifter.Collections
{
	/// <summary>
	/// A list that raises <see cref="IListEvents{T}"/> events when its items are added, removed or cleared.
	/// </summary>
	[Serializable]
	public class GenericList<T> : IList<T>, IListEvents<T>
	{
		private readonly List<T> m_Items = new List<T>();

		public event ListEventHandler<T> ListEvent;
		private ListEventHandler m_ListEvent;
		event ListEventHandler IListEvents.ListEvent
		{
			add { m_ListEvent += value; }
			remove { m_ListEvent -= value; }
		}

		protected virtual void OnListEvent(ListEventType listEvent, int index, T item)
		{
			ListEvent?.Invoke(this, new ListEventArgs<T>(listEvent, index, item));
			m_ListEvent?.Invoke(this, new ListEventArgs(listEvent, index, item));
		}

		public T this[int index]
		{
			get { return m_Items[index]; }
			set
			{
				m_Items[index] = value;
				OnListEvent(ListEventType.Changed, index, value);
			}
		}

		public int Count => m_Items.Count;

		public bool IsReadOnly => false;

		public void Add(T item) => Insert(m_Items.Count, item);

		public void Insert(int index, T item)
		{
			m_Items.Insert(index, item);
			OnListEvent(ListEventType.Added, index, item);
		}

		public bool Remove(T item)
		{
			int index = m_Items.IndexOf(item);
			if (index < 0)
				return false;
			RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			T item = m_Items[index];
			m_Items.RemoveAt(index);
			OnListEvent(ListEventType.Removed, index, item);
		}

		public void Clear()
		{
			m_Items.Clear();
			OnListEvent(ListEventType.Cleared, -1, default(T));
		}

		public void Sort(Comparison<T> comparison) => m_Items.Sort(comparison);

		public bool Contains(T item) => m_Items.Contains(item);

		public int IndexOf(T item) => m_Items.IndexOf(item);

		public void CopyTo(T[] array, int arrayIndex) => m_Items.CopyTo(array, arrayIndex);

		public IEnumerator<T> GetEnumerator() => new GenericEnumerator<T>(this);

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
