/*
 * Groups exercises into fixed sets by discipline, and splits a combined flags value back into
 * single exercises. ToArray walks All, so its result follows All's order and can only contain
 * members listed there.
 */
using System.Collections.Generic;
using System.Linq;

namespace Powerlifter
{
	public static class ExerciseList
	{
		// ====================================================================
		#region Lsits
		// ====================================================================

		public static readonly Exercise[] All = new[]
		{
			Exercise.Squat,
			Exercise.Benchpress,
			Exercise.Deadlift,
			Exercise.TripleJump,
			Exercise.MedicineBallThrow,
			Exercise.Snatch,
			Exercise.CleanJerk,
			Exercise.Press,

			Exercise.Custom,
		};

		public static readonly Exercise[] Powerlifting = new[]
		{
			Exercise.Squat,
			Exercise.Benchpress,
			Exercise.Deadlift,
		};

		public static readonly Exercise[] PushPull = new[]
		{
			Exercise.Benchpress,
			Exercise.Deadlift,
		};

		public static readonly Exercise[] Weightlifting = new[]
		{
			Exercise.Snatch,
			Exercise.CleanJerk,
		};

		public static readonly Exercise[] Tetrathlon = new[]
		{
			Exercise.TripleJump,
			Exercise.MedicineBallThrow,
			Exercise.Snatch,
			Exercise.CleanJerk,
		};

		/// <summary>
		/// The variant sets are kept apart from the exercise sets, and ToArray never reads them.
		/// </summary>
		public static readonly ExerciseVariant[] SquatVariants = new[]
		{
			ExerciseVariant.Back,
			ExerciseVariant.Front,
			ExerciseVariant.OverHead,
		};

		public static readonly ExerciseVariant[] WeightliftingVariants = new[]
		{
			ExerciseVariant.BothHand,
			ExerciseVariant.OneHand,
			ExerciseVariant.LeftHand,
			ExerciseVariant.RightHand,
		};

		#endregion
		// ====================================================================

		public static Exercise[] ToArray(Exercise ex)
		{
			var lst = new List<Exercise>();

			foreach (var e in ExerciseList.All)
			{
				// Keeps each exercise whose bits are all set in ex. For example, Squat | Deadlift
				// yields [Squat, Deadlift]. An exercise that is missing from All is never
				// returned, even when its bits are set.
				if ((ex & e) == e)
				{
					lst.Add(e);
				}
			}

			return lst.ToArray();
		}
	}
}
