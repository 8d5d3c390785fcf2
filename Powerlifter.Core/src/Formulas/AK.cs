/*
 * Relates lifted weight, body weight and repetitions through one ratio: points are lifted weight
 * times reps over body weight, times 10, and the coefficient is that ratio without the 10. Each
 * function returns 0 when any input is zero. GetWeight and GetRepetitions solve the points
 * relation back for one unknown.
 */
using System;

namespace Powerlifter.Formulas
{
	public static class AK
	{
		public static decimal GetCoefficient(decimal liftedWeight, decimal bodyWeight, decimal reps)
		{
			// Checking body weight against zero keeps the division from throwing
			// DivideByZeroException.
			if(liftedWeight == +0m || bodyWeight == +0m || reps == +0m)
				return 0m;

			return Decimal.Round(liftedWeight * reps / bodyWeight, 4);
		}
		public static decimal GetPoints(decimal liftedWeight, decimal bodyWeight, decimal reps)
		{
			if(liftedWeight == +0m || bodyWeight == +0m || reps == +0m)
				return 0m;

			return Decimal.Round(liftedWeight * reps / bodyWeight * 10, 4);
		}
		public static decimal GetWeight(decimal points, decimal bodyWeight, decimal reps)
		{
			if(points == +0m || bodyWeight == +0m || reps == +0m)
				return 0m;

			// For example, 80 points at 75 kg body weight and 5 reps gives 80*75/5/10 = 120 kg.
			// Unlike the forward functions, this result is not rounded.
			return (points * bodyWeight) / reps / 10;
		}
		public static decimal GetRepetitions(decimal liftedWeight, decimal points, decimal bodyWeight)
		{
			if(liftedWeight == +0m || points == +0m || bodyWeight == +0m)
				return 0m;

			return (points * bodyWeight) / liftedWeight / 10;
		}
	}
}
