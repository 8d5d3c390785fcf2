/*
 * Referee flag colours, with one-letter aliases sharing the same values.
 */
using System;

namespace Powerlifter
{
	[Serializable]
	public enum RefereeFlags : int
	{
		White = 1,
		Red = 2,
		Blue = 3,
		Yellow = 4,

		W = White,
		R = Red,
		B = Blue,
		Y = Yellow
	}
}
