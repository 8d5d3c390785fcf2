using System;

namespace Powerlifter.Collections
{
	public class ListEventArgs : EventArgs
	{
		public ListEventArgs(ListEventType listEvent, int index, object item)
		{
			ListEvent = listEvent;
			Index = index;
			Item = item;
		}

		public ListEventType ListEvent { get; }
		public int Index { get; }
		public object Item { get; }
	}

	public class ListEventArgs<T> : ListEventArgs
	{
		public ListEventArgs(ListEventType listEvent, int index, T item) : base(listEvent, index, item)
		{
			Item = item;
		}

		public new T Item { get; }
	}
}
