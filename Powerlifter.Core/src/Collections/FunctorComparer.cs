/*
 * Adapts a Comparison delegate into an IComparer by forwarding each Compare call to the delegate
 * given at construction.
 */
using System;
using System.Collections.Generic;

namespace Powerlifter.Collections
{
	public sealed class FunctorComparer<T> : IComparer<T>
	{
		private Comparison<T> m_Comparison;

		public FunctorComparer(Comparison<T> comparison)
		{
			m_Comparison = comparison;
		}

		public int Compare(T x, T y)
		{
			return m_Comparison(x, y);
		}
	}
}
