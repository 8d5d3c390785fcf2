namespace Powerlifter.Collections
{
	public delegate void ListEventHandler(object sender, ListEventArgs e);
	public delegate void ListEventHandler<T>(object sender, ListEventArgs<T> e);

	/// <summary>
	/// Values start at 1, so the default value 0 names no event type.
	/// </summary>
	public enum ListEventType : int
	{
		/// <summary>
		/// Объект был добавлен в список.
		/// </summary>
		Added = 1,
		/// <summary>
		/// Объект был удален из списка.
		/// </summary>
		Removed = 2,
		/// <summary>
		/// Элементы списка были очищены.
		/// </summary>
		Cleared = 3,
		/// <summary>
		/// Свойства объекта были изменены.
		/// </summary>
		Changed = 4
	}

	public interface IListEvents
	{
		event ListEventHandler ListEvent;
	}

	/// <summary>
	/// Adds a typed ListEvent next to the untyped one inherited from IListEvents, so implementers
	/// must provide both.
	/// </summary>
	public interface IListEvents<T> : IListEvents
	{
		event ListEventHandler<T> ListEvent;
	}
}
