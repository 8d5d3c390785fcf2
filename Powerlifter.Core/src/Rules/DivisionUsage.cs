/*
 * Where a division applies; Any and All both equal Competition plus Records.
 */
using System;

namespace Powerlifter.Rules
{
	[Flags]
	public enum DivisionUsage : byte
	{
		None = 0,
		Competition = 1,
		Records = 2,
		Any = Competition|Records,
		All = Any
	}
}
