/*
 * Arithmetic mode for applying a bonus, and a flag set of where bonuses come from.
 */
using System;

namespace Powerlifter.Formulas
{
	[Serializable]
	public enum BonificationMode : int
	{
		Plus = 1, Minus, Multiply, Divide
	}

	[Flags, Serializable]
	public enum BonificationSource : int
	{
		Rules = 1,
		Formula = 2,
		Competitor = 4
	}
}
