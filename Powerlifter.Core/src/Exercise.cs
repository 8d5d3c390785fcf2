/*
 * Exercises as bit flags, where group values such as Powerlifting = 7 and Tetrathlon = 120 combine
 * single lifts; in ExerciseVariant, LeftHand = 24 and RightHand = 40 both carry the OneHand bit,
 * 8.
 */
using System;

namespace Powerlifter
{
	[Flags, Serializable]
	public enum Exercise : int
	{
		None = 0,
		Squat = 1, //0000 0001
		Benchpress = 2, //0000 0010
		Deadlift = 4, //0000 0100
		Powerlifting = Squat|Benchpress|Deadlift,

		PushPull = Benchpress|Deadlift,

		Snatch = 8, //0000 1000
		CleanJerk = 16, //0001 0000
		Weightlifting = Snatch|CleanJerk,

		TripleJump = 32,
		MedicineBallThrow = 64,
		Athletics = TripleJump|MedicineBallThrow,
		Tetrathlon = Weightlifting|Athletics,

		Press = 128,

		Custom = 256
	}

	[Flags, Serializable]
	public enum ExerciseVariant
	{
		None = 0, //0000000
		Front = 1, //0000001
		Back = 2, //0000010
		OverHead = 4, //0000100
		OneHand = 8, //0001000
		LeftHand = OneHand|16, //0011000
		RightHand = OneHand|32, //0101000
		BothHand = 64 //1000000
	}
}
