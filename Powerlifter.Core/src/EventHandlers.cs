/*
 * General delegate shapes: no arguments, one to three typed arguments, matching forms returning
 * TResult, the no-argument one included, and a handler taking text.
 */
namespace Powerlifter
{
	public delegate void EmptyEventHandler();
	public delegate void GenericEventHandler3<T1, T2, T3>(T1 value1, T2 value2, T3 value3);
	public delegate void GenericEventHandlerEx<T1, T2>(T1 value1, T2 value2);
	public delegate void GenericEventHandler<T>(T value);
	public delegate TResult GenericResultEventHandler3<TResult, T1, T2, T3>(T1 value1, T2 value2, T3 value3);
	public delegate TResult GenericResultEventHandlerEx<TResult, T1, T2>(T1 value1, T2 value2);
	public delegate TResult GenericResultEventHandler<TResult>();
	public delegate TResult GenericResultEventHandler<TResult, T>(T value);

	public delegate void TextEventHandler(string text);
}
