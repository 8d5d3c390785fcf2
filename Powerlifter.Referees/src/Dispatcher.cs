/*
 * Routes thrown exceptions and event handler calls through an optional SynchronizationContext.
 * When a context is set, the work is sent and waited for if needSynch is true, or posted and left
 * to run later if it is false. Without a context, the throw or the handler call happens directly
 * on the calling thread. Referee and TcpCompetitionInfo raise their notifications through
 * FireEvent.
 */
using System;
using System.Threading;

namespace Powerlifter.Referees
{
	using Powerlifter.Binding;

	public abstract class Dispatcher
	{
		private SynchronizationContext m_SynchContext;

		[ObjectViewSettings(ObjectViewUsage.Internal)]
		public virtual SynchronizationContext SynchContext
		{
			get { return m_SynchContext; }
			set { m_SynchContext = value; }
		}

		protected internal void ThrowException(Exception ex, bool needSynch)
		{
			if (SynchContext != null)
			{
				if (needSynch)
				{
					// The exception is thrown inside the delegate, so it surfaces on the context's
					// thread; with Post, the caller returns before the throw.
					SynchContext.Send((state) => { throw (Exception)state; }, ex);
				}
				else
				{
					SynchContext.Post((state) => { throw (Exception)state; }, ex);
				}
			}
			else
			{
				throw ex;
			}
		}

		protected internal void FireEvent<T>(Delegate eventHandler, T args, bool needSynch)
			where T : EventArgs
		{
			FireEvent(eventHandler, this, args, needSynch);
		}

		protected internal void FireEvent<T>(Delegate eventHandler, object sender, T args, bool needSynch)
			where T : EventArgs
		{
			if (SynchContext != null)
			{
				if (needSynch)
				{
					// Sender and args travel as one state array because the callback takes a
					// single object.
					SynchContext.Send((state) => {
						object[] args0 = (object[])state;
						eventHandler.DynamicInvoke(args0[0], (T)args0[1]);
					}, new object[] { sender, args } );
				}
				else
				{
					SynchContext.Post((state) => {
						object[] args0 = (object[])state;
						eventHandler.DynamicInvoke(args0[0], (T)args0[1]);
					}, new object[] { sender, args } );
				}
			}
			else
			{
				eventHandler.DynamicInvoke(sender, args);
			}
		}
	}
}
