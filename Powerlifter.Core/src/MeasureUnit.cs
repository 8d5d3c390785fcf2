/*
 * Measurement units and their groups, the rounding modes passed with decimal counts to formula
 * rounding, and fixed integer IDs for body measurements. The enums number from one, except
 * RoundingMode, whose zero value None is also what Formula passes when no precision applies.
 * MeasurementPartIDs are plain int constants, not an enum.
 */
using System;

namespace Powerlifter
{
	public enum MeasureUnit : int
	{
		Kilogram = 1,
		Pound,
		Milimeter,
		Centimeter,
		Decimeter,
		Meter,
		Kilometer,
		Milisecond,
		Second,
		Minute,
		Hour,
	}

	public enum MeasureGroup : int
	{
		Weight = 1,
		Distance,
		Time,
		Points
	}

	public enum RoundingMode
	{
		None = 0,
		Math,
		Up,
		Down
	}

	public static class MeasurementPartIDs
	{
		public const int BodyWeight = 1;
		public const int Height = 2;
		public const int Neck = 3;
		public const int Chest = 4;
		public const int Thorax = 5;
		public const int Abdomen = 6;
		public const int BicepsLeft = 7;
		public const int BicepsRight = 8;
		public const int ForearmLeft = 9;
		public const int ForearmRight = 10;
		public const int WristLeft = 11;
		public const int WristRight = 12;
		public const int LegLeft = 13;
		public const int LegRight = 14;
		public const int LegLeft15 = 15;
		public const int LegRight15 = 16;
		public const int CalfLeft = 17;
		public const int CalfRight = 18;
		public const int OverHips = 19;
		public const int OverGluteus = 20;
		public const int Pulse = 21;
		public const int Pressure = 22;
	}
}
